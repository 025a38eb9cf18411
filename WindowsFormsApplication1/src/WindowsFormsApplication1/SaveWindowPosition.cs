/*
 * Stores one form's location, size and window state, plus a default cell width and a last-used
 * folder, in the per-user application registry key. An MDI child with a non-empty caption gets its
 * own subkey named after that caption, so several children do not overwrite each other. Other
 * forms write straight into the root key. Load restores what Save wrote, and stops at the first
 * missing value.
 */
using System.Windows.Forms;
using Microsoft.Win32;
   
namespace WindowsFormsApplication1
{
    public class SaveWindowPosition
    {
        private Form form;
        private RegistryKey userReg;

        public SaveWindowPosition(Form form)
        {
            this.form = form;
            userReg = Application.UserAppDataRegistry;
            if (form.MdiParent != null && form.Text != null && form.Text != "")
            {
                userReg = userReg.CreateSubKey(form.Text);
            }
        }
       
        public void Save()
        {
            // Bounds are only recorded for a normal window, so a maximized or minimized form
            // leaves the last normal position and size in the registry.
            if (form.WindowState == FormWindowState.Normal)
            {
                userReg.SetValue("WindowState", (int)form.WindowState);
                userReg.SetValue("X", form.Location.X);
                userReg.SetValue("Y", form.Location.Y);
                userReg.SetValue("Height", form.Height);
                userReg.SetValue("Width", form.Width);
            }

        }

        public void SaveDefaultCellWidth(int w)
        {
            userReg.SetValue("DefaultCellWidth", w.ToString());
        }
        /// <summary>
        /// A missing value makes ToString throw on null, and an unparsable one makes Parse throw;
        /// both cases fall back to 40.
        /// </summary>
        public int GetDefaultCellWidth()
        {
            int w = 0;
            try
            {
                w = int.Parse(userReg.GetValue("DefaultCellWidth").ToString());
            }
            catch 
            { 
                w = 40; 
            }
            return w;
        }

        public void SaveOpenFileDialog(string s)
        {
            // Only the folder is kept: a path such as C:\data\a.xlsx is stored as C:\data.
            s = System.IO.Path.GetDirectoryName(s);
            userReg.SetValue("OpenFileDialog", s);
        }

        public string LoadOpenFileDIalog()
        {
            string s = null;
            try
            {
                s = userReg.GetValue("OpenFileDialog").ToString();
                
            }
            catch
            {
                s = System.IO.Path.GetDirectoryName(Application.StartupPath);
            }
            return s;
        }

            public void Load()
        {
            try
            {


                int X_int = (int)userReg.GetValue("X");
                int Y_int = (int)userReg.GetValue("Y");
                this.form.Location = new System.Drawing.Point(X_int, Y_int);

                int Height_int = (int)userReg.GetValue("Height");
                int Width_int = (int)userReg.GetValue("Width");
                this.form.Size = new System.Drawing.Size(Width_int, Height_int);

                // State is applied after location and size, so the normal-window bounds are
                // already in place.
                this.form.WindowState = (FormWindowState)userReg.GetValue("WindowState");
            }
            catch
            {
            }
        }
    }
      
}
