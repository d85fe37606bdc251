// Stands in for the Stylet package, which the NuGet registry here does not serve: only the members
// that QuickPlate calls.
using System.Windows;
using System.Windows.Markup;

[assembly: XmlnsDefinition("https://github.com/canton7/Stylet", "Stylet")]

namespace Stylet;

/// <summary>
/// The Application's resources; setting Bootstrapper hooks it to the running Application.
/// </summary>
public class ApplicationLoader : ResourceDictionary
{
    private IBootstrapper? bootstrapper;

    public IBootstrapper? Bootstrapper
    {
        get
        {
            return bootstrapper;
        }
        set
        {
            bootstrapper = value;
            bootstrapper?.Setup(Application.Current);
        }
    }
}
