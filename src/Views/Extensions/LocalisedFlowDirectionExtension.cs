/*
 * Lets XAML set a flow direction from a binding built by FlowDirectionConverter.CreateBinding, one
 * binding per extension instance.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;
using Installer.Views.Converters;

namespace Installer.Views.Extensions
{
    public class LocalisedFlowDirectionExtension : MarkupExtension
    {
        private readonly Binding _flowDirectionBinding;
        
        public LocalisedFlowDirectionExtension()
        {
            _flowDirectionBinding = FlowDirectionConverter.CreateBinding();
        }

        #region Overrides of MarkupExtension

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Delegating to the binding's own ProvideValue gives the target a live binding
            // expression, not a fixed value.
            return _flowDirectionBinding.ProvideValue(serviceProvider);
        }

        #endregion
    }
}
