using System.Windows.Forms;
using Microsoft.Win32;
using WindowsFormsApplication1;

namespace Tests
{
    /// <summary>
    /// Starts the main window as Program.Main does, with no tool window remembered from an earlier test.
    /// </summary>
    public static class TestApp
    {
        public static void ForgetWindows()
        {
            RegistryKey reg = Application.UserAppDataRegistry;
            foreach (string name in reg.GetValueNames())
            {
                reg.DeleteValue(name);
            }
        }

        public static Form1 Start(string argument = "")
        {
            ForgetWindows();
            Form1 form = new Form1();
            form.Argument = argument;
            form.command_line = argument != "";
            form.Show();
            Application.DoEvents();
            return form;
        }
    }
}
