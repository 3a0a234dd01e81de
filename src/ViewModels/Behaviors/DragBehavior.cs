/*
 * Lets the user move the host window by pressing the left mouse button on the attached element, by
 * hooking the preview press event and calling DragMove on the window found when the behavior is
 * attached.
 */
using System.Windows;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;

namespace Installer.ViewModels.Behaviors
{
    public class DragBehavior : Behavior<FrameworkElement>
    {
        private Window _window;

        protected override void OnAttached()
        {
            _window = Window.GetWindow(AssociatedObject);

            // The window is looked up only once, so an element not yet placed in a window gets no
            // handler and never drags.
            if (_window is null)
                return;

            AssociatedObject.PreviewMouseLeftButtonDown += AssociatedObject_MouseLeftButtonDown;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.PreviewMouseLeftButtonDown -= AssociatedObject_MouseLeftButtonDown;
            _window = null;
        }

        private void AssociatedObject_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _window?.DragMove();
        }
    }
}
