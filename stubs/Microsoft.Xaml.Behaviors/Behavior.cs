// Stands in for the package Microsoft.Xaml.Behaviors.Wpf, which is not served here; only what the app uses.
using System.Windows;

namespace Microsoft.Xaml.Behaviors
{
    /// <summary>
    /// A piece of reusable view logic attached to one element through <see cref="Interaction"/>.
    /// </summary>
    public abstract class Behavior : DependencyObject
    {
        protected DependencyObject AssociatedObject { get; private set; }

        /// <summary>
        /// Attaches to the element and runs OnAttached.
        /// </summary>
        public void Attach(DependencyObject dependencyObject)
        {
            AssociatedObject = dependencyObject;
            OnAttached();
        }

        /// <summary>
        /// Runs OnDetaching and forgets the element.
        /// </summary>
        public void Detach()
        {
            OnDetaching();
            AssociatedObject = null;
        }

        protected virtual void OnAttached()
        {
        }

        protected virtual void OnDetaching()
        {
        }
    }
}
