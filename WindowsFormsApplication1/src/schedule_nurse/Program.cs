/*
 * Starts the Windows Forms application, giving the main form the first command-line argument, if
 * there is one, before running its message loop.
 */
using System;
using System.Windows.Forms;

namespace schedule_nurse
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            WindowsFormsApplication1.Form1 form = new WindowsFormsApplication1.Form1();
            // Both branches set Argument and command_line, so the form always has them before
            // Application.Run; with no arguments they are "" and false.
            if (args.Length != 0)
            {
                string[] args1 = System.Environment.GetCommandLineArgs();
                form.Argument = args[0];
                form.command_line = true;
            }
            else {

                form.Argument = "";
                form.command_line = false;
            }
            
            Application.Run(form);
        }
    }
}
