/*
 * Tests the main MDI window through its public methods and menu: opening and closing, saving and
 * reopening a project, a project passed at start, a child window kept across a new project and a
 * restart, and a file that is not a project. Projects are written to fixed names in the temp
 * directory. They are compared through the model's XML text and its shift, staff and day lists.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using WindowsFormsApplication1;
using Xunit;

namespace Tests
{
    public class MainWindowTests
    {
        static string temp(string name)
        {
            return Path.Combine(Path.GetTempPath(), name);
        }

        /// <summary>
        /// Searches one level down in each top menu by item Name and returns the first match, or
        /// null, which would make PerformClick throw.
        /// </summary>
        static ToolStripMenuItem item(Form1 f, string name)
        {
            foreach (ToolStripMenuItem top in f.MainMenuStrip.Items)
            {
                ToolStripItem[] found = top.DropDownItems.Find(name, false);
                if (found.Length > 0) return (ToolStripMenuItem)found[0];
            }
            return null;
        }

        [Fact]
        public void Main_window_opens_as_mdi_parent_with_its_menu_and_closes()
        {
            Form1 form = TestApp.Start();
            Assert.True(form.IsMdiContainer);
            Assert.NotEqual("", form.MainMenuStrip.Items[0].Text);
            form.Close();
            // Messages are pumped before IsDisposed is read, so any work queued by Close has run.
            Application.DoEvents();
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void Saved_project_opens_again_equal_and_becomes_the_recent_file()
        {
            Form1 f = TestApp.Start();
            singleA original = f.get_singleA();
            // Removing the first staff member makes the saved project differ from a fresh one, so
            // equal lists after opening must come from the file.
            original.get_staff_properties().members.RemoveAt(0);
            string file = temp("mainwindow_roundtrip.snp");
            f.save_file(file);
            Assert.True(f.open_file(file));
            singleA loaded = f.get_singleA();
            // A new model object shows that open_file replaced the project rather than keeping the
            // old one.
            Assert.NotSame(original, loaded);
            Assert.Equal(file, f.most_recentfile);
            // The whole project as the SchedulingPeriod text, and its parts' lists, are the same.
            Assert.Equal(original.draw_xml(), loaded.draw_xml());
            Assert.Equal(original.get_active_shift_list(), loaded.get_active_shift_list());
            Assert.Equal(original.get_active_persons_list(), loaded.get_active_persons_list());
            Assert.Equal(original.get_alldays_list(), loaded.get_alldays_list());
            f.Close();
        }

        [Fact]
        public void Project_given_as_argument_opens_at_start()
        {
            Form1 f = TestApp.Start();
            f.get_singleA().get_staff_properties().members.RemoveAt(0);
            string file = temp("mainwindow_argument.snp");
            f.save_file(file);
            string persons = string.Join(",", f.get_singleA().get_active_persons_list());
            f.Close();

            // The second window gets the file as its start argument and must load it and record it
            // as the recent file.
            Form1 g = TestApp.Start(file);
            Assert.Equal(file, g.most_recentfile);
            Assert.Equal(persons, string.Join(",", g.get_singleA().get_active_persons_list()));
            g.Close();
        }

        [Fact]
        public void Window_opened_from_the_menu_shows_the_project_and_reopens_at_the_next_start()
        {
            Form1 f = TestApp.Start();
            item(f, "columnconstraint").PerformClick();
            Application.DoEvents();
            column_constraint_form ccf = f.MdiChildren.OfType<column_constraint_form>().Single();
            Assert.Same(f, ccf.MdiParent);
            Assert.True(ccf.Visible);
            // SingleA is the window's private model field, and it must be the main form's current
            // project.
            Assert.Same(f.get_singleA(), typeof(column_constraint_form).GetField("SingleA", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ccf));

            // A new project replaces the windows on the old one.
            singleA old = f.get_singleA();
            item(f, "menu_new").PerformClick();
            Application.DoEvents();
            Assert.NotSame(old, f.get_singleA());
            // Single again: the window for the new project replaces the old one rather than
            // joining it.
            ccf = f.MdiChildren.OfType<column_constraint_form>().Single();
            Assert.Same(f.get_singleA(), typeof(column_constraint_form).GetField("SingleA", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ccf));
            f.Close();
            Application.DoEvents();

            // A plain new Form1 is expected to reopen the column constraint window that was open
            // at the last close, and no excel_form.
            Form1 g = new Form1();
            g.Show();
            Application.DoEvents();
            Assert.Single(g.MdiChildren.OfType<column_constraint_form>());
            Assert.Empty(g.MdiChildren.OfType<excel_form>());
            g.Close();
        }

        [Fact]
        public void A_file_that_is_not_a_project_leaves_the_open_one_with_a_message()
        {
            Form1 f = TestApp.Start();
            singleA before = f.get_singleA();
            string file = temp("not_a_project.snp");
            File.WriteAllText(file, "<SchedulingPeriod/>");
            bool opened = true;
            // open_file runs inside Dismiss so its message box is closed and its text kept. opened
            // starts as true, so a false value proves the call returned it.
            var messages = Dialogs.Dismiss(() => opened = f.open_file(file));
            Assert.False(opened);
            Assert.Single(messages);
            Assert.Same(before, f.get_singleA());
            // As in a fresh start, the recent file stays empty after the failed open.
            Assert.Equal("", f.most_recentfile);
            f.Close();
        }
    }
}
