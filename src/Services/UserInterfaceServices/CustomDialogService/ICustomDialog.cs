using System.Windows;

namespace Installer.Services.UserInterfaceServices.CustomDialogService
{
    /// <summary>
    /// Members copy the names and types of System.Windows.Window, so a Window subclass implements
    /// this interface with no extra code.
    /// </summary>
    public interface ICustomDialog
    {
        object DataContext { get; set; }
        //
        // Summary:
        //     Gets or sets a value that indicates whether a window was accepted or canceled.
        //     This property is the return value of the Overload:System.Windows.Window.ShowDialog
        //     method.
        //
        // Returns:
        //     true if a window was accepted; false if it was canceled.
        bool? DialogResult { get; set; }
        //
        // Summary:
        //     Gets or sets the System.Windows.Window that owns this window.
        //
        // Returns:
        //     The System.Windows.Window that owns this window. The default is null.
        //
        // Exceptions:
        //   T:System.ArgumentException:
        //     This window's System.Windows.Window.Owner property is assigned to itself or to
        //     a window that has the window as a System.Windows.Window.Owner.
        //
        //   T:System.InvalidOperationException:
        //     This window has already been shown as a modeless window and has been disabled.
        Window Owner { get; set; }
        //
        // Summary:
        //     Gets or sets the distance between the top of the System.Windows.Window and its
        //     parent's container.
        //
        // Returns:
        //     The distance between the top of the System.Windows.Window and its parent's container.
        //
        // Exceptions:
        //   T:System.ArgumentException:
        //     The Overload:System.Windows.Window.Top value is System.Double.NaN, System.Double.NegativeInfinity,
        //     or System.Double.PositiveInfinity.
        double Top { get; set; }
        //
        // Summary:
        //     Gets or sets the position of the System.Windows.Window's left edge, in relation
        //     to the desktop.
        //
        // Returns:
        //     The distance between the left edge of the System.Windows.Window and the left
        //     edge of the desktop.
        //
        // Exceptions:
        //   T:System.ArgumentException:
        //     The Overload:System.Windows.Window.Left value is System.Double.NaN, System.Double.NegativeInfinity,
        //     or System.Double.PositiveInfinity.
        double Left { get; set; }
        //
        // Summary:
        //     Gets or sets a value that describes the position of a System.Windows.Window
        //     when it first appears.
        //
        // Returns:
        //     A System.Windows.WindowStartupLocation that describes the position of a System.Windows.Window
        //     when it first appears. The default is System.Windows.WindowStartupLocation.Manual.
        WindowStartupLocation WindowStartupLocation { get; set; }


        //
        // Summary:
        //     Manually closes a System.Windows.Window.
        void Close();
        //
        // Summary:
        //     Opens a System.Windows.Window as a modal dialog box, disables the owner window,
        //     and returns only when the newly opened window is closed.
        //
        // Returns:
        //     A System.Nullable`1 of type System.Boolean that specifies whether the activity
        //     was accepted (true) or canceled (false). The return value is the value of the
        //     System.Windows.Window.DialogResult property before a window closes.
        //
        // Exceptions:
        //   T:System.InvalidOperationException:
        //     The System.Windows.Window that the Overload:System.Windows.Window.ShowDialog
        //     method is called on is also the current window (that is, if you try to show a
        //     window as a dialog box from itself).
        //
        //   T:System.InvalidOperationException:
        //     The System.Windows.Window that is being opened is already visible.
        //
        //   T:System.InvalidOperationException:
        //     The System.Windows.Window that the Overload:System.Windows.Window.ShowDialog
        //     method is called on is closed or closing. This can occur if the Overload:System.Windows.Window.ShowDialog
        //     method is called during the closing sequence of the System.Windows.Window, such
        //     as in the closing event handlers.
        //
        //   T:System.InvalidOperationException:
        //     The System.Windows.Window that is being opened has been closed.
        bool? ShowDialog();
    }
}
