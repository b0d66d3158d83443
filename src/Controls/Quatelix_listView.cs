/*
 * Extends the WinForms ListView for virtual mode. When an item is retrieved, any subitem whose
 * text is exactly 260 characters long gets a space appended. Setting VirtualListSize to a smaller
 * value first moves the top row inside the new range.
 */
using System;
using System.Windows.Forms;

namespace EvnoNor.Controls
{
    class Quatelix_listView:ListView
    {
        protected override void OnRetrieveVirtualItem(RetrieveVirtualItemEventArgs e)
        {
            base.OnRetrieveVirtualItem(e);

            if (e.Item != null)
            {
                foreach (ListViewItem.ListViewSubItem sub in e.Item.SubItems)
                {
                    if (sub.Text.Length == 260)
                    {
                        sub.Text += " ";
                    }
                }
            }
        }

        public new int VirtualListSize
        {
            get
            {
                return base.VirtualListSize;
            }
            set
            {
                // Example: with the top row at index 50 and a new size of 20, TopItem becomes
                // Items[19] before the size drops.
                if (VirtualMode && View == View.Details && TopItem != null && value > 0 && TopItem.Index > value - 1)
                    TopItem = Items[value - 1];
                base.VirtualListSize = value;
            }
        }
    }
}
