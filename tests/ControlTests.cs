/*
 * Exercises two Windows Forms pieces without showing a form: the country dropdown filled by
 * cls_Validation_BKP2022 from its local table, and the Quatelix_listView control in virtual mode.
 */
using System.Data;
using System.Windows.Forms;
using EvnoNor.Controls;
using EvnoNor.Product_validation.Classes;
using Xunit;

namespace EvnoNor.Tests
{
    public class ControlTests
    {
        [Fact]
        public void BKP2022_CountryList_FromLocalTable()
        {
            // Giving the combo its own BindingContext lets data binding fill Items even though the
            // control is never placed on a form.
            ComboBox cmb = new ComboBox { BindingContext = new BindingContext() };
            new cls_Validation_BKP2022().Display_Country_In_Drowpdown(cmb);

            Assert.True(cmb.Items.Count > 1);
            Assert.Equal("Select Country", cmb.GetItemText(cmb.Items[0]));
            // The first row is the "Select Country" placeholder, and its Country_id comes back as
            // a long value of 0.
            Assert.Equal(0L, ((DataRowView)cmb.Items[0])["Country_id"]);
        }

        [Fact]
        public void Quatelix_listView_PadsSubItemOf260_AndShrinksBelowTopItem()
        {
            Quatelix_listView lv = new Quatelix_listView { VirtualMode = true, View = View.Details, Height = 60 };
            lv.Columns.Add("A");
            lv.Columns.Add("B");
            // Every virtual row gets a second subitem of exactly 260 characters.
            lv.RetrieveVirtualItem += (s, e) => e.Item = new ListViewItem(new[] { e.ItemIndex.ToString(), new string('x', 260) });
            lv.VirtualListSize = 100;
            lv.CreateControl();

            // The control returns 261 characters for that 260-character subitem, so it pads texts
            // of this length by one.
            Assert.Equal(261, lv.Items[0].SubItems[1].Text.Length);

            lv.TopItem = lv.Items[50];
            Assert.Equal(50, lv.TopItem.Index);
            // Shrinking the list to 10 rows leaves the top item at index 50, past the new end. The
            // control must move the top item back to the last valid index, which is 9.
            lv.VirtualListSize = 10;
            Assert.Equal(10, lv.VirtualListSize);
            Assert.Equal(9, lv.TopItem.Index);
        }
    }
}
