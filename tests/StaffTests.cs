/*
 * Drives the shifts, staff and phase-objects windows through their grids and buttons as a user
 * would, then checks the project model. Each test starts a fresh main window, opens one child
 * window with a gen_form method, reaches private grids and buttons by reflection, edits cells and
 * clicks the window's first button. Tests that expect a change round-trip the project through
 * save_and_open, so their assertions read the reopened model. Tests that expect a refusal collect
 * the dialog texts with Dialogs.Dismiss and use Assert.Same to show that the members list was not
 * replaced.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using WindowsFormsApplication1;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The shifts (Form3), staff (Form4) and phase-objects (Form7) windows, opened as the main
    /// window's menu opens them.
    /// </summary>
    public class StaffTests
    {
        /// <summary>
        /// Reads a private instance field by name; an unknown name makes GetField return null, so
        /// the test fails here with a NullReferenceException.
        /// </summary>
        static T field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        static T window<T>(Form1 f) where T : Form
        {
            // Single fails unless exactly one open MDI child of type T exists.
            return f.MdiChildren.OfType<T>().Single();
        }

        // Saves the project to a temporary file and opens it again; returns the reopened project.
        static singleA save_and_open(Form1 f)
        {
            // A fresh GUID name keeps repeated runs from reusing or clobbering another run's file.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".snp");
            try
            {
                f.save_file(path);
                Assert.True(f.open_file(path));
                Application.DoEvents();
                return f.get_singleA();
            }
            finally
            {
                // The finally block removes the temporary file even when open_file returns false
                // and the assertion throws.
                File.Delete(path);
            }
        }

        [Fact]
        public void Shifts_window_adds_and_renames_a_shift_and_the_shift_aggregates_follow()
        {
            Form1 f = TestApp.Start();
            f.gen_form3(1);
            shift_def sd = field<shift_def>(window<Form3>(f), "shift_def1");
            GridControlEx grid = field<GridControlEx>(sd, "gridControlEx1");
            // This is the first shift's name before grid row 2, which shows that shift, is renamed
            // below; it is used later to check that no aggregate still refers to it.
            string day = f.get_singleA().get_shift_objects().members[0].def_name;
            grid.rowaddHandler(grid, EventArgs.Empty);
            // The row appended by rowaddHandler is the last one, so its index equals RowCount.
            int r = grid.RowCount;
            grid[r, 1].CellValue = "True";
            grid[r, 2].CellValue = "Extra";
            grid[r, 3].CellValue = "Red";
            grid[r, 4].CellValue = "X";
            grid[r, 8].CellValue = "Xa";
            grid[2, 2].CellValue = "Day2";
            field<Button>(sd, "button1").PerformClick();

            singleA s = save_and_open(f);
            shift_object added = s.get_shift_objects().members.Last();
            Assert.Equal(new[] { "Extra", "Red", "X" }, new[] { added.def_name, added.color, added.label });
            Assert.True(added.use);
            Assert.Equal("Extra", s.get_shift_objects().get_shift_fm_label("Xa"));
            Assert.Equal("Day2", s.get_shift_objects().members[0].def_name);
            Assert.DoesNotContain(s.get_shift_aggregates().members, a => a.members.Contains(day));
            // Besides being renamed in the aggregates, the shift list change also reaches staff
            // properties: the new shift appears in the first member's shifts.
            Assert.Contains("Extra", s.get_staff_properties().members[0].shifts);
            f.Close();
        }

        [Fact]
        public void Shifts_window_refuses_an_enabled_shift_without_a_name_or_label()
        {
            Form1 f = TestApp.Start();
            f.gen_form3(1);
            shift_def sd = field<shift_def>(window<Form3>(f), "shift_def1");
            GridControlEx grid = field<GridControlEx>(sd, "gridControlEx1");
            // The list reference is kept so Assert.Same can show that a refused save leaves it in
            // place.
            List<shift_object> before = f.get_singleA().get_shift_objects().members;
            // A name of only a space counts as missing. The message prefix is the grid row minus
            // one: row 2 gives "(1)" and row 3 gives "(2)".
            grid[2, 2].CellValue = " ";
            List<string> texts = Dialogs.Dismiss(() => field<Button>(sd, "button1").PerformClick());
            // The name is restored so that the second click reports only the blank label in row 3.
            grid[2, 2].CellValue = "Day2";
            grid[3, 4].CellValue = "";
            texts.AddRange(Dialogs.Dismiss(() => field<Button>(sd, "button1").PerformClick()));
            Assert.Equal(new[] { "(1)" + f.get_resource_manager().GetString("name_sb_set"), "(2)" + f.get_resource_manager().GetString("label_sb_set") }, texts);
            Assert.Same(before, f.get_singleA().get_shift_objects().members);
            Assert.NotEqual("", before[0].def_name);
            f.Close();
        }

        [Fact]
        public void Staff_window_adds_a_member_with_properties_and_ticks_its_tasks()
        {
            Form1 f = TestApp.Start();
            f.gen_form4(1);
            Form4 form4 = window<Form4>(f);
            staff st = field<staff>(form4, "staff1");
            GridControlEx grid = field<GridControlEx>(st, "gridControlEx1");
            // The first active primitive group property is taken, and its second allowed value is
            // entered in column 4 for the new member.
            group_property gp = f.get_singleA().get_group_properties().get_active_primitive_properties()[0];
            string value = gp.get_string_collection()[1];
            // The current cell decides where rowinsertHandler inserts, so the new member becomes
            // grid row 2, which is filled next.
            grid.CurrentCell.MoveTo(2, 2);
            grid.rowinsertHandler(grid, EventArgs.Empty);
            grid[2, 1].CellValue = "True";
            grid[2, 2].CellValue = "Newcomer";
            grid[2, 3].CellValue = "night only";
            grid[2, 4].CellValue = value;
            field<Button>(st, "button1").PerformClick();

            // Tab 1 holds the task grid. Its row 2 must show the member just saved, which shows
            // that the staff grid's save reached this tab.
            field<TabControl>(form4, "tabControl1").SelectedIndex = 1;
            UserControlEx tasks = field<UserControlEx>(form4, "userControlEx1");
            GridControlEx tgrid = field<GridControlEx>(tasks, "gridControlEx1");
            Assert.Equal("Newcomer", tgrid[2, 1].Text);
            // Header row 0 holds the task names, and column 2 is the first task.
            string task = tgrid[0, 2].Text;
            // Only column 2 is ticked, so the member's tasks must be exactly that one task.
            for (int j = 2; j <= tgrid.ColCount; j++)
            {
                tgrid[2, j].CellValue = j == 2 ? "true" : "false";
            }
            field<Button>(tasks, "button1").PerformClick();

            singleA s = save_and_open(f);
            staff_property sp = s.get_staff_properties().members[0];
            Assert.Equal("Newcomer", sp.def_name);
            Assert.Equal("night only", sp.get_comment());
            Assert.Equal(value, sp.properties[gp.def_name]);
            // The member's property keys must be exactly the active primitive property names, no
            // more and no fewer.
            Assert.Equal(s.get_group_properties().get_active_primitive_properties().Select(p => p.def_name).OrderBy(x => x), sp.properties.Keys.OrderBy(x => x));
            Assert.Equal(new[] { task }, sp.tasks.ToArray());
            Assert.Equal(37, s.get_staff_properties().members.Count);
            f.Close();
        }

        [Fact]
        public void Staff_window_refuses_an_enabled_member_without_a_name()
        {
            Form1 f = TestApp.Start();
            f.gen_form4(1);
            staff st = field<staff>(window<Form4>(f), "staff1");
            GridControlEx grid = field<GridControlEx>(st, "gridControlEx1");
            List<staff_property> before = f.get_singleA().get_staff_properties().members;
            // Blanking row 3's name produces the single message "(2)…", following the
            // row-minus-one numbering.
            grid[3, 2].CellValue = "";
            List<string> texts = Dialogs.Dismiss(() => field<Button>(st, "button1").PerformClick());
            Assert.Equal(new[] { "(2)" + f.get_resource_manager().GetString("name_sb_set") }, texts);
            Assert.Same(before, f.get_singleA().get_staff_properties().members);
            f.Close();
        }

        [Fact]
        public void Staff_rows_delete_with_a_selection_reaching_the_header_keeps_the_header_rows()
        {
            Form1 f = TestApp.Start();
            f.gen_form4(1);
            staff st = field<staff>(window<Form4>(f), "staff1");
            GridControlEx grid = field<GridControlEx>(st, "gridControlEx1");
            int rows = grid.RowCount;
            string header = grid[1, 2].Text, third = grid[4, 2].Text;
            grid.CurrentCell.MoveTo(3, 2);
            // The selection covers the row headers of rows 1 to 3, while the current cell is on
            // row 3.
            grid.Model.SelectedRanges.Add(GridRangeInfo.Cells(1, 0, 3, 0));
            // Calls the private context-menu handler through reflection. The count then drops by
            // two, row 1 keeps its text and old row 4 moves to row 2: only rows 2 and 3 go.
            Ui.Call(grid, "rows_delete", grid, EventArgs.Empty);
            Assert.Equal(rows - 2, grid.RowCount);
            Assert.Equal(header, grid[1, 2].Text);
            Assert.Equal(third, grid[2, 2].Text);
            f.Close();
        }

        // A new project has no phases; phase objects need at least one (the program opens no
        // window for the phase grid), so two are set on the project as the INRC-II import does.
        static Form1 start_with_phases()
        {
            Form1 f = TestApp.Start();
            // The list is set on the phases object directly, without set_phases.
            f.get_singleA().get_phases().set_dayphase_list(new List<phase_unit> { new phase_unit { name = "ph0" }, new phase_unit { name = "ph1" } });
            return f;
        }

        [Fact]
        public void Phase_objects_window_adds_one_and_tells_the_windows_that_depend_on_it()
        {
            Form1 f = start_with_phases();
            // The staff window is opened as well, so a window that depends on phase objects is
            // present when the new one is saved.
            f.gen_form4(1);
            f.gen_form7(1);
            UserControl9 uc = field<UserControl9>(window<Form7>(f), "userControl91");
            GridControlEx grid = field<GridControlEx>(uc, "gridControlEx1");
            string task = f.get_singleA().get_task_objects().get_active_task_objects()[0].def_name;
            grid.rowaddHandler(grid, EventArgs.Empty);
            int r = grid.RowCount;
            grid[r, 1].CellValue = "True";
            grid[r, 2].CellValue = "PO4";
            grid[r, 4].CellValue = "P4";
            // Column 8 is the second task slot. Every row from 2 to the new one gets the task, and
            // the new object's tasks read back as an empty first slot (column 7) followed by this
            // task.
            for (int i = 2; i <= r; i++)
            {
                grid[i, 8].CellValue = task;
            }
            field<Button>(uc, "button1").PerformClick();

            singleA s = save_and_open(f);
            phase_object po = s.get_phase_objects().members.Last();
            Assert.Equal(new[] { "PO4", "P4" }, new[] { po.def_name, po.label });
            Assert.Equal(new[] { "", task }, po.tasks.ToArray());
            Assert.Equal(4, s.get_phase_objects().members.Count);
            f.Close();
        }

        [Fact]
        public void Phase_objects_window_refuses_a_duplicate_name()
        {
            Form1 f = start_with_phases();
            f.gen_form7(1);
            UserControl9 uc = field<UserControl9>(window<Form7>(f), "userControl91");
            GridControlEx grid = field<GridControlEx>(uc, "gridControlEx1");
            List<phase_object> before = f.get_singleA().get_phase_objects().members;
            // Row 2 gets a task in its first slot (column 7), and the one expected message is
            // about the duplicate name in row 3.
            grid[2, 7].CellValue = f.get_singleA().get_task_objects().get_active_task_objects()[0].def_name;
            grid[3, 2].CellValue = grid[2, 2].Text;
            List<string> texts = Dialogs.Dismiss(() => field<Button>(uc, "button1").PerformClick());
            // The duplicate message names the grid row minus one and the repeated name: row 3
            // gives "(2) <name> " plus the resource text.
            Assert.Equal(new[] { "(2) " + grid[2, 2].Text + " " + f.get_resource_manager().GetString("duplicatephaseobjectname") }, texts);
            Assert.Same(before, f.get_singleA().get_phase_objects().members);
            f.Close();
        }
    }
}
