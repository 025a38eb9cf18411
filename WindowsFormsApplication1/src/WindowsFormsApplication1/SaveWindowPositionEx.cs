/*
 * Empty Save and Load hide the base versions only for calls made through this type; the other base
 * helpers still apply.
 */
using System.Windows.Forms;
using Microsoft.Win32;

namespace WindowsFormsApplication1
{
    public class SaveWindowPositionEx:SaveWindowPosition
    {
        public SaveWindowPositionEx(Form form) : base(form)
        {
        }

        new public void Save() { }

        new public void Load() { }
    }

}
