// Stands in for the Stylet package, which the NuGet registry here does not serve: only the members
// that QuickPlate calls.
using System.ComponentModel;

namespace Stylet;

/// <summary>
/// Base of a view model: raises PropertyChanged for the bindings and Action guards of its view.
/// </summary>
public class Screen : INotifyPropertyChanged
{
    public event PropertyChangedEventHandler? PropertyChanged;

    protected virtual void OnPropertyChanged(string propertyName)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
