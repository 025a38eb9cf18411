/*
 * Drives the days window of the main form through its private controls, reached by reflection, the
 * way a user would: the preset list and its month calendar, a user day set picked on a year
 * calendar, row moves in the user day grid, and day aggregates stored by a button. Each test
 * starts the app through TestApp.Start, opens the window with open_days, acts through the click
 * and grid helpers, then checks the model returned by get_singleA. Where data must be stored, the
 * test saves to a temporary file, starts a new project and opens the file again. Message boxes
 * raised by the Set button are collected through Dialogs.Dismiss in press_set.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using WindowsFormsApplication1;
using Xunit;

namespace Tests
{
    public class DaysTests
    {
        /// <summary>
        /// A one-month SchedulingPeriod for May 2024 with one skill, one shift type, one contract,
        /// one employee and no cover requirements. The first test imports it so the calendar shows
        /// a known month.
        /// </summary>
        const string may_2024 = "<SchedulingPeriod ID=\"may\"><StartDate>2024-05-01</StartDate><EndDate>2024-05-31</EndDate>"
            + "<Skills><Skill>Nurse</Skill></Skills><ShiftTypes><Shift ID=\"D\"><StartTime>08:00:00</StartTime><EndTime>17:00:00</EndTime>"
            + "<Description>Day</Description><Skills><Skill>Nurse</Skill></Skills></Shift></ShiftTypes>"
            + "<Contracts><Contract ID=\"0\"><Description>c</Description></Contract></Contracts>"
            + "<Employees><Employee ID=\"0\"><ContractID>0</ContractID><Name>A</Name><Skills><Skill>Nurse</Skill></Skills></Employee></Employees>"
            + "<CoverRequirements></CoverRequirements></SchedulingPeriod>";

        /// <summary>
        /// Paths sit in a days_tests folder under the temp directory, which is created when
        /// missing. Each run overwrites a file of the same name.
        /// </summary>
        static string temp_file(string name)
        {
            string dir = Path.Combine(Path.GetTempPath(), "days_tests");
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, name);
        }

        // Opens the days window as the menu does and brings the tab holding the control to the front.
        static T open_days<T>(Form1 f, string field) where T : Control
        {
            f.gen_form2(1);
            // Single throws unless exactly one Form2 is an MDI child. The cast below throws unless
            // the control sits directly on a TabPage.
            Form2 w = f.MdiChildren.OfType<Form2>().Single();
            T control = get<T>(w, field);
            get<TabControl>(w, "tabControl1").SelectedTab = (TabPage)control.Parent;
            // Pumps messages so the tab change and its handlers have run before the test reads the
            // control.
            Application.DoEvents();
            return control;
        }

        /// <summary>
        /// Reads a private instance field. Pass type when the field is declared on a base class, as
        /// GridControl's event delegates are, because GetField on the derived type does not return
        /// a base class's private field. A missing field makes GetField return null, and the call
        /// then throws.
        /// </summary>
        static T get<T>(object o, string field, Type type = null)
        {
            return (T)(type ?? o.GetType()).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        // A user's click on a cell of a DataGridView.
        static void click(DataGridView g, int col, int row)
        {
            // Calls the protected OnCellClick, which raises CellClick to the grid's handlers
            // without mouse input.
            typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(g, new object[] { new DataGridViewCellEventArgs(col, row) });
        }

        // A user's click on a cell of the calendar grid of a UserControl3 or year_calendar.
        static void click_day(UserControl3 calendar, DateTime day)
        {
            // Throws a NullReferenceException when the day has no cell in the shown calendar.
            DataGridViewCell cell = day_cell(calendar, day);
            click(cell.DataGridView, cell.ColumnIndex, cell.RowIndex);
        }

        static DataGridViewCell day_cell(UserControl3 calendar, DateTime day)
        {
            DataGridView g = get<DataGridView>(calendar, "dataGridView1");
            // Searches every cell for a Tag equal to the date. Days outside the shown month give
            // null, and two cells carrying the same date would make SingleOrDefault throw.
            return g.Rows.Cast<DataGridViewRow>().SelectMany(r => r.Cells.Cast<DataGridViewCell>())
                .SingleOrDefault(c => c.Tag is DateTime && (DateTime)c.Tag == day);
        }

        static List<string> press_set(UserControl5 aggregates)
        {
            // Clicks the Set button while Dismiss closes any message box. An empty list means
            // setting raised no message.
            return Dialogs.Dismiss(() => get<Button>(aggregates, "button1").PerformClick());
        }

        // A new row in the day aggregate grid, as its "add row" menu makes it, enabled and named.
        static void add_aggregate_row(GridControlEx grid, string name, params string[] days)
        {
            grid.rowaddHandler(grid, EventArgs.Empty);
            // The row count after the handler is taken as the new row's index. Column 1 holds the
            // enabled flag, column 2 the name, and columns 4 onward one day each, so two days land
            // in columns 4 and 5.
            int row = grid.RowCount;
            grid[row, 1].CellValue = "True";
            grid[row, 2].CellValue = name;
            for (int i = 0; i < days.Length; i++)
            {
                grid[row, 4 + i].CellValue = days[i];
            }
        }

        [Fact]
        public void Days_window_shows_the_month_with_its_holidays_and_a_preset_day_set()
        {
            Form1 f = TestApp.Start();
            string xml = temp_file("may2024.xml");
            File.WriteAllText(xml, may_2024);
            Assert.True(f.import_xml(xml));
            UserControl4 presets = open_days<UserControl4>(f, "userControl41");
            DataGridView list = get<DataGridView>(presets, "dataGridView1");
            List<date_object> predefined = f.get_singleA().get_date_objects().get_predefined_date_objects();
            // The preset list must show the predefined day objects' names in the same order, one
            // per row.
            Assert.Equal(predefined.Select(o => o.def_name), list.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value));

            string sunday = f.get_resource_manager().GetString("String1Sun");
            // FindIndex maps the Sunday preset's name to its row, since the rows follow the
            // predefined order; clicking that row shows its days on the month calendar.
            click(list, 0, predefined.FindIndex(o => o.def_name == sunday));

            UserControl3 month = get<UserControl3>(presets, "userControl31");
            Assert.True(month.Visible);
            Assert.Equal(sunday, get<Label>(month, "label1").Text);
            // Only days of May have cells, so the day before and the day after the period both
            // give null.
            Assert.Null(day_cell(month, new DateTime(2024, 4, 30)));
            Assert.Null(day_cell(month, new DateTime(2024, 6, 1)));
            // May 3 to 6 are expected in red as holidays, May 7 (a Tuesday) in black and May 11 (a
            // Saturday) in blue. May 5 is a Sunday yet stays red.
            foreach (int d in new[] { 3, 4, 5, 6 })
            {
                Assert.Equal(Color.Red, day_cell(month, new DateTime(2024, 5, d)).Style.ForeColor);
            }
            Assert.Equal(Color.Black, day_cell(month, new DateTime(2024, 5, 7)).Style.ForeColor);
            Assert.Equal(Color.Blue, day_cell(month, new DateTime(2024, 5, 11)).Style.ForeColor);
            // The back color marks the chosen set: only the Sundays, May 5, 12, 19 and 26, are
            // light blue, and every other day is white.
            for (int d = 1; d <= 31; d++)
            {
                DateTime day = new DateTime(2024, 5, d);
                Assert.Equal(day.DayOfWeek == DayOfWeek.Sunday ? Color.LightSkyBlue : Color.White, day_cell(month, day).Style.BackColor);
            }
            f.Close();
        }

        [Fact]
        public void A_users_day_set_made_on_the_calendar_is_stored_and_survives_save_and_open()
        {
            Form1 f = TestApp.Start();
            UserControl7 own = open_days<UserControl7>(f, "userControl71");
            GridControlEx grid = get<GridControlEx>(own, "gridControlEx1");
            // The test fills the check and name cells at the grid's last row index. It then raises
            // CellClick on the name cell through GridControl's delegate field, and the calendar
            // clicks that follow are expected to edit this name's set.
            int row = grid.RowCount;
            grid[row, 1].CellValue = "true";
            grid[row, 2].Text = "会議日";
            get<MulticastDelegate>(grid, "CellClick", typeof(GridControl)).DynamicInvoke(grid, new GridCellClickEventArgs(row, 2, null));

            year_calendar calendar = get<year_calendar>(own, "year_calendar1");
            DateTime start = f.get_singleA().get_date_objects().get_datetime("StartDate");
            // The start day is clicked once and the day a week later twice, so the second click
            // removes that day again and only the start day stays in the set.
            click_day(calendar, start);
            click_day(calendar, start.AddDays(7));
            click_day(calendar, start.AddDays(7));
            Assert.Equal(new[] { start }, f.get_singleA().get_date_objects().get_property_datetime("会議日"));
            Assert.Equal(Color.LightSkyBlue, day_cell(calendar, start).Style.BackColor);

            string file = temp_file("own_days.bin");
            f.save_file(file);
            // new_project drops the set, so the query returns null until the file is opened again.
            f.new_project();
            Assert.Null(f.get_singleA().get_date_objects().get_property_datetime("会議日"));
            Assert.True(f.open_file(file));
            Assert.Equal(new[] { start }, f.get_singleA().get_date_objects().get_property_datetime("会議日"));
            f.Close();
        }

        [Fact]
        public void Moving_the_top_two_user_day_rows_to_the_bottom_moves_their_day_sets_with_them()
        {
            Form1 f = TestApp.Start();
            UserControl7 own = open_days<UserControl7>(f, "userControl71");
            GridControlEx grid = get<GridControlEx>(own, "gridControlEx1");
            date_objects dos = f.get_singleA().get_date_objects();
            // Predefined objects are filtered out on both sides of the check, so only the user
            // objects' relative order is compared.
            List<date_object> user = dos.members.Where(o => !o.predefined).ToList();
            // The grid reports a drag of rows 1 and 2 below the last row.
            get<MulticastDelegate>(grid, "RowsMoved", typeof(GridControl)).DynamicInvoke(grid, new GridRangeMovedEventArgs(1, 2, user.Count - 1));
            // With user objects a, b, c, d the expected order is c, d, a, b. With two or fewer
            // objects the expected order equals the old one.
            Assert.Equal(user.Skip(2).Concat(user.Take(2)), dos.members.Where(o => !o.predefined));
            f.Close();
        }

        [Fact]
        public void A_day_aggregate_set_with_the_Set_button_is_stored_and_survives_save_and_open()
        {
            Form1 f = TestApp.Start();
            UserControl5 aggregates = open_days<UserControl5>(f, "userControl51");
            string sun = f.get_resource_manager().GetString("String1Sun"), sat = f.get_resource_manager().GetString("String1Sat");
            // Saturday is entered before Sunday, and the stored dates are expected in that column
            // order.
            add_aggregate_row(get<GridControlEx>(aggregates, "gridControlEx1"), "土日", sat, sun);
            Assert.Empty(press_set(aggregates));

            // The new aggregate is expected last in the members list, enabled, with the operator
            // OR even though no operator was entered.
            date_aggregate_class stored = f.get_singleA().get_date_aggregates().members.Last();
            Assert.Equal("土日", stored.def_name);
            Assert.Equal(new[] { sat, sun }, stored.dates);
            Assert.True(stored.use);
            Assert.Equal("OR", stored.Operator);

            string file = temp_file("aggregates.bin");
            f.save_file(file);
            f.new_project();
            Assert.True(f.open_file(file));
            // Single also checks that saving and opening did not duplicate the aggregate.
            Assert.Equal(new[] { sat, sun }, f.get_singleA().get_date_aggregates().members.Single(a => a.def_name == "土日").dates);
            f.Close();
        }

        [Fact]
        public void A_duplicate_day_aggregate_name_gives_its_message_and_changes_nothing()
        {
            Form1 f = TestApp.Start();
            UserControl5 aggregates = open_days<UserControl5>(f, "userControl51");
            List<date_aggregate_class> before = f.get_singleA().get_date_aggregates().members;
            // The test takes the weekdays name to be one the new project already holds, so adding
            // it again must be refused.
            string weekdays = f.get_resource_manager().GetString("weekdays");
            add_aggregate_row(get<GridControlEx>(aggregates, "gridControlEx1"), weekdays, f.get_resource_manager().GetString("String1Mon"));

            List<string> texts = press_set(aggregates);
            Assert.Single(texts);
            // The single message joins the row's name and the duplicate-name text with a colon.
            Assert.Contains(weekdays + ":" + f.get_resource_manager().GetString("duplicateddayaggregatename"), texts[0]);
            // Identity check: the members list object is still the one read before the press.
            Assert.Same(before, f.get_singleA().get_date_aggregates().members);
            f.Close();
        }
    }
}
