// Stands in for the Stylet package, which the NuGet registry here does not serve: only the members
// that QuickPlate calls.
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;

namespace Stylet;

/// <summary>
/// {s:Action Method}: a command that calls Method on the element's DataContext, guarded by its
/// bool property Can&lt;Method&gt; where it has one.
/// </summary>
public class ActionExtension : MarkupExtension
{
    public ActionExtension(string method)
    {
        Method = method;
    }

    [ConstructorArgument("method")]
    public string Method { get; set; }

    public override object ProvideValue(IServiceProvider serviceProvider)
    {
        var target = (IProvideValueTarget)serviceProvider.GetService(typeof(IProvideValueTarget))!;
        return new ActionCommand((FrameworkElement)target.TargetObject, Method);
    }
}

/// <summary>
/// The command that ActionExtension gives; it follows the element's DataContext.
/// </summary>
public class ActionCommand : ICommand
{
    private readonly FrameworkElement element;

    private readonly string method;

    private INotifyPropertyChanged? watched;

    public ActionCommand(FrameworkElement element, string method)
    {
        this.element = element;
        this.method = method;
        element.DataContextChanged += (sender, e) => Watch(e.NewValue);
        Watch(element.DataContext);
    }

    public event EventHandler? CanExecuteChanged;

    public bool CanExecute(object? parameter)
    {
        var guard = element.DataContext?.GetType().GetProperty("Can" + method);
        return guard == null || (bool)guard.GetValue(element.DataContext)!;
    }

    public void Execute(object? parameter)
    {
        var target = element.DataContext;
        var info = target.GetType().GetMethod(method)!;
        info.Invoke(target, info.GetParameters().Length == 0 ? null : new[] { parameter });
    }

    private void Watch(object? dataContext)
    {
        if (watched != null)
        {
            watched.PropertyChanged -= OnPropertyChanged;
        }

        watched = dataContext as INotifyPropertyChanged;
        if (watched != null)
        {
            watched.PropertyChanged += OnPropertyChanged;
        }

        CanExecuteChanged?.Invoke(this, EventArgs.Empty);
    }

    private void OnPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == "Can" + method)
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
