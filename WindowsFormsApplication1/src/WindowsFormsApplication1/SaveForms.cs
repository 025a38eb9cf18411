/*
 * Saves and restores which child windows were open, and in what window state, using the per-user
 * application registry key. Save turns each form passed to it into a code through reg_set and
 * writes that code under a fixed name. Load reads those names back. For any code of 1 or more, it
 * calls the matching gen_ method on the Form1 given to the constructor and passes the code along.
 * Each read sits in its own try block, so a missing or mistyped value skips only that form.
 */
using System.Windows.Forms;

namespace WindowsFormsApplication1
{
    public class SaveForms
    {
        /// <summary>
        /// Load reads through this key as it was set at construction, while Save reassigns it to
        /// Application.UserAppDataRegistry before writing.
        /// </summary>
        Microsoft.Win32.RegistryKey userReg = Application.UserAppDataRegistry;

        Form1 form1;

        public SaveForms(Form1 f1)
        {
            form1 = f1;
        }

        /// <summary>
        /// Codes are 0 for a null or hidden form, 1 for a visible normal window, 2 for minimized
        /// and 3 for maximized. For example, a form shown maximized is saved as 3, and one never
        /// created is saved as 0.
        /// </summary>
        private void reg_set(string s, Form f)
        {
            if (f != null && f.Visible)
            {
                if (f.WindowState == FormWindowState.Maximized)
                {
                    userReg.SetValue(s, 3);
                }
                else if (f.WindowState == FormWindowState.Minimized)
                {
                    userReg.SetValue(s, 2);
                }
                else
                {
                    userReg.SetValue(s, 1);
                }

            }
            else
            {
                userReg.SetValue(s, 0);
            }
        }

        public void Save(
            column_constraint_form ccf
            , excel_form ex
            , Form2 form2_
            , Form3 form3_
            , Form4 form4_
            , Form5 form5_
            , pair_force_form form11_
            , row_constraint_form form9_
            , solve_form form10_ 
            , scheduling_form form7_
            , solution_form form8_ 
       )
        {

            userReg = Application.UserAppDataRegistry;

            reg_set("ccf", ccf);
            reg_set("ex", ex);
            reg_set("form2", form2_);
            reg_set("form3", form3_);
            reg_set("form4", form4_);
            reg_set("form5", form5_);
            reg_set("pair_form", form11_);
            reg_set("row_constraint_form", form9_);
            reg_set("solve_form", form10_);
            reg_set("scheduling_form", form7_);
            reg_set("solution_form", form8_);
        }

        /// <summary>
        /// If a name was never written, GetValue returns null and unboxing it to int throws; a
        /// value stored as another type throws too. The empty catch then skips that form, and a
        /// stored 0 likewise creates nothing.
        /// </summary>
        public void Load()
        {
            
            try
            {
                // Example: if Save wrote 2 for a minimized form, gen_ccf receives 2, and Form1
                // decides how that code is applied.
                int val = (int)userReg.GetValue("ccf");
                if (val >= 1)
                {
                    form1.gen_ccf(val);
                }
            }
            catch { }

            try
            {
                int val = (int)userReg.GetValue("ex");
                if (val >= 1)
                {
                    form1.gen_ex(val);
                }
            }
            catch { }

            try
            {
                int val = (int)userReg.GetValue("form2");
                if (val >= 1)
                {
                    form1.gen_form2(val);
                }
            }
            catch { }

            try
            {
                int val = (int)userReg.GetValue("form3");
                if (val >= 1)
                {
                    form1.gen_form3(val);
                }
            }
            catch { }

            try
            {
                int val = (int)userReg.GetValue("form4");
                if (val >= 1)
                {
                    form1.gen_form4(val);
                }
            }
            catch { }

            try
            {
                int val = (int)userReg.GetValue("form5");
                if (val >= 1)
                {
                    form1.gen_form9(val, false);
                }
            }
            catch { }

            try
            {
                int val = (int)userReg.GetValue("pair_form");
                if (val >= 1)
                {
                    form1.gen_pair_form(val);
                }
            }
            catch { }

            try
            {
                int val = (int)userReg.GetValue("row_constraint_form");
                if (val >= 1)
                {
                    form1.gen_row_constraint_form(val);
                }
            }
            catch { }


            try
            {
                int val = (int)userReg.GetValue("scheduling_form");
                if (val >= 1)
                {
                    form1.gen_scheduling_form(val);
                }
            }
            catch { }

            try
            {
                int val = (int)userReg.GetValue("solve_form");
                if (val >= 1)
                {
                    form1.gen_solve_form(val);
                }
             }
            catch { }

            try
            {
                int val = (int)userReg.GetValue("solution_form");
                if (val >= 1)
                {
                    form1.gen_solution_form(val);
                }
            }
            catch { }
            
        }

    }

}
