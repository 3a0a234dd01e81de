/*
 * Lets the inline content of a TextBlock be set as one bindable collection of Inline elements.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Installer.Views.CustomControls
{
    public class FormattableTextBlock : TextBlock
    {
        public static readonly DependencyProperty InlineListProperty =
            DependencyProperty.Register(nameof(InlineList), typeof(List<Inline>), typeof(FormattableTextBlock),
                new UIPropertyMetadata(null, OnInlinesListChanged));

        public ICollection<Inline> InlineList
        {
            get
            {
                // When nothing is set, a new empty list is returned each time and not stored, so
                // adding to it changes nothing.
                return GetValue(InlineListProperty) is ICollection<Inline> collection
                    ? collection
                    : new List<Inline>();
            }
            set => SetValue(InlineListProperty, value);
        }

        private static void OnInlinesListChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is not FormattableTextBlock textBlock)
            {
                return;
            }
            // A null or non-collection value returns here, leaving the previous inlines in place.
            if (e.NewValue is not ICollection<Inline> inlines)
            {
                return;
            }
            // Replaces rather than appends: each new collection clears what the last one added.
            textBlock.Inlines.Clear();
            textBlock.Inlines.AddRange(inlines);
        }
    }
}
