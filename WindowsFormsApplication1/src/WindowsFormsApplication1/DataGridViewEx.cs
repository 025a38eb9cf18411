/*
 * A DataGridView subclass that adds no members of its own.
 */
using System.Windows.Forms;

namespace WindowsFormsApplication1
{
    public class DataGridViewEx : DataGridView
    {
    }
}
