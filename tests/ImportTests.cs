/*
 * Tests the File menu's XML and INRC-II imports and the SchedulingPeriod export, either through a
 * started Form1 or by parsing XML straight into the model. Each form test writes fixture text
 * under one temp folder with write, then runs the import or export inside Dialogs.Dismiss, which
 * returns the messages raised. An empty result means success and a single message means refusal.
 * The resulting singleA is then checked through the rows, columns, pattern and schedule helpers.
 * Tests that start the form close it at the end, and a test that reuses a file name such as
 * tiny.xml overwrites the same file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using WindowsFormsApplication1;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The File menu's imports (SchedulingPeriod XML, INRC-II) and the SchedulingPeriod export.
    /// </summary>
    public class ImportTests
    {
        // 3 employees, Mon 2010-01-04 to Sun 2010-01-10, shifts E and N, one contract with
        // patterns, a workload and a MaxSeq, covers with weights, requests and a fixed assignment.
        const string Tiny = @"<?xml version=""1.0"" encoding=""UTF-8""?>
<SchedulingPeriod ID=""tiny"">
  <StartDate>2010-01-04</StartDate>
  <EndDate>2010-01-10</EndDate>
  <Skills><Skill>Nurse</Skill></Skills>
  <ShiftTypes>
    <Shift ID=""E""><Color>Yellow</Color><StartTime>07:00:00</StartTime><EndTime>15:00:00</EndTime><Duration>480</Duration></Shift>
    <Shift ID=""N""><Color>Orange</Color><StartTime>23:00:00</StartTime><EndTime>07:00:00</EndTime><Duration>480</Duration></Shift>
  </ShiftTypes>
  <ShiftGroups><ShiftGroup ID=""All""><Shift>E</Shift><Shift>N</Shift></ShiftGroup></ShiftGroups>
  <Contracts>
    <Contract ID=""FT"">
      <Patterns>
        <Match><Max><Count>5</Count><Weight>10</Weight><Label>Max 5 shifts</Label></Max><Pattern><ShiftGroup>All</ShiftGroup></Pattern></Match>
        <Match><Max><Count>0</Count><Label>No E after N</Label></Max><Pattern><Shift>N</Shift><Shift>E</Shift></Pattern></Match>
        <Match><Max><Count>0</Count><Label>No E on day 2</Label></Max><Pattern><Start>2</Start><Shift>E</Shift></Pattern></Match>
        <Match>
          <Min><Count>1</Count><Weight>5</Weight><Label>One weekend day off</Label></Min>
          <Pattern><StartDay>Saturday</StartDay><Shift>-</Shift></Pattern>
          <Pattern><StartDay>Sunday</StartDay><Shift>-</Shift></Pattern>
        </Match>
      </Patterns>
      <Workload><TimeUnits><Max><Count>2400</Count></Max><Min><Count>960</Count></Min></TimeUnits></Workload>
      <MaxSeq value=""4"" shift=""$""/>
    </Contract>
  </Contracts>
  <Employees>
    <Employee ID=""A""><ContractID>FT</ContractID><Name>A</Name><Skills><Skill>Nurse</Skill></Skills></Employee>
    <Employee ID=""B""><ContractID>FT</ContractID><Name>B</Name><Skills><Skill>Nurse</Skill></Skills></Employee>
    <Employee ID=""C""><ContractID>FT</ContractID><Name>C</Name><Skills><Skill>Nurse</Skill></Skills></Employee>
  </Employees>
  <CoverRequirements>
    <DayOfWeekCover><Day>Monday</Day><Cover><Shift>E</Shift><Min weight=""100"">1</Min><Max weight=""1"">1</Max></Cover><Cover><Shift>N</Shift><Min>1</Min></Cover></DayOfWeekCover>
    <DayOfWeekCover><Day>Saturday</Day><Cover><Shift>E</Shift><Preferred>1</Preferred></Cover></DayOfWeekCover>
    <DateSpecificCover><Date>2010-01-08</Date><Cover><Skill>Nurse</Skill><Shift>E</Shift><Min weight=""100"">2</Min><Max weight=""1"">2</Max></Cover></DateSpecificCover>
  </CoverRequirements>
  <CoverWeights><PrefOverStaffing>1</PrefOverStaffing><PrefUnderStaffing>10</PrefUnderStaffing></CoverWeights>
  <DayOffRequests><DayOff weight=""2""><EmployeeID>A</EmployeeID><Date>2010-01-06</Date></DayOff></DayOffRequests>
  <DayOnRequests><DayOn weight=""3""><EmployeeID>B</EmployeeID><Date>2010-01-09</Date></DayOn></DayOnRequests>
  <ShiftOffRequests><ShiftOff weight=""1""><Shift>N</Shift><EmployeeID>B</EmployeeID><Date>2010-01-05</Date></ShiftOff></ShiftOffRequests>
  <ShiftOnRequests><ShiftOn weight=""1""><Shift>E</Shift><EmployeeID>C</EmployeeID><Date>2010-01-07</Date></ShiftOn></ShiftOnRequests>
  <FixedAssignments><Employee><EmployeeID>C</EmployeeID><Assign><Shift>N</Shift><Date>2010-01-04</Date></Assign></Employee></FixedAssignments>
</SchedulingPeriod>";

        /// <summary>
        /// Places the text at &lt;temp&gt;/import_tests/&lt;relative&gt; and returns that full
        /// path. Any subfolders the relative path names, such as nrc/n003w1, are created first, and
        /// an existing file is overwritten.
        /// </summary>
        static string write(string relative, string text)
        {
            string path = Path.Combine(Path.GetTempPath(), "import_tests", relative);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// Builds a SchedulingPeriod from XML text without the form, so round-trip checks can
        /// compare models directly. LoadXml throws on text that is not well-formed XML.
        /// </summary>
        static schedule_nurse.SchedulingPeriod read(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            schedule_nurse.SchedulingPeriod sp = new schedule_nurse.SchedulingPeriod();
            sp.make_class(doc.DocumentElement);
            return sp;
        }

        /// <summary>
        /// Flattens the grouped row constraints into one list in group order, so a test can pick a
        /// rule with Single and fail if it appears twice.
        /// </summary>
        static List<row_constraint> rows(singleA s)
        {
            return s.get_row_constraints().members.SelectMany(g => g.members).ToList();
        }

        /// <summary>
        /// Flattens the grouped column constraints in the same way as rows.
        /// </summary>
        static List<column_constraint> columns(singleA s)
        {
            return s.get_column_constraints().members.SelectMany(g => g.members).ToList();
        }

        /// <summary>
        /// Joins the pattern's shift names with spaces and puts "!" before each position whose
        /// inv_pattern flag is set. The single inverted Y of the workload rule becomes "!Y", and
        /// the N-then-E ban becomes "N E".
        /// </summary>
        static string pattern(row_constraint r)
        {
            return string.Join(" ", r.pattern.Select((p, i) => (r.inv_pattern[i] ? "!" : "") + p.shift));
        }

        /// <summary>
        /// Writes every day of one person's schedule input as shift/level and leaves unset cells
        /// empty. Splitting on spaces therefore keeps day positions, so index 2 is the period's
        /// third day, and dropping empty strings leaves only the set cells in day order.
        /// </summary>
        static string schedule(singleA s, int person)
        {
            return string.Join(" ", s.get_schedules().members[person].Select(x => x.shift + (x.shift == "" ? "" : "/" + x.level)));
        }

        // Every day name a constraint refers to must be one of the project's days (or the row
        // constraints' "automatic this month").
        static void assert_days_known(singleA s, Form1 f)
        {
            // Only a row constraint's primary day may be the resource string for "automatic this
            // month". Its first day type must still resolve to a day set.
            string auto = f.get_resource_manager().GetString("automaticthismonth");
            foreach (column_constraint c in columns(s)) Assert.NotNull(s.get_property_days(c.primary_day_type));
            foreach (row_constraint r in rows(s))
            {
                if (r.primary_day_type != auto) Assert.NotNull(s.get_property_days(r.primary_day_type));
                Assert.NotNull(s.get_property_days(r.first_day_type));
            }
        }

        [Fact]
        public void Import_xml_builds_staff_days_shifts_constraints_and_schedule_input()
        {
            Form1 f = TestApp.Start();
            bool ok = false;
            // The import runs inside Dismiss, and an empty list of dismissed dialogs means it
            // showed no message.
            Assert.Empty(Dialogs.Dismiss(() => ok = f.import_xml(write("tiny.xml", Tiny))));
            Assert.True(ok);
            singleA s = f.get_singleA();
            Assert.Equal(new[] { "A", "B", "C" }, s.get_active_persons_list());
            // 2010-01-04 to 2010-01-10 inclusive is 7 days.
            Assert.Equal(7, s.get_active_days());
            Assert.Equal(new DateTime(2010, 1, 4), s.get_alldays_list()[0]);
            // Y is added after the file's two shifts; the day-off requests checked below appear as
            // Y cells.
            Assert.Equal(new[] { "E", "N", "Y" }, s.get_active_shift_list());
            assert_days_known(s, f);

            List<row_constraint> r = rows(s);
            // The file has a single contract, so every row rule carries FT as its staff property.
            Assert.All(r, x => Assert.Equal("FT", x.staff_property_type));
            // The workload is the RANGE rule over "not Y", that is, over worked days: 960/480
            // gives 2 and 2400/480 gives 5.
            row_constraint workload = r.Single(x => pattern(x) == "!Y" && x.constraint_type == (int)row_constraint.TYPES.RANGE);
            Assert.Equal(2, workload.min_value);   // 960..2400 time units of 480-minute shifts
            Assert.Equal(5, workload.max_value);
            Assert.Equal(7, r.Single(x => pattern(x) == "All").soft_constraint_level);   // weight 10
            // A Max of 0 with no weight imports as constraint type 0.
            Assert.Equal(0, r.Single(x => pattern(x) == "N E").constraint_type);
            // The pattern with Start 2 gets a first day type that resolves to exactly the day set
            // {2}.
            Assert.Equal(new[] { 2 }, s.get_property_days(r.Single(x => pattern(x) == "E").first_day_type));
            // MaxSeq 4 over any shift ($) becomes a ban on five consecutive non-Y days.
            Assert.Single(r, x => pattern(x) == "!Y !Y !Y !Y !Y");   // MaxSeq 4 of any shift

            List<column_constraint> c = columns(s);
            // Monday's covers land on the day type 月, one rule per shift.
            column_constraint monday_e = c.Single(x => x.primary_day_type == "月" && x.shift_type == "E");
            // Because both Min and Max are given, the cover becomes a DOUBLE rule with bounds
            // 1..1.
            Assert.Equal((int)column_constraint.TYPES.DOUBLE, monday_e.constraint_type);
            Assert.Equal(new[] { 1, 1 }, new[] { monday_e.min_value, monday_e.max_value });
            column_constraint monday_n = c.Single(x => x.primary_day_type == "月" && x.shift_type == "N");
            // A Min given without a weight imports at soft level 0.
            Assert.Equal(new[] { 0, 1 }, new[] { monday_n.soft_constraint_level, monday_n.min_value });
            // Only the date-specific cover names a skill, so it is the one rule with staff
            // property Nurse. 2010-01-08 is four days after 2010-01-04, so it resolves to day {4}.
            column_constraint friday = c.Single(x => x.staff_property_type == "Nurse");
            Assert.Equal(new[] { 4 }, s.get_property_days(friday.primary_day_type));
            Assert.Equal(2, friday.min_value);

            Assert.Equal("Y/2", schedule(s, 0).Split(' ')[2]);   // day off, weight 2
            // B's shift-off N (weight 1, 2010-01-05) and day-on (weight 3, 2010-01-09) become
            // NNot/1 and YNot/3 in day order.
            Assert.Equal("NNot/1 YNot/3", string.Join(" ", schedule(s, 1).Split(' ').Where(x => x != "")));
            // C's fixed N on Monday becomes N/0, and the shift-on E (weight 1, 2010-01-07) becomes
            // E/1.
            Assert.Equal("N/0 E/1", string.Join(" ", schedule(s, 2).Split(' ').Where(x => x != "")));
            f.Close();
        }

        [Fact]
        public void Scheduling_period_written_and_read_back_gives_the_same_model()
        {
            Form1 f = TestApp.Start();
            schedule_nurse.SchedulingPeriod sp = read(Tiny);
            // Writing, reading back and writing again must give identical text.
            string text = sp.make_xml_string();
            schedule_nurse.SchedulingPeriod back = read(text);
            Assert.Equal(text, back.make_xml_string());
            // Both models convert with the same resource manager, so any difference comes from the
            // models themselves.
            singleA a = sp.make_singleA(f.get_resource_manager());
            singleA b = back.make_singleA(f.get_resource_manager());
            // Each cover is compared as one concatenated string of its day, shift, skill, type,
            // bounds and both soft levels.
            Func<singleA, string> covers = s => string.Join(";", columns(s).Select(x =>
                x.primary_day_type + x.shift_type + x.staff_property_type + x.constraint_type + x.min_value + x.max_value + x.soft_constraint_level + x.soft_constraint_level_max));
            Assert.Equal(covers(a), covers(b));
            // Only row rules whose primary day type is 全日 are compared, by pattern, first day type
            // and soft level.
            Func<singleA, string> patterns = s => string.Join(";", rows(s).Where(x => x.primary_day_type == "全日").Select(x => pattern(x) + x.first_day_type + x.soft_constraint_level));
            Assert.Equal(patterns(a), patterns(b));
            // The fixture has three employees, and each one's schedule input must match.
            for (int p = 0; p < 3; p++) Assert.Equal(schedule(a, p), schedule(b, p));
            f.Close();
        }

        [Fact]
        public void Import_xml_converts_a_workload_whose_max_is_in_its_second_time_unit_or_whose_shifts_have_no_length()
        {
            Form1 f = TestApp.Start();
            // Moving Max into a second TimeUnits element must still give the same 2..5 workload.
            string split = Tiny.Replace("<TimeUnits><Max><Count>2400</Count></Max><Min><Count>960</Count></Min></TimeUnits>",
                "<TimeUnits><Min><Count>960</Count></Min></TimeUnits><TimeUnits><Max><Count>2400</Count></Max></TimeUnits>");
            bool ok = false;
            Assert.Empty(Dialogs.Dismiss(() => ok = f.import_xml(write("split.xml", split))));
            Assert.True(ok);
            row_constraint workload = rows(f.get_singleA()).Single(x => pattern(x) == "!Y" && x.constraint_type == (int)row_constraint.TYPES.RANGE);
            Assert.Equal(new[] { 2, 5 }, new[] { workload.min_value, workload.max_value });

            // Both shifts lose EndTime and Duration. The import must still succeed without a
            // message; the workload values are not checked here.
            string untimed = Tiny.Replace("<EndTime>15:00:00</EndTime><Duration>480</Duration>", "").Replace("<EndTime>07:00:00</EndTime><Duration>480</Duration>", "");
            Assert.Empty(Dialogs.Dismiss(() => ok = f.import_xml(write("untimed.xml", untimed))));
            Assert.True(ok);
            f.Close();
        }

        [Fact]
        public void Requests_by_shift_group_and_a_contract_without_patterns_are_written_shown_and_drawn()
        {
            // Both requests switch from a single Shift to ShiftGroupID All.
            string xml = Tiny.Replace("<ShiftOff weight=\"1\"><Shift>N</Shift>", "<ShiftOff weight=\"1\"><ShiftGroupID>All</ShiftGroupID>")
                .Replace("<ShiftOn weight=\"1\"><Shift>E</Shift>", "<ShiftOn weight=\"1\"><ShiftGroupID>All</ShiftGroupID>");
            // The whole Patterns block is cut out, from its opening tag to just past its closing
            // tag.
            xml = xml.Substring(0, xml.IndexOf("<Patterns>")) + xml.Substring(xml.IndexOf("</Patterns>") + "</Patterns>".Length);
            schedule_nurse.SchedulingPeriod sp = read(xml);
            // The contract is written as an empty element.
            Assert.Contains("<Contract ID=\"FT\">\r\n</Contract>", sp.make_xml_string());
            // The request's grid cell shows the group ID rather than a shift.
            Assert.Equal("All", Ui.Field<schedule_nurse.ShiftonRequests>(sp, "shiftonrequests").array.Single().get_datagridview_shift());
            // The shift-off request by group is drawn as the inverse of an Or over the group's
            // shifts E and N. No form was started, so none is closed.
            Assert.Equal("$Inv($Or(X[1][1][_E],X[1][1][_N]));\r\n", Ui.Field<schedule_nurse.ShiftoffRequests>(sp, "shiftoffrequests").draw_constraint(sp));
        }

        [Fact]
        public void Weekend_and_pattern_terms_of_the_external_constraint_stay_on_the_periods_days()
        {
            Form1 f = TestApp.Start();
            // Moving the end date to 2010-01-13 makes a ten-day period.
            Dialogs.Dismiss(() => f.import_xml(write("ten.xml", Tiny.Replace("2010-01-10", "2010-01-13"))));
            singleA s = f.get_singleA();
            schedule_nurse.SchedulingPeriod.lang weekend = new schedule_nurse.SchedulingPeriod.lang { person_name = "A", constraint_name = "W", max = 1 };
            // 2010-01-04 is a Monday, so the weekend terms fall on days +5 and +6 from the
            // constraint start. Each term is "not Y", with at most one allowed.
            weekend.make_week_end_constraint(s);
            Assert.EndsWith("W_:$SeqLE(0,1,0,$Or($Inv(X[A][制約開始日+5][Y]),$Inv(X[A][制約開始日+6][Y])));\n", s.get_solving_parameters().external_constraint);

            row_constraint day2 = rows(s).Single(x => pattern(x) == "E");
            // The same day-2 E rule is listed twice, so it yields two identical And terms, each at
            // day +2.
            schedule_nurse.SchedulingPeriod.lang two = new schedule_nurse.SchedulingPeriod.lang { person_name = "A", constraint_name = "P", members = new List<row_constraint> { day2, day2 } };
            two.make_external_constraint(s);
            // EndsWith checks only the line just appended to external_constraint.
            Assert.EndsWith("P_:$SeqLE(0,0,0,$And(X[A][制約開始日+2][E]),$And(X[A][制約開始日+2][E]));\n", s.get_solving_parameters().external_constraint);
            f.Close();
        }

        [Fact]
        public void Import_nrc2_builds_staff_shifts_and_constraints()
        {
            // The scenario, history and week files sit under nrc/n003w1, where run.txt's relative
            // paths point from the nrc folder. The run file itself lives in nrc/runs/n003w1.
            write("nrc/n003w1/Sc-n003w1.txt", "SCENARIO = n003w1\nWEEKS = 1\n\nSKILLS = 1\nNurse\n\nSHIFT_TYPES = 2\nEarly (1,5)\nLate (2,5)\n\n"
                + "FORBIDDEN_SHIFT_TYPES_SUCCESSIONS\nEarly 0\nLate 1 Early\n\nCONTRACTS = 1\nFullTime (3,5) (2,5) (1,3) 1 1\n\n"
                + "NURSES = 3\nAN1 FullTime 1 Nurse\nN1 FullTime 1 Nurse\nN2 FullTime 1 Nurse\n");
            write("nrc/n003w1/H0-n003w1-0.txt", "HISTORY\n0 n003w1\n\nNURSE_HISTORY\nAN1 0 0 None 0 0 2\nN1 0 0 Early 2 2 0\nN2 0 0 Late 1 3 0\n");
            write("nrc/n003w1/WD-n003w1-0.txt", "WEEK_DATA\nn003w1\n\nREQUIREMENTS\nEarly Nurse (1,1) (1,1) (1,1) (1,1) (1,1) (0,1) (0,1)\n"
                + "Late Nurse (1,1) (1,1) (1,1) (1,1) (1,1) (0,1) (0,1)\n\nSHIFT_OFF_REQUESTS = 2\nAN1 Any Mon\nN1 Late Fri\n");
            string run = write("nrc/runs/n003w1/run.txt", "java -jar validator.jar --sce n003w1/Sc-n003w1.txt --his n003w1/H0-n003w1-0.txt "
                + "--weeks n003w1/WD-n003w1-0.txt --sols runs/n003w1/Sol-n003w1-0-0.txt\n");
            Form1 f = TestApp.Start();
            bool ok = false;
            // import_nrc2 takes the run file and finds the other files from its command line.
            Assert.Empty(Dialogs.Dismiss(() => ok = f.import_nrc2(run)));
            Assert.True(ok);
            singleA s = f.get_singleA();
            Assert.Equal(new[] { "AN1", "N1", "N2" }, s.get_active_persons_list());
            Assert.Equal(new[] { "Early", "Late", "Y" }, s.get_active_shift_list());
            assert_days_known(s, f);

            List<row_constraint> r = rows(s);
            // The succession "Late 1 Early" becomes a type 0 "Late Early" rule, while "Early 0"
            // adds none.
            Assert.Equal(0, r.Single(x => pattern(x) == "Late Early").constraint_type);   // forbidden succession
            // FullTime's first pair (3,5) gives the only RANGE rule, with total assignments 3..5.
            row_constraint total = r.Single(x => x.constraint_type == (int)row_constraint.TYPES.RANGE);
            Assert.Equal(new[] { 3, 5 }, new[] { total.min_value, total.max_value });
            Assert.Equal("FullTime", total.staff_property_type);

            List<column_constraint> c = columns(s);
            Assert.Equal(14, c.Count);   // 5 weekday minimums and 2 weekend optimums per shift
            // The imported week starts on 2018-06-04, a Monday, and its index is looked up rather
            // than assumed.
            int monday = s.get_alldays_list().IndexOf(new DateTime(2018, 6, 4));
            // Exactly two level-0 covers apply to Monday alone, one per shift.
            Assert.Equal(2, c.Count(x => x.soft_constraint_level == 0 && s.get_property_days(x.primary_day_type).SetEquals(new[] { monday })));
            // AN1's "Any Mon" request marks Monday as Y. N1's request is for Late on Friday, so
            // N1's Monday cell stays empty.
            Assert.Equal("Y", s.get_schedules().members[0][monday].shift);   // AN1 Any Mon
            Assert.Equal("", s.get_schedules().members[1][monday].shift);    // not N1's as well
            f.Close();
        }

        [Fact]
        public void Import_nrc2_with_a_missing_week_file_is_refused_with_one_message_and_keeps_the_open_project()
        {
            write("nrc/miss/Sc.txt", "SCENARIO = miss\nWEEKS = 2\n\nSKILLS = 1\nNurse\n\nSHIFT_TYPES = 1\nEarly (1,5)\n\n"
                + "FORBIDDEN_SHIFT_TYPES_SUCCESSIONS\nEarly 0\n\nCONTRACTS = 1\nFullTime (3,5) (2,5) (1,3) 1 1\n\nNURSES = 1\nN1 FullTime 1 Nurse\n");
            write("nrc/miss/H0.txt", "HISTORY\n0 miss\n\nNURSE_HISTORY\nN1 0 0 Early 2 2 0\n");
            // Only WD-1 is written, so the first week named on the command line cannot be found.
            write("nrc/miss/WD-1.txt", "WEEK_DATA\nmiss\n\nREQUIREMENTS\nEarly Nurse (1,1) (1,1) (1,1) (1,1) (1,1) (0,1) (0,1)\n\nSHIFT_OFF_REQUESTS = 1\nN1 Any Mon\n");
            // Week WD-0 is named on the command line but does not exist.
            string run = write("nrc/runs/miss/run.txt", "java -jar validator.jar --sce miss/Sc.txt --his miss/H0.txt "
                + "--weeks miss/WD-0.txt miss/WD-1.txt --sols runs/miss/Sol.txt\n");
            Form1 f = TestApp.Start();
            singleA before = f.get_singleA();
            bool ok = true;
            // The refusal shows exactly one message, and the import returns false.
            Assert.Single(Dialogs.Dismiss(() => ok = f.import_nrc2(run)));
            Assert.False(ok);
            // The same singleA instance is kept, so the open project is left in place rather than
            // replaced.
            Assert.Same(before, f.get_singleA());
            f.Close();
        }

        [Fact]
        public void Import_xml_places_day_off_and_day_on_requests_given_by_day_number()
        {
            Form1 f = TestApp.Start();
            // Day numbers replace the dates: Day 2 and Day 5 count from the start date, so they
            // land on the same cells as 2010-01-06 and 2010-01-09.
            string xml = Tiny.Replace("<EmployeeID>A</EmployeeID><Date>2010-01-06</Date>", "<EmployeeID>A</EmployeeID><Day>2</Day>")
                .Replace("<EmployeeID>B</EmployeeID><Date>2010-01-09</Date>", "<EmployeeID>B</EmployeeID><Day>5</Day>");
            bool ok = false;
            Assert.Empty(Dialogs.Dismiss(() => ok = f.import_xml(write("by_day.xml", xml))));
            Assert.True(ok);
            Assert.Equal("Y/2", schedule(f.get_singleA(), 0).Split(' ')[2]);      // 2010-01-06
            Assert.Equal("YNot/3", schedule(f.get_singleA(), 1).Split(' ')[5]);   // 2010-01-09
            f.Close();
        }

        [Fact]
        public void Export_xml_writes_a_scheduling_period_that_reads_back()
        {
            Form1 f = TestApp.Start();
            Dialogs.Dismiss(() => f.import_xml(write("tiny.xml", Tiny)));
            string path = Path.Combine(Path.GetTempPath(), "import_tests", "export.xml");
            // The export's return value is not checked here; the file is checked by loading it
            // back.
            f.export_xml(path);

            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            schedule_nurse.SchedulingPeriod sp = new schedule_nurse.SchedulingPeriod();
            sp.make_class(doc.DocumentElement);
            Assert.Equal(7, sp.get_days());
            Assert.Equal(new[] { "A", "B", "C" }, sp.employees.array.Select(e => e.id));
            Assert.Equal(new[] { "E", "N" }, sp.shift_types.array.Select(x => x.get_label()));
            Assert.Equal(new[] { "E", "N" }, sp.shift_groups.get_shift_group("All").array);
            // The N-then-E pattern survives the export as a Match whose single pattern has those
            // two shifts.
            Assert.Contains(sp.contracts.array.Single().patterns.array, m => m.patterns.Single().shifts.Select(x => x.shift).SequenceEqual(new[] { "N", "E" }));
            Assert.Single(sp.fixedassignments.array);
            string text = sp.make_xml_string();
            // A's weighted day-off request is written as a ShiftOn with shift "-" on Day 2. B's
            // shift-off on 2010-01-05 becomes Day 1.
            Assert.Contains("<ShiftOn weight=\"2\"><EmployeeID>A</EmployeeID><Day>2</Day><Shift>-</Shift></ShiftOn>", text);
            Assert.Contains("<ShiftOff weight=\"1\"><EmployeeID>B</EmployeeID><Day>1</Day><Shift>N</Shift></ShiftOff>", text);
            f.Close();
        }

        [Fact]
        public void A_new_projects_export_imports_back_with_its_staff_shifts_and_days()
        {
            Form1 f = TestApp.Start();
            // A fresh project is exported and then imported over itself.
            f.new_project();
            singleA a = f.get_singleA();
            string path = Path.Combine(Path.GetTempPath(), "import_tests", "new.xml");
            Assert.True(f.export_xml(path));
            bool ok = false;
            Assert.Empty(Dialogs.Dismiss(() => ok = f.import_xml(path)));
            Assert.True(ok);
            singleA b = f.get_singleA();
            // Staff names that carry the スタッフ名 prefix come back with Staff_ in its place.
            Assert.Equal(a.get_active_persons_list().Select(x => x.Replace("スタッフ名", "Staff_")), b.get_active_persons_list());
            // After the import, the shift list is the exported file's shift labels followed by the
            // added Y, which is one more than the new project had.
            Assert.Equal(read(File.ReadAllText(path)).shift_types.array.Select(x => x.get_label()).Concat(new[] { "Y" }), b.get_active_shift_list());
            Assert.Equal(a.get_active_shift_list().Count + 1, b.get_active_shift_list().Count);
            // The active days match in date and order.
            Assert.Equal(a.get_alldays_list().Take(a.get_active_days()), b.get_alldays_list().Take(b.get_active_days()));
            f.Close();
        }

        [Fact]
        public void A_file_that_cannot_be_imported_or_exported_keeps_the_open_project_with_a_message()
        {
            Form1 f = TestApp.Start();
            // Shifts of unequal length make the workload a work-hours rule, which the export does not write.
            Dialogs.Dismiss(() => f.import_xml(write("hours.xml", Tiny.Replace("07:00:00</EndTime><Duration>480", "07:00:00</EndTime><Duration>600"))));
            // The project opened from hours.xml is kept for the identity check at the end.
            singleA before = f.get_singleA();
            string file = write("notes.txt", "just some text\n");
            bool ok = true;
            // Plain text is refused by both imports, each with one message and a false result.
            Assert.Single(Dialogs.Dismiss(() => ok = f.import_xml(file)));
            Assert.False(ok);
            Assert.Single(Dialogs.Dismiss(() => ok = f.import_nrc2(file)));
            Assert.False(ok);
            string export = Path.Combine(Path.GetTempPath(), "import_tests", "hours_export.xml");
            // The target is deleted first, so File.Exists can show that the refused export wrote
            // nothing.
            File.Delete(export);
            Assert.Single(Dialogs.Dismiss(() => ok = f.export_xml(export)));
            Assert.False(ok);
            Assert.False(File.Exists(export));
            Assert.Same(before, f.get_singleA());
            f.Close();
        }
    }
}
