/*
 * Tests that drive the main window through the solution window, comparing a solution with the
 * input, sending a solution to the input, and the formatted Excel export. Solve writes solutions
 * straight into the singleA and saves them. Pages then opens the solution window and returns the
 * solution_page on each tab. The tests read private grids with Ui.Field and run private handlers
 * with Ui.Call. Each test starts its own main window with TestApp.Start and closes it at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.XlsIO;
using WindowsFormsApplication1;
using Xunit;
using static Tests.Ui;

namespace Tests
{
    public class SolutionTests
    {
        // Stands in for a solver run: solution i puts 夜勤 on person 0, day i, and carries per-day
        // results "days" (i*100 + day, the first one marked) and per-staff results "staff" (i*100 + staff).
        static void Solve(singleA s, ResourceManager rm, int count)
        {
            // Clearing first means the saved list holds exactly count solutions, so the first
            // test's check of two tabs sees only the two added here.
            s.clear_solutions();
            for (int i = 0; i < count; i++)
            {
                solution sol = new solution();
                // Members are written only after initialize, which builds the per-person, per-day
                // table from s.
                sol.initialize(s, rm);
                // Solutions differ in which day gets the shift: solution 0 has it on day 0 and
                // solution 1 on day 1, which the first test finds at grid columns 2 and 3.
                sol.members[0][i] = new ShiftLevel("夜勤");
                // Only the k == 0 entry carries "red", and the first test expects that cell shown
                // yellow. For solution 1, day 5 gives the text "105".
                sol.python_seq_error_day["days"] = Enumerable.Range(0, s.get_active_columns())
                    .Select(k => new string2((i * 100 + k).ToString(), k == 0 ? "red" : "")).ToList();
                // Staff k of solution i gets i*100 + k, so staff 4 of solution 1 reads "104" and
                // staff 1 of solution 0 reads "1".
                sol.python_seq_error_person["staff"] = Enumerable.Range(0, s.get_active_staffs())
                    .Select(k => new string2((i * 100 + k).ToString(), "")).ToList();
                s.get_solutions().members.Add(sol);
            }
            // Saved once, after every solution is added and before any window reads them.
            s.get_solutions().save_singleA(s);
        }

        /// <summary>
        /// Returns one solution_page per tab, in tab order. Single() fails unless exactly one
        /// solution_form is open among the MDI children.
        /// </summary>
        static List<solution_page> Pages(Form1 f)
        {
            f.gen_solution_form(1);
            // Pumps the message queue so the new window finishes building before its controls are
            // searched.
            Application.DoEvents();
            TabControl tc = Find<TabControl>(f.MdiChildren.OfType<solution_form>().Single());
            return tc.TabPages.Cast<TabPage>().Select(tp => Find<solution_page>(tp)).ToList();
        }

        [Fact]
        public void Each_solution_is_shown_on_its_tab_with_its_result_rows_and_columns()
        {
            Form1 f = TestApp.Start();
            singleA s = f.get_singleA();
            Solve(s, f.get_resource_manager(), 2);
            List<solution_page> pages = Pages(f);
            Assert.Equal(2, pages.Count);
            // The grid shows a shift as the image whose index is that shift's position in
            // label_list.
            int night = s.get_solutions().label_list.FindIndex(l => l.shift_name == "夜勤");
            // Grid row is person + 3 and column is day + 2, so person 0, day 0 is [3, 2] and day 1
            // is [3, 3].
            Assert.Equal(night, Field<data_grid>(pages[0], "data_grid1").get_grid()[3, 2].ImageIndex);
            Assert.Equal(night, Field<data_grid>(pages[1], "data_grid1").get_grid()[3, 3].ImageIndex);

            // The user picks a column result below the first page and a row result left of it.
            GridControl g2 = Field<GridControl>(pages[0], "grid2");
            // The choice list offers the key stored in python_seq_error_day by Solve.
            Assert.Contains("days", g2[1, 0].ChoiceList.Cast<string>());
            g2[1, 0].Text = "days";
            // Setting Text alone is not relied on; the private handler is run directly so the
            // selection is applied.
            Call(pages[0], "grid2_CurrentCellChanged", g2, EventArgs.Empty);
            GridControl g1 = Field<GridControl>(pages[0], "grid1");
            g1[1, 1].Text = "staff";
            Call(pages[0], "grid1_CurrentCellChanged", g1, EventArgs.Empty);

            // The selections are kept as commands on the shared solutions object, so the loop
            // below also finds results on page 1, whose grids were not edited.
            Assert.Equal("days", s.get_solutions().get_grid2_commands()[0].command);
            Assert.Equal("staff", s.get_solutions().get_grid1_commands()[0].command);
            for (int i = 0; i < 2; i++)
            {
                GridControl r2 = Field<GridControl>(pages[i], "grid2");
                GridControl r1 = Field<GridControl>(pages[i], "grid1");
                // grid2 column is 2 + day: for solution 1, day 5 shows "105" at [1, 7].
                Assert.Equal((i * 100 + 5).ToString(), r2[1, 2 + 5].Text);
                Assert.Equal(System.Drawing.Color.Yellow, r2[1, 2].BackColor);
                // grid1 row is 3 + staff: for solution 1, staff 4 shows "104" at [7, 1], and
                // column 2 stays empty.
                Assert.Equal((i * 100 + 4).ToString(), r1[3 + 4, 1].Text);
                Assert.Equal("", r1[3 + 4, 2].Text);
            }
            f.Close();
        }

        [Fact]
        public void A_solution_is_compared_with_the_input_and_sent_to_it()
        {
            Form1 f = TestApp.Start();
            singleA s = f.get_singleA();
            // The input differs from the solution on person 0, day 0, because Solve puts 夜勤 there.
            s.get_schedules().members[0][0] = new ShiftLevel("日勤");
            s.get_schedules().set_members(s, s.get_schedules().members);
            Solve(s, f.get_resource_manager(), 1);
            data_grid result = Field<data_grid>(Pages(f)[0], "data_grid1");

            // The comparison marks the differing cell red and leaves the next day, where both
            // agree, white.
            result.compareHandler(result, EventArgs.Empty);
            Application.DoEvents();
            data_grid input = Find<scheduling_input>(f.MdiChildren.OfType<scheduling_form>().Single()).get_data_grid();
            Assert.Equal(System.Drawing.Color.Red, input.get_grid()[3, 2].BackColor);
            Assert.Equal(System.Drawing.Color.White, input.get_grid()[3, 3].BackColor);

            // Sending copies the solution into the schedules, so person 0, day 0 becomes 夜勤.
            result.sendtoinputHandler(result, EventArgs.Empty);
            Application.DoEvents();
            Assert.Equal("夜勤", s.get_schedules().members[0][0].shift);
            // The input grid is looked up again, so the assertion reads the grid as it is after
            // sending.
            input = Find<scheduling_input>(f.MdiChildren.OfType<scheduling_form>().Single()).get_data_grid();
            List<label_tag_class> labels = new List<label_tag_class>();
            // The expected image index comes from the label list built by make_label_tag_class
            // with true, not from the solution's label_list.
            s.make_label_tag_class(labels, true);
            Assert.Equal(labels.FindIndex(l => l.shift_name == "夜勤"), input.get_grid()[3, 2].ImageIndex);
            f.Close();
        }
    

        [Fact]
        public void A_solution_is_exported_into_the_formatted_workbook()
        {
            Form1 f = TestApp.Start();
            singleA s = f.get_singleA();
            ResourceManager rm = f.get_resource_manager();
            // Solution day indexes include the previous month's days, so index prev is the first
            // day of this month.
            int prev = s.get_previous_month_days();
            Solve(s, rm, 1);
            s.get_solutions().members[0].members[0][prev] = new ShiftLevel("夜勤");
            List<DateTime> days = s.get_alldays_list();
            int month = s.get_this_month_days();
            // The template: day numbers above the staff-name title, staff names below it, and a
            // per-staff result column after the days.
            string path = Path.Combine(Path.GetTempPath(), "sched_" + Guid.NewGuid().ToString("N") + ".xlsx");
            IWorkbook wb = new ExcelEngine().Excel.Workbooks.Create(1);
            IWorksheet ws = wb.Worksheets[0];
            ws.Name = "roster";
            IMigrantRange mr = ws.MigrantRange;
            for (int d = 0; d < month; d++)
            {
                // Row 1 holds this month's day numbers in columns 2 to month + 1, taken from
                // days[prev + d].
                mr.ResetRowColumn(1, 2 + d);
                mr.Value = days[prev + d].Day.ToString();
            }
            mr.ResetRowColumn(2, 1);
            // The title is the resource text "staffname", so it is written in the same form the
            // export reads from resources.
            mr.Value = rm.GetString("staffname");
            // The column just after the last day is headed "staff", the same key set as the grid1
            // command below.
            mr.ResetRowColumn(2, 2 + month);
            mr.Value = "staff";
            mr.ResetRowColumn(3, 1);
            mr.Value = "スタッフ名1";
            mr.ResetRowColumn(4, 1);
            mr.Value = "スタッフ名2";
            wb.SaveAs(path);
            excel_import_pages pages = s.get_excel_import_pages();
            pages.export_file_path = path;
            pages.ex_members.Add(new excel_export_page("roster", rm.GetString("excel_formatted_export"), new List<string2>(), true));
            // This grid1 command selects which per-staff result goes under the "staff" heading.
            s.get_solutions().set_grid1_commands(new List<command_options> { new command_options("staff", "", 40) });

            // Dismiss collects the texts of any dialogs shown during the export; an empty list
            // means none appeared.
            Assert.Empty(Dialogs.Dismiss(() => f.solution_excel_export()));
            // Read back with the .xlsx package itself.
            using (ClosedXML.Excel.XLWorkbook book = new ClosedXML.Excel.XLWorkbook(path))
            {
                ClosedXML.Excel.IXLWorksheet sheet = book.Worksheet("roster");
                // The first staff member has 夜勤 (label 夜) on the first day of this month.
                Assert.Equal("夜", sheet.Cell(3, 2).GetString());
                Assert.Equal("", sheet.Cell(3, 3).GetString());
                // Staff 1 of solution 0 has result "1" from Solve, written in the row of the
                // second name (row 4), after the days.
                Assert.Equal("1", sheet.Cell(4, 2 + month).GetString());
            }
            f.Close();
            File.Delete(path);
        }

        [Fact]
        public void The_formatted_export_writes_the_last_day_of_days_starting_far_right_for_a_name_holding_a_space()
        {
            Form1 f = TestApp.Start();
            singleA s = f.get_singleA();
            ResourceManager rm = f.get_resource_manager();
            int prev = s.get_previous_month_days();
            int month = s.get_this_month_days();
            List<DateTime> days = s.get_alldays_list();
            // A name with a space is used in both the staff data and the template, so the export
            // has to match it as written.
            s.get_staff_properties().members[0].def_name = "スタッフ 名1";
            Solve(s, rm, 1);
            s.get_solutions().members[0].members[0][prev] = new ShiftLevel("夜勤");
            // Index prev + month - 1 is the last day of this month, so both ends of the month are
            // checked.
            s.get_solutions().members[0].members[0][prev + month - 1] = new ShiftLevel("夜勤");
            // The template: the staff-name title in column 10, the days from column 11.
            string path = Path.Combine(Path.GetTempPath(), "sched_" + Guid.NewGuid().ToString("N") + ".xlsx");
            IWorkbook wb = new ExcelEngine().Excel.Workbooks.Create(1);
            IWorksheet ws = wb.Worksheets[0];
            ws.Name = "roster";
            IMigrantRange mr = ws.MigrantRange;
            for (int d = 0; d < month; d++)
            {
                // Here the days start at column 11, right of the title in column 10, instead of
                // column 2.
                mr.ResetRowColumn(1, 11 + d);
                mr.Value = days[prev + d].Day.ToString();
            }
            mr.ResetRowColumn(2, 10);
            mr.Value = rm.GetString("staffname");
            mr.ResetRowColumn(3, 10);
            mr.Value = "スタッフ 名1";
            wb.SaveAs(path);
            excel_import_pages pages = s.get_excel_import_pages();
            pages.export_file_path = path;
            pages.ex_members.Add(new excel_export_page("roster", rm.GetString("excel_formatted_export"), new List<string2>(), true));

            Assert.Empty(Dialogs.Dismiss(() => f.solution_excel_export()));
            using (ClosedXML.Excel.XLWorkbook book = new ClosedXML.Excel.XLWorkbook(path))
            {
                ClosedXML.Excel.IXLWorksheet sheet = book.Worksheet("roster");
                Assert.Equal("夜", sheet.Cell(3, 11).GetString());
                // For a 31-day month, the last day sits in column 41.
                Assert.Equal("夜", sheet.Cell(3, 11 + month - 1).GetString());
            }
            f.Close();
            File.Delete(path);
        }
    }
}
