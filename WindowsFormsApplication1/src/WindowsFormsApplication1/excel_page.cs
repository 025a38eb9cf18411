/*
 * Stores its tab page, position, owning excel_form and resource strings at construction. It adds
 * no controls and never reads these fields.
 */
using System.Resources;
using System.Windows.Forms;

namespace WindowsFormsApplication1
{
    // A numbered tab of excel_form.
    public class excel_page : UserControl
    {
        private TabPage tp;
        private int index;
        private excel_form owner;
        private ResourceManager rm;

        public excel_page(TabPage tp_, int index_, excel_form owner_, ResourceManager rm_)
        {
            tp = tp_;
            index = index_;
            owner = owner_;
            rm = rm_;
        }
    }
}
