/*
 * Tests that drive the tasks window (Form8) and the macro window. They cover task definitions,
 * task aggregates, Excel import of tasks, requirements and staff tasks, the Excel export, and
 * macro evaluation. The helpers open a window, select the tab that holds a named control, fill its
 * GridControlEx cells, and click private buttons through reflection. Results are then checked on
 * the singleA model. import combines these steps: it stores an import definition, sets the file
 * path and runs the import, returning the dialog texts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using ClosedXML.Excel;
using WindowsFormsApplication1;
using Xunit;

namespace Tests
{
    public class TasksTests
    {
        static T field<T>(object o, string name)
        {
            // Unlike Ui.Field, this also finds public fields. A missing name makes GetField return
            // null and GetValue throw.
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(o);
        }

        // Opens the tasks window from the main window and shows the tab holding the named control.
        static T open_tab<T>(Form1 f, string name) where T : Control
        {
            // Single() requires exactly one Form8 among the MDI children after opening.
            f.gen_form8(1);
            Form8 w = f.MdiChildren.OfType<Form8>().Single();
            // The search is recursive, and Single() fails if no control or more than one has the
            // name.
            T c = (T)w.Controls.Find(name, true).Single();
            ((TabControl)c.Parent.Parent).SelectedTab = (TabPage)c.Parent;
            Application.DoEvents();
            return c;
        }

        static void press(Control c, string button)
        {
            // PerformClick raises the button's Click handler. DoEvents then lets any messages it
            // queued be processed before the test continues.
            field<Button>(c, button).PerformClick();
            Application.DoEvents();
        }

        static string temp(string name)
        {
            string dir = Path.Combine(Path.GetTempPath(), "tasks_tests");
            // CreateDirectory does nothing if the folder already exists, so repeated calls are
            // harmless.
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, name);
        }

        [Fact]
        public void Task_defined_with_label_and_colour_is_stored_with_set()
        {
            Form1 f = TestApp.Start();
            task_def td = open_tab<task_def>(f, "task_def1");
            GridControlEx g = field<GridControlEx>(td, "gridControlEx1");
            // The added row is the last one, at index RowCount. Its columns are use, name, colour
            // and label, in order.
            g.rowaddHandler(g, EventArgs.Empty);
            int r = g.RowCount;
            g[r, 1].CellValue = "True";
            g[r, 2].CellValue = "Meeting";
            g[r, 3].CellValue = "Orange";
            g[r, 4].CellValue = "Mt";
            // Checking this box before Set is what makes the parameter assertion below read 1.
            field<CheckBox>(td, "checkBox1").Checked = true;
            press(td, "button1");

            singleA s = f.get_singleA();
            task_object t = s.get_task_objects().get_task_object("Meeting");
            Assert.Equal("Orange", t.color);
            Assert.Equal("Mt", t.label);
            Assert.True(t.use);
            Assert.Equal(1, s.SolP.get_parameter("notask_var_allowed_on_active_shifts"));
            // Set also updates the window's list of active task definitions.
            Assert.Contains("Meeting", f.MdiChildren.OfType<Form8>().Single().get_active_task_defs());
            f.Close();
        }

        [Fact]
        public void Set_on_the_task_tab_keeps_each_tasks_aggregate_name()
        {
            Form1 f = TestApp.Start();
            task_object t = f.get_singleA().get_task_objects().members[0];
            // The aggregate name is set on the model, not in the grid, so the assertion shows that
            // Set keeps it.
            t.shift_ag_name = "日勤";
            task_def td = open_tab<task_def>(f, "task_def1");
            press(td, "button1");
            Assert.Equal("日勤", f.get_singleA().get_task_objects().get_task_object(t.def_name).shift_ag_name);
            f.Close();
        }

        [Fact]
        public void Task_aggregate_is_stored_with_its_members()
        {
            Form1 f = TestApp.Start();
            ResourceManager rm = f.get_resource_manager();
            UserControlEx ux = open_tab<UserControlEx>(f, "userControlEx1");
            GridControlEx g = field<GridControlEx>(ux, "gridControlEx1");
            // Row 7 is the first of the blank default aggregates.
            g[7, 1].CellValue = "True";
            // Column 2 is the name, 4 the label, and 6 and 7 the members. The operator is left
            // unset, and the test expects "OR" after Set.
            g[7, 2].CellValue = "Tasks12";
            g[7, 4].CellValue = "T12";
            g[7, 6].CellValue = rm.GetString("task1");
            g[7, 7].CellValue = rm.GetString("task2");
            press(ux, "button1");

            task_aggregate_class a = f.get_singleA().get_task_aggregates().members.Single(m => m.def_name == "Tasks12");
            Assert.True(a.use);
            Assert.Equal("OR", a.Operator);
            Assert.Equal("T12", a.label);
            Assert.Equal(new List<string> { rm.GetString("task1"), rm.GetString("task2") }, a.members);
            f.Close();
        }

        [Fact]
        public void Aggregate_member_that_is_no_active_task_is_refused()
        {
            Form1 f = TestApp.Start();
            UserControlEx ux = open_tab<UserControlEx>(f, "userControlEx1");
            GridControlEx g = field<GridControlEx>(ux, "gridControlEx1");
            g[7, 1].CellValue = "True";
            g[7, 2].CellValue = "Tasks12";
            g[7, 6].CellValue = "Unknown";
            // A member name that is no active task is reported in a dialog, so the texts are
            // collected instead of blocking the test.
            List<string> texts = Dialogs.Dismiss(() => press(ux, "button1"));

            // The message starts with the column number "(6)" and ends with the refused value, and
            // the aggregate is not stored.
            Assert.Contains(texts, t => t.StartsWith("(6)") && t.EndsWith("Unknown"));
            Assert.DoesNotContain(f.get_singleA().get_task_aggregates().members, m => m.def_name == "Tasks12");
            f.Close();
        }

        // Enables the default import page (sheet "Sheet1"), of the given type, and imports the file.
        static List<string> import(Form1 f, string file, string type = "task_def")
        {
            task_def td = open_tab<task_def>(f, "task_def2");
            GridControlEx g = field<GridControlEx>(td, "gridControlEx1");
            // Row 2 of the import grid is the default page. Column 1 enables it and column 3 takes
            // the import type as its resource text.
            g[2, 1].CellValue = "True";
            g[2, 3].CellValue = f.get_resource_manager().GetString(type);
            // button1 stores the definition before the path is set. button3 then runs the import,
            // and its dialogs are collected.
            press(td, "button1");
            f.get_singleA().get_excel_import_pages().import_file_path = file;
            return Dialogs.Dismiss(() => press(td, "button3"));
        }

        [Fact]
        public void Excel_import_reads_tasks_from_the_defined_sheet()
        {
            string file = temp("tasks.xlsx");
            using (var wb = new XLWorkbook())
            {
                var ws = wb.AddWorksheet("Sheet1");
                ws.Cell(1, 1).Value = "工程名";
                ws.Cell(1, 10).Value = "ラベル";
                ws.Cell(2, 1).Value = "Packing";
                ws.Cell(2, 1).Style.Fill.BackgroundColor = XLColor.FromHtml("#FFC000");
                // The label comes from the column headed ラベル, and the name cell's fill colour
                // becomes the task colour, here "#FFC000".
                ws.Cell(2, 10).Value = "Pk";
                ws.Cell(3, 1).Value = "Loading";
                wb.SaveAs(file);
            }
            Form1 f = TestApp.Start();
            Assert.Empty(import(f, file));

            task_objects to = f.get_singleA().get_task_objects();
            // The imported tasks replace the previous ones in sheet order, with "NoTaskVar" last.
            Assert.Equal(new List<string> { "Packing", "Loading", "NoTaskVar" }, to.members.Select(m => m.def_name).ToList());
            Assert.Equal("#FFC000", to.get_task_object("Packing").color);
            Assert.Equal("Pk", to.get_task_object("Packing").label);
            // Loading has no label cell, and its label comes out as its first three letters,
            // "Loa".
            Assert.Equal("Loa", to.get_task_object("Loading").label);

            // The tasks window shows the imported tasks: Set on its task tab keeps them, and the
            // aggregate tab offers them.
            task_def td = open_tab<task_def>(f, "task_def1");
            GridControlEx g = field<GridControlEx>(td, "gridControlEx1");
            // Row 2, column 2 of the task grid shows the first imported task.
            Assert.Equal("Packing", g[2, 2].Text);
            press(td, "button1");
            Assert.Equal(new List<string> { "Packing", "Loading", "NoTaskVar" }, to.members.Select(m => m.def_name).ToList());
            int rows = g.RowCount;
            // Adding a row after Set still works on the rebuilt grid and grows it by exactly one.
            g.rowaddHandler(g, EventArgs.Empty);
            Assert.Equal(rows + 1, g.RowCount);
            UserControlEx ux = open_tab<UserControlEx>(f, "userControlEx1");
            // The aggregate member column offers the imported task names.
            Assert.Contains("Packing", field<GridControlEx>(ux, "gridControlEx1")[7, 6].ChoiceList.Cast<string>());
            f.Close();
        }

        [Fact]
        public void Excel_import_of_a_one_phase_requirement_sheet_makes_a_work_shift_of_one_phase()
        {
            string file = temp("one_phase.xlsx");
            Form1 f = TestApp.Start();
            ResourceManager rm = f.get_resource_manager();
            using (var wb = new XLWorkbook())
            {
                var ws = wb.AddWorksheet("Sheet1");
                ws.Cell(1, 1).Value = rm.GetString("phases");
                // The phase count is 1. The import makes a "Work" shift with 16 work hours and
                // num_cnt 1.
                ws.Cell(1, 2).Value = 1;
                ws.Cell(2, 1).Value = rm.GetString("processname");
                ws.Cell(2, 2).Value = rm.GetString("attribute");
                wb.SaveAs(file);
            }
            Assert.Empty(import(f, file, "process_requirement"));

            shift_object work = f.get_singleA().get_shift_objects().members.Single(m => m.def_name == "Work");
            Assert.Equal(16, work.work_hours);
            Assert.Equal(1, work.num_cnt);
            f.Close();
        }

        [Fact]
        public void Excel_import_of_staff_tasks_stops_at_a_task_without_label()
        {
            string file = temp("staff_tasks.xlsx");
            Form1 f = TestApp.Start();
            staff_property sp = f.get_singleA().get_staff_properties().members.First(m => m.use);
            using (var wb = new XLWorkbook())
            {
                var ws = wb.AddWorksheet("Sheet1");
                ws.Cell(1, 2).Value = "Pk";
                ws.Cell(2, 1).Value = "氏名";
                ws.Cell(2, 2).Value = "Packing";
                ws.Cell(2, 3).Value = "Loading";
                ws.Cell(3, 1).Value = sp.def_name;
                ws.Cell(3, 2).Value = "x";
                ws.Cell(3, 3).Value = "x";
                wb.SaveAs(file);
            }
            List<string> before = sp.tasks.ToList();

            // B1 gives Packing a label, but C1 above Loading is empty, so the import reports that
            // single message and leaves the staff tasks as they were.
            Assert.EndsWith("C1 label should be defined.\n", Assert.Single(import(f, file, "stafftaskproperty")));
            Assert.Equal(before, sp.tasks.ToList());
            f.Close();
        }

        [Fact]
        public void Excel_import_without_the_sheet_or_header_reports_it_and_changes_nothing()
        {
            string no_sheet = temp("no_sheet.xlsx");
            string no_header = temp("no_header.xlsx");
            using (var wb = new XLWorkbook())
            {
                wb.AddWorksheet("Other").Cell(1, 1).Value = "工程名";
                wb.SaveAs(no_sheet);
            }
            using (var wb = new XLWorkbook())
            {
                wb.AddWorksheet("Sheet1").Cell(1, 1).Value = "Name";
                wb.SaveAs(no_header);
            }
            Form1 f = TestApp.Start();
            List<string> before = f.get_singleA().get_task_objects().members.Select(m => m.def_name).ToList();

            // Each failure returns one message, and the task list stays as it was before both
            // imports.
            Assert.Equal(new List<string> { "Sheet1が見つかりませんでした。\n" }, import(f, no_sheet));
            Assert.Equal(new List<string> { "can not find 工程名 Sheet1" }, import(f, no_header));
            Assert.Equal(before, f.get_singleA().get_task_objects().members.Select(m => m.def_name).ToList());
            f.Close();
        }

        [Fact]
        public void Excel_export_button_writes_the_workbook_of_the_export_definition()
        {
            string file = temp("export.xlsx");
            // Deleting first means the workbook read below can only be the one the export writes.
            File.Delete(file);
            Form1 f = TestApp.Start();
            ResourceManager rm = f.get_resource_manager();
            UserControlEx ux = open_tab<UserControlEx>(f, "userControlEx2");
            GridControlEx g = field<GridControlEx>(ux, "gridControlEx1");
            g[2, 1].CellValue = "True";
            g[2, 2].CellValue = "Plan";
            g[2, 3].CellValue = rm.GetString("excel_export_solrinia");
            press(ux, "button1");
            // A task solution over two phases a day stands in for a solver run: the first staff
            // member does the first task in the second phase of the first day.
            singleA s = f.get_singleA();
            phases ph = s.get_phases();
            // Two phases a day make phase index 1 the afternoon of the first day, the one
            // ts.members[0][1] sets.
            ph.set_dayphase_list(new List<phase_unit> { new phase_unit("AM", "8:00", "Gray", 0), new phase_unit("PM", "16:00", "Gray", 1) });
            s.set_phases(ph, rm);
            task_solution ts = new task_solution();
            ts.initialize(s, rm);
            s.get_solutions().members_task.Clear();
            s.get_solutions().members_task.Add(ts);
            task_object task = s.get_task_objects().members[0];
            ts.members[0][1] = new ShiftLevel(task.def_name);
            s.get_excel_import_pages().export_file_path = file;
            press(ux, "button3");

            using (var wb = new XLWorkbook(file))
            {
                Assert.Equal(new[] { "Plan" }, wb.Worksheets.Select(w => w.Name).ToArray());
                IXLWorksheet ws = wb.Worksheet("Plan");
                // Column 3 of row 1 holds phase index 1, so phase columns start at 2. Row 2 is the
                // first active person, and their phase 0 cell stays empty.
                Assert.Equal(s.get_allday_phases_list()[1], ws.Cell(1, 3).GetDateTime());
                Assert.Equal(s.get_active_persons_list()[0], ws.Cell(2, 1).GetString());
                Assert.Equal(task.label, ws.Cell(2, 3).GetString());
                Assert.Equal("", ws.Cell(2, 2).GetString());
            }
            f.Close();
        }

        [Fact]
        public void Macro_defined_in_the_macro_window_is_stored_and_evaluated()
        {
            Form1 f = TestApp.Start();
            f.gen_ex(1);
            define_page dp = (define_page)f.MdiChildren.OfType<excel_form>().Single().Controls.Find("define_page1", true).Single();
            GridControlEx g = field<GridControlEx>(dp, "gridControlEx1");
            ResourceManager rm = f.get_resource_manager();
            g[2, 1].CellValue = "True";
            g[2, 2].CellValue = "MaxNights";
            // The type is given by its resource text and the value as the text "4"; Set stores
            // them as macro.Type.ROW and 4.
            g[2, 3].CellValue = rm.GetString("row");
            g[2, 4].CellValue = "4";
            press(dp, "button1");

            singleA s = f.get_singleA();
            macro m = s.get_macros().members[0];
            Assert.Equal("MaxNights", m.def_name);
            Assert.Equal(macro.Type.ROW, m.type);
            Assert.Equal(4, m.value);
            row_constraint rc = new row_constraint("R1");
            // The constraint names the macro instead of a number, and eval_macro replaces it with
            // the macro's value, 4.
            rc.set_max_value("MaxNights");
            s.get_row_constraints().members[0].members[0] = rc;
            Assert.True(s.eval_macro(rm));
            Assert.Equal(4, rc.max_value);
            f.Close();
        }
    }
}
