// Stands in for the Stylet package, which the NuGet registry here does not serve: only the members
// that QuickPlate calls.
namespace StyletIoC;

/// <summary>
/// What a bootstrapper's ConfigureIoC is handed; QuickPlate registers nothing in it.
/// </summary>
public interface IStyletIoCBuilder
{
}

/// <summary>
/// The builder that Bootstrapper hands to ConfigureIoC.
/// </summary>
public class StyletIoCBuilder : IStyletIoCBuilder
{
}
