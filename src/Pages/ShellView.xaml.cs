/*
 * Code-behind for the main window: a mouse press drags it, a checkbox toggles whether it stays on
 * top, and a handler closes it.
 */
namespace QuickPlate.Pages;

/// <summary>
/// Interaction logic for ShellView.xaml
/// </summary>
public partial class ShellView : System.Windows.Window
{
    public ShellView()
    {
        InitializeComponent();
    }

    private void Window_DragMove(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
        try
        {
            // DragMove throws InvalidOperationException unless the left mouse button is down, and
            // the empty catch ignores that.
            DragMove();
        }
        catch
        {
        }
    }

    private void Window_Topmost(object sender, System.Windows.RoutedEventArgs e)
    {
        Topmost = ((System.Windows.Controls.CheckBox)sender).IsChecked!.Value;
    }

    private void Close_Window(object sender, System.Windows.RoutedEventArgs e)
    {
        Close();
    }
}
