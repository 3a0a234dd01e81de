/*
 * A ListView that scrolls the last of any newly added items into view before the normal item
 * handling.
 */
using System.Collections.Specialized;
using System.Windows.Controls;

namespace Installer.Views.CustomControls
{  
    public class ListViewWithAutoScroll : ListView
    {
        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            // Removes and resets carry no new items, so they only reach the base handler.
            if (e?.NewItems == null)
            {
                if (e != null)
                {
                    base.OnItemsChanged(e);
                }
                return;
            }
            if (e.NewItems.Count > 0)
            {
                ScrollIntoView(e.NewItems[e.NewItems.Count - 1]);
            }
            base.OnItemsChanged(e);
        }
    }
}
