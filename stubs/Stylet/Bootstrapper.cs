// Stands in for the Stylet package, which the NuGet registry here does not serve: only the members
// that QuickPlate calls.
using System;
using System.Windows;
using StyletIoC;

namespace Stylet;

/// <summary>
/// What ApplicationLoader hooks to the running Application.
/// </summary>
public interface IBootstrapper
{
    void Setup(Application application);
}

/// <summary>
/// On the application's Startup: configures, creates TRootViewModel, and shows the view named after
/// it (ShellViewModel to ShellView) with the view model as its DataContext.
/// </summary>
public abstract class Bootstrapper<TRootViewModel> : IBootstrapper
    where TRootViewModel : class, new()
{
    public void Setup(Application application)
    {
        application.Startup += (sender, e) => Start();
    }

    protected virtual void ConfigureIoC(IStyletIoCBuilder builder)
    {
    }

    protected virtual void Configure()
    {
    }

    private void Start()
    {
        ConfigureIoC(new StyletIoCBuilder());
        Configure();
        var viewModelType = typeof(TRootViewModel);
        var viewType = viewModelType.Assembly.GetType(viewModelType.FullName!.Replace("ViewModel", "View"), true)!;
        var view = (Window)Activator.CreateInstance(viewType)!;
        view.DataContext = new TRootViewModel();
        view.Show();
    }
}
