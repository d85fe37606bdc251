using QuickPlate.Pages;
using Stylet;
using StyletIoC;

namespace QuickPlate;

/// <summary>
/// Stylet bootstrapper that resolves ShellViewModel through its IoC container and shows ShellView
/// as the root window.
/// </summary>
public class Bootstrapper : Bootstrapper<ShellViewModel>
{
    protected override void ConfigureIoC(IStyletIoCBuilder builder)
    {
        // Configure the IoC container in here
    }

    protected override void Configure()
    {
        // Perform any other configuration before the application starts
    }
}
