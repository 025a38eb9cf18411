using System;
using System.Windows.Forms;

namespace WindowsFormsApplication1
{
    /// <summary>
    /// A tool window of the main window: a user's close only hides it, keeping its state for the
    /// next show, and its position is kept as excel_form keeps its own.
    /// </summary>
    public class tool_window : Form
    {
        private SaveWindowPosition swp;

        // Saves the column widths of the hosted grids; runs on every close attempt, hidden or not.
        protected virtual void save_widths()
        {
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
            save_widths();
            // swp is created in Load, so it can still be null if the window closes before loading.
            if (swp != null)
            {
                swp.Save();
            }
            base.OnFormClosing(e);
        }

        protected override void OnLoad(EventArgs e)
        {
            swp = new SaveWindowPosition(this);
            swp.Load();
            base.OnLoad(e);
        }
    }
}
