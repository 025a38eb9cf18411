/*
 * Reads a list file that names a scenario file, a nurse history file and one requirements file per
 * week, and builds a complete singleA scheduling model from them. load has to run first, because
 * it fills the private scenario, history and weekdata fields that the initialize_* methods read.
 * make_singleA then calls those methods in a fixed order, since later steps look up what earlier
 * ones stored, such as the StartDate date object, the shift objects and the group properties. It
 * finishes by setting solver parameters and a weight for each soft-constraint level. The nested
 * lang struct writes per-person constraints as expression text onto the solving parameters.
 */
using Microsoft.VisualBasic.FileIO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Runtime.Serialization.Formatters.Binary;
using Microsoft.VisualBasic.FileIO;
using System.Windows.Forms;
using WindowsFormsApplication1;

namespace nrc2
{
    public class Constraints
    {
        /// <summary>
        /// Replaced by each history_reader call; initialize_schedule turns its per-nurse records
        /// into level-0 entries on the days before StartDate.
        /// </summary>
        private HISTORY history;
        /// <summary>
        /// Replaced by each scenario_reader call and read by most initialize_* methods, so load
        /// must have run before make_singleA.
        /// </summary>
        private SCENARIO scenario;
        /// <summary>
        /// Only ever appended to, one entry per week file in the order load reads them. Its index
        /// is used as the week number when requests and cover requirements are placed on dates.
        /// </summary>
        private List<WEEKDATA> weekdata = new List<WEEKDATA>();

        /// <summary>
        /// Describes one person's counting constraint and writes it as expression text. Each method
        /// appends to the solving parameters of the singleA it receives, so a second call adds the
        /// same expression again. In make_external_constraint, a value of -1 in max, min,
        /// region_start or region_end means unset.
        /// </summary>
        public struct lang
        {
           public string person_name;
           public string constraint_name;
            public int max_weight;
            public int min_weight;
            public int max;
            public int min;
            /// <summary>
            /// Day offsets from 制約開始日, with both ends included. Only the single-member form of
            /// make_external_constraint reads them.
            /// </summary>
            public int region_start;
            public int region_end;
            /// <summary>
            /// A single member selects the per-day form of make_external_constraint; any other
            /// count turns each member's pattern into one $And term.
            /// </summary>
            public List<row_constraint> members;
            /// <summary>
            /// Writes a $SeqLE expression with one term per seven-day block from the constraint
            /// start. Each term tests whether exactly one of the two weekend days is Y.
            /// </summary>
            public void make_complete_weekend(singleA SingleA)
            {
                // Counts only the days after the previous-month days. Example: 35 active days with
                // 7 previous-month days leaves 28, so i takes 0, 7, 14 and 21 and four terms are
                // written.
                int days = SingleA.get_active_days();
                days -= SingleA.get_previous_month_days();
                // The header is the constraint name followed by "4:" and the first three $SeqLE
                // arguments: 0, max and 3. The terms follow them.
                string s = constraint_name + "4:$SeqLE(";
                s += "0,";
                s += max.ToString() + ",";
                s += "3,";
                // Offsets i+5 and i+6 are the positions that get_day_fm_string gives to Sat and
                // Sun within a week of seven.
                for (int i = 0; i < days;i += 7)
                {
                    if (i != 0) s += ",";
                    // An $Or of two $And terms: Y on i+5 but not on i+6, or Y on i+6 but not on
                    // i+5. For i = 7 the term tests days 12 and 13.
                    s += "$Or(";
                    s += "$And(X[" + person_name + "]";
                    s += "[制約開始日+" + (i + 5).ToString() + "]";
                    s += "[Y],";
                    s += "$Inv(X[" + person_name + "]";
                    s += "[制約開始日+" + (i + 6).ToString() + "]";
                    s += "[Y])),";
                    s += "$And(X[" + person_name + "]";
                    s += "[制約開始日+" + (i + 6).ToString() + "]";
                    s += "[Y],";
                    s += "$Inv(X[" + person_name + "]";
                    s += "[制約開始日+" + (i + 5).ToString() + "]";
                    s += "[Y])))";
                }
                s += ");\n";
                // Appended to external_constraint without clearing it, so earlier expressions stay
                // in front of this one.
                SingleA.get_solving_parameters().external_constraint += s;

            }
            /// <summary>
            /// Uses the same seven-day blocks as make_complete_weekend, but writes $SeqError with
            /// max given twice. Each term is true when the person is not on Y on at least one of
            /// the two weekend days.
            /// </summary>
            public void make_working_weekend(singleA SingleA)
            {
                int days = SingleA.get_active_days();
                days -= SingleA.get_previous_month_days();
                string s = constraint_name + "Soft04:$SeqError(";
                s += "0,";
                s += max.ToString() + ",";
                s += max.ToString() + ",";
                for (int i = 0; i < days; i += 7)
                {
                    if (i != 0) s += ",";
                    // Example for i = 0: $Or($Inv(X[P][制約開始日+5][Y]),$Inv(X[P][制約開始日+6][Y])).
                    s += "$Or($Inv(X[" + person_name + "]";
                    s += "[制約開始日+" + (i + 5).ToString() + "]";
                    s += "[Y]),";
                    s += "$Inv(X[" + person_name + "]";
                    s += "[制約開始日+" + (i + 6).ToString() + "]";
                    s += "[Y]))";
                }
                s += ");\n";
                SingleA.get_solving_parameters().external_constraint += s;
            }

            /// <summary>
            /// Python text form of make_working_weekend, appended to external_constraint_python. It
            /// calls the sc3 module, which initialize_row_constraints imports before it calls this
            /// method for each person. 制約開始日 stays a bare name inside the generated code.
            /// </summary>
            public void make_working_weekend_python(singleA SingleA)
            {
                int days = SingleA.get_active_days();
                days -= SingleA.get_previous_month_days();
                // The escaped quotes make the label a quoted string literal in the Python text,
                // for example "Working_Weekend P".
                string cname= "\"Working_Weekend "+ person_name+"\"";
                string s = "sc3.AddSoft(sc3.SeqError(";
                s += "0,";
                s += max.ToString() + ",";
                s += max.ToString() + ",[";
                for (int i = 0; i < days; i += 7)
                {
                    if (i != 0) s += ",";
                    // Negation uses ~ on sc3.GetShiftVar, which takes person, day and shift.
                    // Example with max 2 and 14 days:
                    // sc3.AddSoft(sc3.SeqError(0,2,2,[sc3.Or(~sc3.GetShiftVar('P',制約開始日+5,'Y'),~sc3.GetShiftVar('P',制約開始日+6,'Y')),sc3.Or(...+12...,...+13...)]),"Working_Weekend
                    // P",4).
                    s += "sc3.Or(~sc3.GetShiftVar('"+ person_name+"',";
                    s += "制約開始日+" + (i + 5).ToString() + ",";
                    s += "'Y'),";
                    s += "~sc3.GetShiftVar('"+ person_name +"',";
                    s += "制約開始日+" + (i + 6).ToString() + ",";
                    s += "'Y'))";
                }
                // Closes the list and the SeqError call, then passes the label and 4 as the
                // remaining AddSoft arguments.
                s += "]),"+cname+",4)\n";
                SingleA.get_solving_parameters().external_constraint_python += s;
            }

            /// <summary>
            /// Writes a $SeqLE over min and max and appends it to external_constraint. The terms
            /// are either one per day of a region or one $And per member.
            /// </summary>
            public void make_external_constraint(singleA SingleA)
            {
                if(members.Count==1)
                {
                    // Fills the unset values. The region becomes the whole active period, from 0
                    // to active days minus one, and unset bounds become 0. These writes change
                    // this struct's own fields.
                    if (region_start == -1) region_start = 0;
                    if (region_end == -1) region_end = SingleA.get_active_days()-1;
                    if (max == -1) max = 0;
                    if (min == -1) min = 0;
                    string s = constraint_name+"_:$SeqLE(";
                    s += min.ToString() + ",";
                    s += max.ToString() + ",";
                    s += "0,";
                    // Only the first ShiftLevel of the single member is read; its shift decides
                    // the test written for every day.
                    ShiftLevel sl = members[0].pattern[0];
                    for (int i=region_start;i<=region_end;i++)
                    {
                        // "On" is handled specially: the day term is the negation of Y on that
                        // day, while any other name tests that shift directly. Example: shift
                        // Night over region 0 to 2 gives
                        // X[P][制約開始日+0][Night],X[P][制約開始日+1][Night],X[P][制約開始日+2][Night]);
                        if(sl.shift == "On")
                            s += "$Inv(X[" + person_name + "]";
                        else
                            s += "X[" + person_name + "]";
                        s += "[制約開始日+" + i.ToString() + "]";
                        if( sl.shift=="On")
                            s += "[Y])";
                        else
                            s += "["+sl.shift+"]";

                        // Commas go between the terms, and the last day of the region closes the
                        // argument list.
                        if (i<region_end)
                            s += ",";
                        else
                            s += ");\n";
                    }
                    SingleA.get_solving_parameters().external_constraint += s;
                }
                else
                {
 
                    // In the multi-member form, region_start and region_end are not used; each
                    // member is placed by its own first_day_type instead.
                    if (max == -1) max = 0;
                    if (min == -1) min = 0;
                    string s = constraint_name + "_:$SeqLE(";
                    s += min.ToString() + ",";
                    s += max.ToString() + ",";
                    s += "0,";
                    int k = 0;
                    foreach (row_constraint r in members)
                    {
                        if (k != 0) s += ",";
                        int ii = 0;
                        string s2 = "$And(";
                        // first_day_type must be a date string that DateTime.Parse accepts,
                        // otherwise it throws FormatException. The offset is the number of whole
                        // days from the first StartDate date, so a member starting three days
                        // after it gets offset 3.
                        System.DateTime dd = System.DateTime.Parse(r.first_day_type);
                        System.DateTime dd0 = SingleA.get_date_objects().get_date_object_by_name("StartDate").dates[0];
                        System.TimeSpan tt = dd - dd0;
                        int offset = tt.Days;
                        foreach (ShiftLevel sl in r.pattern)
                        {
                            // Empty shift names are skipped without advancing ii, so day offsets
                            // and inv_pattern indexes count only the non-empty entries. With
                            // pattern Early, "", Late, the Late entry sits at offset+1 and reads
                            // inv_pattern[1].
                            if (sl.shift.Length == 0) continue;
                            if (ii != 0) s2 += ",";
                            bool inv = r.inv_pattern[ii];
                            if (inv) s2 += "$Inv(";
                            s2 += "X[" + person_name + "]";
                            s2 += "[制約開始日+" + (offset + ii).ToString() + "]";
                            s2 += "[" + sl.shift + "]";
                            if (inv) s2 += ")";
                            ii++;
                        }
                        // Example: offset 3, pattern Early, Late and inv_pattern false, true give
                        // $And(X[P][制約開始日+3][Early],$Inv(X[P][制約開始日+4][Late])).
                        s2 += ")";
                        s += s2;
                        k++;
                    }
                    s += ");\n";
                    SingleA.get_solving_parameters().external_constraint += s;
                }

            }
        }

        /// <summary>
        /// Does no work; load fills every field later.
        /// </summary>
        public Constraints()
        {

        }

        /// <summary>
        /// Builds one NOT aggregate per shift object, named with the shift's def_name plus "Not",
        /// such as EarlyNot, and YNot for the Y object. It needs initialize_shift_objects to have
        /// run, and it replaces any aggregates already set. Single-shift requests in
        /// initialize_schedule build names of the same form.
        /// </summary>
        public void initialize_shift_aggregates(singleA SingleA, System.Resources.ResourceManager rm)
        {
            List<shift_aggregate_class> members = new List<shift_aggregate_class>();
            SingleA.get_shift_aggregates().members = members;
            foreach (shift_object so in SingleA.get_shift_objects().members)
            {
                shift_aggregate_class sa = new shift_aggregate_class();
                sa.def_name = so.def_name + "Not";
                List<string> h = new List<string>();
                h.Add(so.def_name);
                sa.members = h;
                sa.use = true;
                sa.Operator = "NOT";
                sa.label = sa.def_name;
                members.Add(sa);
            }
        }

        /// <summary>
        /// Leaves the model with an empty group aggregate list.
        /// </summary>
        public void initialize_group_aggregates(singleA SingleA, System.Resources.ResourceManager rm)
        {
            List<group_aggregate> members = new List<group_aggregate>();
            SingleA.get_group_aggregates().members = members;
        }

        /// <summary>
        /// Gives every shift except Y its own phase with one unit, numbered in shift-object order.
        /// With shifts Early, Late, Night and Y, Early gets ph0 with time "0:0", Late gets ph1 with
        /// "1:0", Night gets ph2 with "2:0", and Y gets none.
        /// </summary>
        public void initialize_phase_property(singleA SingleA, System.Resources.ResourceManager rm)
        {
            List<phase_class> members = new List<phase_class>();
            int no = 0;
            List<phase_unit> units = new List<phase_unit>();
            foreach (shift_object so in SingleA.get_shift_objects().members)
            {
                if (so.def_name != "Y")
                {
                    phase_class pc = new phase_class();
                    pc.shift_name = so.def_name;
                    phase_unit pu = new phase_unit();
                    pu.name = "ph" + no.ToString();
                    pu.time_string = no.ToString() + ":0";
                    pu.phase_no = no;
                    units.Add(pu);
                    pc.list.Add(pu);
                    members.Add(pc);
                    no++;
                }
            }
            // The same units also become the day-phase list.
            SingleA.get_phases().set_dayphase_list(units);
            SingleA.get_phases().members = members;
            SingleA.get_phases().primary_labels.Add("PrimaryPhase");
        }

        /// <summary>
        /// Sets up two group properties and the task objects. All_Staffs holds the single value
        /// "All_Staff", which initialize_staff_properties gives every person and the row
        /// constraints use as staff_property_type. Contracts holds the contract names as
        /// scenario_reader stored them.
        /// </summary>
        public void initialize_group_property(singleA SingleA, System.Resources.ResourceManager rm)
        {
            List<group_property> members = new List<group_property>();
            SingleA.get_group_properties().members = members;
            group_property all = new group_property();
            all.def_name = "All_Staffs";
            all.use = true;
            all.members.Clear();
            all.members.Add("All_Staff");
            members.Add(all);
            group_property contracts = new group_property();
            contracts.def_name = "Contracts";
            contracts.use = true;
            contracts.members.Clear();
            foreach (SCENARIO.Contract c in scenario.contracts)
                contracts.members.Add(c.contract);
            members.Add(contracts);

            int no = 0;
            // Each scenario skill becomes a task object, and the new set replaces SingleA.TO as a
            // whole.
            task_objects to = new task_objects();
            List<task_object> tasks = new List<task_object>();
            foreach (string s in scenario.skills)
            {
                task_object t = new task_object();
                string name = "";
                // A skill name beginning with a digit gets an "A" prefix, the same rule
                // scenario_reader applies to contract names. s[0] throws IndexOutOfRangeException
                // on an empty skill name.
                if (s[0] >= '0' && s[0] <= '9') name = "A" + s;
                else name = s;
                t.def_name = name;
                t.use = true;
                t.auto_schedule = true;
                // The label comes from the unprefixed skill and needs at least two characters;
                // otherwise Substring throws ArgumentOutOfRangeException.
                t.label = s.Substring(0, 2);
                // Colors are set only for the first four skills; later ones keep the default color
                // of task_object.
                switch (no)
                {
                    case 0:
                        t.color = "LightBlue";
                        break;
                    case 1:
                        t.color = "Pink";
                        break;
                    case 2:
                        t.color = "Yellow";
                        break;
                    case 3:
                        t.color = "Brown";
                        break;
                }
                tasks.Add(t);
                no++;
            }
            to.members = tasks;
            SingleA.TO = to;
        }

        /// <summary>
        /// Returns week*7 plus the position of the first of Mon to Sun found in the text, or -1 if
        /// none is found. Example: "WedP" in week 1 gives 7 + 2 = 9. The check uses Contains, so
        /// the abbreviation may sit anywhere in the text.
        /// </summary>
        public int get_day_fm_string(string ashift, int week)
        {
            string[] days = { "Mon", "Tue", "Wed", "Thu", "Fri", "Sat", "Sun" };
            for (int i = 0; i < days.Length; i++)
            {
                if (ashift.Contains(days[i])) return week * 7 + i;
            }
            return -1;
        }

        /// <summary>
        /// Delegates to the task schedules' own initialize.
        /// </summary>
        public void initialize_schedule_task(singleA SingleA, System.Resources.ResourceManager rm)
        {
            SingleA.get_task_schedules().initialize(SingleA, rm);
        }

        /// <summary>
        /// Writes into one History object, which is then handed to the schedules. Past shifts from
        /// the nurse history go in at level 0 on the days before StartDate, and weekly shift-off
        /// requests go in at level 1 from StartDate on. Requires initialize_date_objects for
        /// StartDate and load for history and weekdata.
        /// </summary>
        public void initialize_schedule(singleA SingleA, System.Resources.ResourceManager rm)
        {
            SingleA.get_schedules().initialize(SingleA, rm);
            WindowsFormsApplication1.History hist = new WindowsFormsApplication1.History();
            System.DateTime sdate = SingleA.get_date_objects().get_datetime("StartDate");
            // History is written backwards: offset i means i days before the day that precedes
            // StartDate.
            System.DateTime last_day = sdate - new TimeSpan(1, 0, 0, 0);
            foreach (HISTORY.History hh in history.histories)
            {
                // A nurse whose last shift type is "None" ended on a run of off days, which are
                // written as Y.
                if (hh.last_shift_type == "None")
                {
                    for (int i = 0; i < hh.nbr_of_con_off_days; i++)
                    {
                        ShiftLevel sl = new ShiftLevel();
                        sl.level = 0;
                        sl.shift = "Y";
                        hist.set_history(hh.name, last_day - new TimeSpan(i, 0, 0, 0), sl);
                    }
                    // After an off run of six days or fewer, the day before the run is set to
                    // Early. Example: 2 off days give Y on the two days before StartDate and Early
                    // on the third day before.
                    int off = hh.nbr_of_con_off_days;
                    if (off <= 6)
                    {
                        ShiftLevel sl = new ShiftLevel();
                        sl.level = 0;
                        sl.shift = "Early";
                        hist.set_history(hh.name, last_day - new TimeSpan(off, 0, 0, 0), sl);
                    }
                }
                else
                {
                    // For a working history, the last shift type fills the first
                    // nbr_of_con_last_shift_type days. The rest of the working run takes Late
                    // after Early, and Early after any other type.
                    for (int i = 0; i < hh.nbr_of_con_last_shift_type; i++)
                    {
                        ShiftLevel sl = new ShiftLevel();
                        sl.level = 0;
                        sl.shift = hh.last_shift_type;
                        hist.set_history(hh.name, last_day - new TimeSpan(i, 0, 0, 0), sl);
                    }
                    for (int i = hh.nbr_of_con_last_shift_type; i < hh.nbr_of_con_work_days; i++)
                    {
                        ShiftLevel sl = new ShiftLevel();
                        sl.level = 0;
                        if (hh.last_shift_type == "Early")
                            sl.shift = "Late";
                        else
                            sl.shift = "Early";
                        hist.set_history(hh.name, last_day - new TimeSpan(i, 0, 0, 0), sl);
                    }
                    // After a working run of six days or fewer, the day before the run is Y.
                    // Example: last type Night twice in a row and 4 working days give Night,
                    // Night, Early, Early going back from StartDate, then Y on the fifth day
                    // before it.
                    int work = hh.nbr_of_con_work_days;
                    if (work <= 6)
                    {
                        ShiftLevel sl = new ShiftLevel();
                        sl.level = 0;
                        sl.shift = "Y";
                        hist.set_history(hh.name, last_day - new TimeSpan(work, 0, 0, 0), sl);
                    }
                }
            }

            // Weeks follow the order of weekdata, so week n covers StartDate plus 7n through 7n+6
            // days.
            int week = 0;
            foreach (WEEKDATA wd in weekdata)
            {
                Dictionary<string, List<string>> requests = new Dictionary<string, List<string>>();
                foreach (WEEKDATA.Request rq in wd.requests)
                {
                    // Requests are grouped by day text plus nurse name, so "Wed" and "P" give
                    // "WedP". "Any" is stored as Y, and several requests for one nurse and day
                    // share a key.
                    string key = rq.day + rq.name;
                    string shift = rq.shift;
                    if (rq.shift == "Any") shift = "Y";
                    if (requests.ContainsKey(key))
                        requests[key].Add(shift);
                    else
                    {
                        List<string> h = new List<string>();
                        h.Add(shift);
                        requests[key] = h;
                    }
                }
                List<string> active_shifts = SingleA.get_shift_objects().get_active_shift_list();
                // A group's name is its shifts joined together, with "Not" added unless the result
                // is exactly "Y". Early alone gives EarlyNot, which initialize_shift_aggregates
                // already made. Early and Late give EarlyLateNot, which add_notmember adds when
                // neither an active shift nor a known aggregate member has that name.
                foreach (List<string> shifts in requests.Values)
                {
                    string name = "";
                    foreach (string s in shifts) name += s;
                    if (name != "Y") name += "Not";
                    if (!active_shifts.Contains(name) && !SingleA.get_shift_aggregates().is_shift_aggregate_member(name))
                        SingleA.get_shift_aggregates().add_notmember(name, shifts);
                }
                // Persons are scanned for each key, and only the person whose name equals the text
                // after the three-letter day gets the entry.
                List<string> persons = SingleA.get_active_persons_list();
                foreach (string key in requests.Keys)
                {
                    foreach (string person in persons)
                    {
                        // The key is the three-letter day and the nurse's name; only that nurse matches.
                        if (key.Substring(3) != person) continue;
                        // Example: key "WedP" in week 1 gives day 9, so the entry lands nine days
                        // after StartDate.
                        int day = get_day_fm_string(key, week);
                        System.DateTime dt = sdate + new TimeSpan(day, 0, 0, 0);
                        ShiftLevel sl = new ShiftLevel();
                        // Level 1 separates requests from the level-0 history; make_singleA
                        // registers level 1 under "planned" with weight 10.
                        sl.level = 1;
                        string name = "";
                        foreach (string s in requests[key]) name += s;
                        if (name != "Y") name += "Not";
                        sl.shift = name;
                        hist.set_history(person, dt, sl);
                    }
                }
                week++;
            }
            SingleA.get_schedules().set_history(hist);
            SingleA.get_schedules().update(SingleA);
        }

        /// <summary>
        /// Builds the row constraint groups in a fixed order: forbidden successions, shift-run
        /// minimums and maximums, working-run minimums and maximums, off-run minimums and maximums,
        /// working-day counts and complete weekends. The Python working-weekend constraints come
        /// last. Each pattern is a list of shifts with a parallel inv_pattern, where an inverted
        /// entry means "not that shift". Max and min stay -1 except in the working-day group.
        /// </summary>
        public void initialize_row_constraints(singleA SingleA, System.Resources.ResourceManager rm)
        {
            List<row_constraints_group> groups = new List<row_constraints_group>();
            SingleA.get_row_constraints().members = groups;

            List<row_constraint> forbidden = new List<row_constraint>();
            // Each forbidden succession list becomes a pattern in the same order, with "None" read
            // as Y. These rows are at level 0, and make_singleA sets no weight for level 0.
            row_constraints_group forbidden_group = new row_constraints_group("禁止シフトパターン", false);
            forbidden_group.def_name = "禁止シフトパターン";
            forbidden_group.use = true;
            forbidden_group.members = forbidden;
            groups.Add(forbidden_group);
            foreach (List<string> fs in scenario.forbidden_shifts)
            {
                string name = "";
                foreach (string s in fs) name += s;
                row_constraint rc = new row_constraint(name, false);
                rc.use = true;
                rc.def_name = name;
                rc.staff_property_type = "All_Staff";
                rc.soft_constraint_level = 0;
                rc.constraint_type = 0;
                rc.max_value = -1;
                rc.min_value = -1;
                rc.primary_day_type = "今月自動";
                List<ShiftLevel> pattern = new List<ShiftLevel>();
                List<bool> inv = new List<bool>();
                foreach (string s in fs)
                {
                    ShiftLevel sl = new ShiftLevel();
                    if (s == "None")
                        sl.shift = "Y";
                    else
                        sl.shift = s;
                    pattern.Add(sl);
                    inv.Add(false);
                }
                rc.pattern = pattern;
                rc.inv_pattern = inv;
                forbidden.Add(rc);
            }

            List<row_constraint> shift_min = new List<row_constraint>();
            row_constraints_group shift_min_group = new row_constraints_group("シフト連続制約MIN", false);
            shift_min_group.def_name = "シフト連続制約MIN";
            shift_min_group.use = true;
            shift_min_group.members = shift_min;
            groups.Add(shift_min_group);
            // For a shift type whose minimum run is m, one pattern is made for each too-short run
            // length t from 1 to m-1.
            foreach (SCENARIO.ShiftType st in scenario.shift_types)
            {
                for (int t = 1; t < st.cons_min_assigns; t++)
                {
                    string name = st.type + "_min" + t.ToString();
                    row_constraint rc = new row_constraint(name, false);
                    rc.use = true;
                    rc.def_name = name;
                    rc.staff_property_type = "All_Staff";
                    rc.soft_constraint_level = 2;
                    // Shorter runs get higher levels: m-t of 1, 2, 3 and 4 gives levels 2, 4, 5
                    // and 6, which make_singleA weights 15, 30, 45 and 60. Larger gaps keep level
                    // 2.
                    switch (st.cons_min_assigns - t)
                    {
                        case 1:
                            rc.soft_constraint_level = 2;
                            break;
                        case 2:
                            rc.soft_constraint_level = 4;
                            break;
                        case 3:
                            rc.soft_constraint_level = 5;
                            break;
                        case 4:
                            rc.soft_constraint_level = 6;
                            break;
                    }
                    rc.constraint_type = 0;
                    rc.max_value = -1;
                    rc.min_value = -1;
                    rc.primary_day_type = "今月自動";
                    List<ShiftLevel> pattern = new List<ShiftLevel>();
                    List<bool> inv = new List<bool>();
                    // The pattern is t+2 long with both ends inverted: not the shift, then t of
                    // the shift, then not the shift. Example: Night with minimum 3 gives t = 1
                    // (not Night, Night, not Night) at level 4, and t = 2 with two Nights at level
                    // 2.
                    for (int i = 0; i < t + 2; i++)
                    {
                        ShiftLevel sl = new ShiftLevel();
                        sl.shift = st.type;
                        pattern.Add(sl);
                        inv.Add(i == 0 || i == t + 1);
                    }
                    rc.pattern = pattern;
                    rc.inv_pattern = inv;
                    shift_min.Add(rc);
                }
            }

            List<row_constraint> shift_max = new List<row_constraint>();
            row_constraints_group shift_max_group = new row_constraints_group("シフト連続制約MAX", false);
            shift_max_group.def_name = "シフト連続制約MAX";
            shift_max_group.use = true;
            shift_max_group.members = shift_max;
            groups.Add(shift_max_group);
            // The smallest max_cons_working_days over all contracts; it stays int.MaxValue when
            // there are no contracts.
            int min_max_work = int.MaxValue;
            foreach (SCENARIO.Contract c in scenario.contracts)
            {
                if (c.max_cons_working_days < min_max_work) min_max_work = c.max_cons_working_days;
            }
            foreach (SCENARIO.ShiftType st in scenario.shift_types)
            {
                // A shift-run maximum is added only when it is below that smallest working-run
                // limit or is at most 7. Example: maximum 5 with smallest limit 6 qualifies.
                if (st.cons_max_assigns < min_max_work || st.cons_max_assigns <= 7)
                {
                    // The pattern is maximum+1 entries of the shift, none inverted, so maximum 5
                    // gives six in a row.
                    int len = st.cons_max_assigns + 1;
                    string name = st.type + "_max";
                    row_constraint rc = new row_constraint(name, false);
                    rc.use = true;
                    rc.def_name = name;
                    rc.staff_property_type = "All_Staff";
                    rc.soft_constraint_level = 2;
                    rc.constraint_type = 0;
                    rc.max_value = -1;
                    rc.min_value = -1;
                    rc.primary_day_type = "今月自動";
                    List<ShiftLevel> pattern = new List<ShiftLevel>();
                    List<bool> inv = new List<bool>();
                    for (int i = 0; i < len; i++)
                    {
                        ShiftLevel sl = new ShiftLevel();
                        sl.shift = st.type;
                        pattern.Add(sl);
                        inv.Add(false);
                    }
                    rc.pattern = pattern;
                    rc.inv_pattern = inv;
                    shift_max.Add(rc);
                }
            }

            List<row_constraint> work_min = new List<row_constraint>();
            row_constraints_group work_min_group = new row_constraints_group("連続勤務制約MIN", false);
            work_min_group.def_name = "連続勤務制約MIN";
            work_min_group.use = true;
            work_min_group.members = work_min;
            groups.Add(work_min_group);
            // Working-run minimums are made per contract, one for each too-short length d from 1
            // to min_cons_working_days-1. staff_property_type limits each one to that contract.
            foreach (SCENARIO.Contract c in scenario.contracts)
            {
                for (int d = 1; d < c.min_cons_working_days; d++)
                {
                    string name = "YNot_min_" + c.contract + d.ToString();
                    row_constraint rc = new row_constraint(name, false);
                    rc.use = true;
                    rc.def_name = name;
                    rc.staff_property_type = c.contract;
                    rc.soft_constraint_level = 4;
                    // A gap of 1, 2, 3 or 4 gives level 4, 6, 7 or 8, which make_singleA weights
                    // 30, 60, 90 and 120.
                    switch (c.min_cons_working_days - d)
                    {
                        case 1:
                            rc.soft_constraint_level = 4;
                            break;
                        case 2:
                            rc.soft_constraint_level = 6;
                            break;
                        case 3:
                            rc.soft_constraint_level = 7;
                            break;
                        case 4:
                            rc.soft_constraint_level = 8;
                            break;
                    }
                    rc.constraint_type = 0;
                    rc.max_value = -1;
                    rc.min_value = -1;
                    rc.primary_day_type = "今月自動";
                    List<ShiftLevel> pattern = new List<ShiftLevel>();
                    List<bool> inv = new List<bool>();
                    // Y at both ends and inverted Y inside: an off day, d working days, then an
                    // off day. Example: minimum 3 gives Y, not Y, Y for d = 1 at level 6, and Y,
                    // not Y, not Y, Y for d = 2 at level 4.
                    for (int i = 0; i < d + 2; i++)
                    {
                        ShiftLevel sl = new ShiftLevel();
                        sl.shift = "Y";
                        pattern.Add(sl);
                        inv.Add(!(i == 0 || i == d + 1));
                    }
                    rc.pattern = pattern;
                    rc.inv_pattern = inv;
                    work_min.Add(rc);
                }
            }

            List<row_constraint> work_max = new List<row_constraint>();
            row_constraints_group work_max_group = new row_constraints_group("連続勤務制約MAX", false);
            work_max_group.def_name = "連続勤務制約MAX";
            work_max_group.use = true;
            work_max_group.members = work_max;
            groups.Add(work_max_group);
            foreach (SCENARIO.Contract c in scenario.contracts)
            {
                // max_cons_working_days+1 entries of inverted Y, which is one more working day in
                // a row than the contract allows.
                int len = c.max_cons_working_days + 1;
                string name = "YNot_max_" + c.contract;
                row_constraint rc = new row_constraint(name, false);
                rc.use = true;
                rc.def_name = name;
                rc.staff_property_type = c.contract;
                rc.soft_constraint_level = 4;
                rc.constraint_type = 0;
                rc.max_value = -1;
                rc.min_value = -1;
                rc.primary_day_type = "今月自動";
                List<ShiftLevel> pattern = new List<ShiftLevel>();
                List<bool> inv = new List<bool>();
                for (int i = 0; i < len; i++)
                {
                    ShiftLevel sl = new ShiftLevel();
                    sl.shift = "Y";
                    pattern.Add(sl);
                    inv.Add(true);
                }
                rc.pattern = pattern;
                rc.inv_pattern = inv;
                work_max.Add(rc);
            }

            List<row_constraint> off_min = new List<row_constraint>();
            row_constraints_group off_min_group = new row_constraints_group("連続休み制約MIN", false);
            off_min_group.def_name = "連続休み制約MIN";
            off_min_group.use = true;
            off_min_group.members = off_min;
            groups.Add(off_min_group);
            // Off-run minimums mirror the working-run ones with the inversion flipped (not Y, d
            // times Y, not Y) and use the same levels.
            foreach (SCENARIO.Contract c in scenario.contracts)
            {
                for (int d = 1; d < c.min_cons_off_days; d++)
                {
                    string name = "Y_min_" + c.contract + d.ToString();
                    row_constraint rc = new row_constraint(name, false);
                    rc.use = true;
                    rc.def_name = name;
                    rc.staff_property_type = c.contract;
                    rc.soft_constraint_level = 4;
                    switch (c.min_cons_off_days - d)
                    {
                        case 1:
                            rc.soft_constraint_level = 4;
                            break;
                        case 2:
                            rc.soft_constraint_level = 6;
                            break;
                        case 3:
                            rc.soft_constraint_level = 7;
                            break;
                        case 4:
                            rc.soft_constraint_level = 8;
                            break;
                    }
                    rc.constraint_type = 0;
                    rc.max_value = -1;
                    rc.min_value = -1;
                    rc.primary_day_type = "今月自動";
                    List<ShiftLevel> pattern = new List<ShiftLevel>();
                    List<bool> inv = new List<bool>();
                    for (int i = 0; i < d + 2; i++)
                    {
                        ShiftLevel sl = new ShiftLevel();
                        sl.shift = "Y";
                        pattern.Add(sl);
                        inv.Add(i == 0 || i == d + 1);
                    }
                    rc.pattern = pattern;
                    rc.inv_pattern = inv;
                    off_min.Add(rc);
                }
            }

            List<row_constraint> off_max = new List<row_constraint>();
            row_constraints_group off_max_group = new row_constraints_group("連続休み制約MAX", false);
            off_max_group.def_name = "連続休み制約MAX";
            off_max_group.use = true;
            off_max_group.members = off_max;
            groups.Add(off_max_group);
            foreach (SCENARIO.Contract c in scenario.contracts)
            {
                // max_cons_off_days+1 entries of Y, one more off day in a row than the contract
                // allows.
                int len = c.max_cons_off_days + 1;
                string name = "Y_max_" + c.contract;
                row_constraint rc = new row_constraint(name, false);
                rc.use = true;
                rc.def_name = name;
                rc.staff_property_type = c.contract;
                rc.soft_constraint_level = 4;
                rc.constraint_type = 0;
                rc.max_value = -1;
                rc.min_value = -1;
                rc.primary_day_type = "今月自動";
                List<ShiftLevel> pattern = new List<ShiftLevel>();
                List<bool> inv = new List<bool>();
                for (int i = 0; i < len; i++)
                {
                    ShiftLevel sl = new ShiftLevel();
                    sl.shift = "Y";
                    pattern.Add(sl);
                    inv.Add(false);
                }
                rc.pattern = pattern;
                rc.inv_pattern = inv;
                off_max.Add(rc);
            }

            List<row_constraint> work_days = new List<row_constraint>();
            row_constraints_group work_days_group = new row_constraints_group("勤務日数制約", false);
            work_days_group.def_name = "勤務日数制約";
            work_days_group.use = true;
            work_days_group.members = work_days;
            groups.Add(work_days_group);
            foreach (SCENARIO.Contract c in scenario.contracts)
            {
                // A single inverted Y with constraint_type 1 and the contract's minimum and
                // maximum working days. It sits at level 3, which make_singleA sets through
                // set_softconstraint_new_parameter.
                string name = "NotY_max_" + c.contract;
                row_constraint rc = new row_constraint(name, false);
                rc.use = true;
                rc.def_name = name;
                rc.staff_property_type = c.contract;
                rc.soft_constraint_level = 3;
                rc.constraint_type = 1;
                rc.max_value = c.max_working_days;
                rc.min_value = c.min_working_days;
                rc.primary_day_type = "今月自動";
                List<ShiftLevel> pattern = new List<ShiftLevel>();
                List<bool> inv = new List<bool>();
                ShiftLevel sl = new ShiftLevel();
                sl.shift = "Y";
                pattern.Add(sl);
                inv.Add(true);
                rc.pattern = pattern;
                rc.inv_pattern = inv;
                work_days.Add(rc);
            }

            List<row_constraint> weekend = new List<row_constraint>();
            row_constraints_group weekend_group = new row_constraints_group("CompleteWeekEnd", false);
            weekend_group.def_name = "CompleteWeekEnd";
            weekend_group.use = true;
            weekend_group.members = weekend;
            groups.Add(weekend_group);
            foreach (SCENARIO.Contract c in scenario.contracts)
            {
                // Contracts whose complete_week_end is 0 get no weekend patterns. The others get
                // two, anchored at first_day_type "土" with primary day type "今月".
                if (c.complete_week_end == 0) continue;
                for (int n = 1; n <= 2; n++)
                {
                    string name = "CompleWeekEnd" + n.ToString() + c.contract;
                    row_constraint rc = new row_constraint(name, false);
                    rc.use = true;
                    rc.def_name = name;
                    rc.staff_property_type = c.contract;
                    rc.soft_constraint_level = 4;
                    rc.constraint_type = 0;
                    rc.max_value = -1;
                    rc.min_value = -1;
                    rc.primary_day_type = "今月";
                    rc.first_day_type = "土";
                    List<ShiftLevel> pattern = new List<ShiftLevel>();
                    List<bool> inv = new List<bool>();
                    ShiftLevel sat = new ShiftLevel();
                    sat.shift = "Y";
                    pattern.Add(sat);
                    // n = 1 gives Y then not Y, and n = 2 gives not Y then Y: the two ways one
                    // weekend day can be Y while the other is not.
                    inv.Add(n != 1);
                    ShiftLevel sun = new ShiftLevel();
                    sun.shift = "Y";
                    pattern.Add(sun);
                    inv.Add(n == 1);
                    rc.pattern = pattern;
                    rc.inv_pattern = inv;
                    weekend.Add(rc);
                }
            }

            // The import line is appended before any per-person sc3 call.
            SingleA.get_solving_parameters().external_constraint_python += "import sc3\n";
            foreach (SCENARIO.Person p in scenario.persons)
            {
                // Each person's weekend bound is total_working_week_ends of their contract,
                // written out through lang.make_working_weekend_python.
                int weekends = scenario.get_contract(p.contract).total_working_week_ends;
                scenario.get_contract(p.contract);
                lang wl = new lang();
                wl.max = weekends;
                wl.min = 0;
                wl.constraint_name = p.name + "_working_weekend";
                wl.person_name = p.name;
                wl.make_working_weekend_python(SingleA);
            }
        }

        /// <summary>
        /// Adds up to two cover constraints for one day, shift and skill. A minimum above 0 gives a
        /// level-0 constraint with that minimum. An optimum above the minimum gives a level-4
        /// constraint that uses the optimum as its minimum. Example: minimum 2 and optimum 3 give
        /// both; minimum 0 and optimum 1 give only the level-4 one; minimum and optimum both 2 give
        /// only the level-0 one.
        /// </summary>
        public void draw_cover(WEEKDATA.Requirement.OptMin om,string req_shift,string req_skill,System.DateTime DT , singleA SingleA,List<column_constraint> members)
        {
            // s keeps the spaces of the long date string and is used only in constraint names;
            // primary_day_type drops the spaces.
            string s = "D" + DT.ToLongDateString();
            if (om.minimum>0)
            {
                column_constraint cc = new column_constraint(s + "_min"+req_shift+req_skill);
                cc.use = true;
                string ss = ("D" + DT.ToLongDateString()).Replace(" ", "");
                cc.primary_day_type = ss;
                cc.shift_type = req_shift;
                cc.staff_property_type = "All_Staff";
                // Each active phase def of the shift overwrites shift_type, so the last one
                // returned is kept; if there are none, req_shift stays.
                foreach (string s2 in SingleA.get_active_phase_defs(req_shift))
                {
                    cc.shift_type = s2;
                }

                cc.task_type = req_skill;
                cc.constraint_type = 1;
                cc.soft_constraint_level = 0;
                cc.set_min_value(om.minimum.ToString());
                members.Add(cc);
            }
            if (om.optimum> om.minimum)
            {
                column_constraint cc = new column_constraint(s + "_opt"+req_shift+req_skill);
                cc.use = true;
                string ss = ("D" + DT.ToLongDateString()).Replace(" ", "");
                cc.primary_day_type = ss;
                // Here shift_type is set only from the phase defs.
                foreach (string s2 in SingleA.get_active_phase_defs(req_shift)) cc.shift_type = s2;
                cc.staff_property_type = "All_Staff";
                cc.task_type = req_skill;
                cc.constraint_type = 1;
                cc.soft_constraint_level = 4;
                cc.set_min_value(om.optimum.ToString());
                members.Add(cc);
            }
        }
        /// <summary>
        /// Delegates to the pair constraints' own initialize.
        /// </summary>
        public void initialize_pair(singleA SingleA, System.Resources.ResourceManager rm)
        {
            SingleA.get_pair_constraints().initialize(SingleA, rm);

        }
        /// <summary>
        /// Puts every cover requirement into one column constraint group, Datesepcificcover, with
        /// phase_mode on.
        /// </summary>
        public void initialize_column_constraints(singleA SingleA, System.Resources.ResourceManager rm)
        {
            List<column_constraint> members = new List<column_constraint>();
            List<column_constraints_group> sega =new List<column_constraints_group>();
            column_constraints_group seg = new column_constraints_group("Datesepcificcover", false);
            seg.use = true;
            seg.members = members;
            seg.phase_mode = true;
            sega.Add(seg);
            SingleA.get_column_constraints().members = sega;

            System.DateTime sdate= SingleA.get_date_objects().get_datetime("StartDate");
            int weekoffset = 0;
            foreach(WEEKDATA wd in weekdata)
            {
                foreach (WEEKDATA.Requirement req in wd.requirements)
                {
                    // Each OptMin of a requirement stands for one consecutive day, counted from
                    // the start of its week and reset for each requirement.
                    int dayoffset = 0;
                    foreach (WEEKDATA.Requirement.OptMin om in req.optmin)
                    {
                        // Example: the third OptMin of a requirement in week 1 gives offset 7 + 2
                        // = 9, which is StartDate plus nine days.
                        int offset = weekoffset * 7 + dayoffset;
                        System.DateTime dt = sdate + new TimeSpan(offset, 0, 0, 0);
                        draw_cover(om, req.shift, req.skill, dt, SingleA, members);

                        dayoffset++;
                    }
                }
                weekoffset++;
            }
        }
        /// <summary>
        /// Builds one staff property per scenario person from the contract, the All_Staff value and
        /// the person's skills, then sets each person's tasks to those skills. Needs
        /// initialize_shift_objects and initialize_group_property to have run first.
        /// </summary>
        public void initialize_staff_properties(singleA SingleA, System.Resources.ResourceManager rm)
        {
            List<staff_property> members = new List<staff_property>();
            SingleA.get_staff_properties().set_members(SingleA, members);

            SortedSet<string> shifts = SingleA.get_shift_objects().get_active_shift_set();
            foreach (SCENARIO.Person p in scenario.persons)
            {
                staff_property sp = new staff_property(shifts, true);
                sp.def_name = p.name;
                sp.use = true;
                sp.properties["Contracts"] = p.contract;
                sp.properties["All_Staffs"] = "All_Staff";
                // Each skill is stored under every group property that contains it; if two skills
                // fall in the same group, the later one is kept.
                foreach (string s in p.skills)
                {
                    foreach (string ss in SingleA.get_group_properties().get_group_names_fm_element_name(s))
                        sp.properties[ss] = s;
                }
                members.Add(sp);
            }

            // Tasks are replaced in a second pass, after all persons have their properties.
            foreach (SCENARIO.Person p in scenario.persons)
            {
                SortedSet<string> h_ss = new SortedSet<string>();
                foreach (string s in p.skills)
                    h_ss.Add(s);
                SingleA.get_staff_properties().replace_tasks(p.name, h_ss);
            }
        }

    /// <summary>
    /// Creates StartDate, FinishDate and StartDisplayDate from fixed values, then one date object
    /// per day. FinishDate moves four weeks later when the scenario has 8 weeks; any other week
    /// count keeps the earlier one.
    /// </summary>
    public void initialize_date_objects(singleA SingleA, System.Resources.ResourceManager rm)
        {
            List<date_object> hda = new List<date_object>();
            DateTime sd = new DateTime(2018, 6, 4);
            int endmonth = 7;
            int endday = 1;
            if (scenario.weeks==8)
                endday += 28;
            DateTime ed = new DateTime(2018, endmonth, endday);
            // The display start lies seven days before StartDate.
            DateTime dd = new DateTime(2018, 5, 28);
            List<System.DateTime> hd = new List<DateTime>();
            hd.Add(sd);
            //ハードコード
            hda.Add(new date_object("StartDate", hd, rm.GetString("StartDate"), true));
            List<System.DateTime> hd2 = new List<DateTime>();
            hd2.Add(ed);
            hda.Add(new date_object("FinishDate", hd2, rm.GetString("FinishDate"), true));
            List<System.DateTime> hd3 = new List<DateTime>();
            hd3.Add(dd);
            hda.Add(new date_object("StartDisplayDate", hd3, rm.GetString("StartDisplayDate"), true));
            SingleA.get_date_objects().members = hda;
            SingleA.get_date_objects().make_date_objects(SingleA, rm, sd, ed, dd,false);
            // One object per day from the display start through FinishDate, both included, each
            // named "D" plus the long date string of the current culture.
            for (System.DateTime dtt = dd; dtt <= ed; dtt = dtt.AddDays(+1.0))
            {
                List<System.DateTime> hd4 = new List<DateTime>();
                hd4.Add(dtt);
                string s1 = "D" + dtt.ToLongDateString();
                hda.Add(new date_object(s1, hd4, s1, true));
            }
            // Ten default date objects follow the per-day ones.
            for (int i = 0; i < 10; i++)
            {
                hda.Add(new date_object());
            }
        }
        /// <summary>
        /// Creates one shift object per scenario shift type, then the Y object.
        /// </summary>
        public void initialize_shift_objects(singleA SingleA, System.Resources.ResourceManager rm)
        {
            List<shift_object> members = new List<shift_object>();
            SingleA.get_shift_objects().members = members;
            foreach (var a in scenario.shift_types)
            {
                string color = "";
                // Night, Early and Late get their own colors; every other type is Gray.
                if (a.type == "Night")
                    color = "Orange";
                else if (a.type == "Early")
                    color = "Yellow";
                else if (a.type == "Late")
                    color = "Pink";
                else
                    color = "Gray";
                        
                // The label is the first character of the type, so the type must not be empty.
                // Every type gets 32 work hours and auto scheduling.
                shift_object so = new shift_object(true, a.type, color, a.type.Substring(0,1));
                so.auto_schedule = true;
                so.work_hours = 32;
                members.Add(so);
            }
            // Y is added last with label 休. Forbidden successions, run limits, history and
            // requests all refer to it by that name.
            shift_object so2 = new shift_object(true, "Y", "Blue", "休");
            members.Add(so2);
        }
        /// <summary>
        /// Builds a full model from the loaded data. Date and shift objects come first, because
        /// aggregates, phases, staff properties, schedules and cover constraints read them. Group
        /// properties precede staff properties, and row constraints come after the schedules.
        /// Solving parameters are initialized and read before the settings below are applied.
        /// </summary>
        public singleA make_singleA(System.Resources.ResourceManager rm)
        {
            singleA hpp = new singleA();
            initialize_date_objects(hpp, rm);
            initialize_shift_objects(hpp, rm);
            initialize_shift_aggregates(hpp, rm);
            initialize_phase_property(hpp, rm);
            initialize_group_property(hpp, rm);
            initialize_group_aggregates(hpp, rm);
            initialize_staff_properties(hpp, rm);
            initialize_column_constraints(hpp, rm);
            initialize_pair(hpp, rm);
            initialize_schedule(hpp, rm);
            initialize_schedule_task(hpp, rm);
            initialize_row_constraints(hpp, rm);
            hpp.maintenance_after_deserialized(rm);
            hpp.get_solving_parameters().initialize(hpp, rm);
            hpp.get_solving_parameters().get_solving_parameters(hpp);
            hpp.get_solving_parameters().set_parameter("NofCpus",4);
            hpp.get_solving_parameters().set_parameter("Algorithm", 4);
            hpp.get_solving_parameters().set_parameter("UseExternalConstraint", 1);
            hpp.get_solving_parameters().set_parameter("implict_hard_to_soft_enable", 0);
            hpp.get_solving_parameters().set_parameter("HardTimeout", 300);
            // Weights per level rise from 10 at level 1 to 120 at level 8. Level 4 gets 30 for
            // row, ext and column, matching the level-4 row constraints and the optimum cover
            // constraints from draw_cover.
            hpp.get_solving_parameters().set_softconstraint_parameter(1, "planned", true, 10);
            hpp.get_solving_parameters().set_softconstraint_parameter(2, "row", true, 15);
            hpp.get_solving_parameters().set_softconstraint_new_parameter(3, "row", true, 20,8);
            hpp.get_solving_parameters().set_softconstraint_parameter(4, "row", true, 30);
            hpp.get_solving_parameters().set_softconstraint_parameter(4, "ext", true, 30);
            hpp.get_solving_parameters().set_softconstraint_parameter(4, "column", true, 30);
            hpp.get_solving_parameters().set_softconstraint_parameter(5, "row", true, 45);
            hpp.get_solving_parameters().set_softconstraint_parameter(6, "row", true, 60);
            hpp.get_solving_parameters().set_softconstraint_parameter(7, "row", true, 90);
            hpp.get_solving_parameters().set_softconstraint_parameter(8, "row", true, 120);

            return hpp;
        }
        /// <summary>
        /// Reads the list file and, for each row that contains the token java, loads the scenario,
        /// history and week files that row names. Paths start three directory levels above the list
        /// file and are joined with a backslash.
        /// </summary>
        public void load(string file)
        {
            {
                string dir = Path.GetDirectoryName(Path.GetDirectoryName(Path.GetDirectoryName(file)));
                using (Microsoft.VisualBasic.FileIO.TextFieldParser parser = new Microsoft.VisualBasic.FileIO.TextFieldParser( file, Encoding.GetEncoding("UTF-8")))
                {


                    parser.TextFieldType = FieldType.Delimited;
                    // Commas, spaces and tabs all split fields, and empty fields are dropped, so
                    // indexes count only non-empty tokens.
                    parser.SetDelimiters(",", " ", "\t");
                    while (parser.EndOfData == false)
                    {
                        string[] row = parser.ReadFields();
                        List<string> h = new List<string>();
                        foreach (var rr in row)
                        {
                            if (rr.Length == 0) continue;
                            h.Add(rr);
                        }
                        // After the empty fields are dropped, position 4 is the scenario file,
                        // position 6 is the history file, and positions 8 onward hold one file per
                        // week.
                        if(h.Contains("java"))
                        {
                            string hh = dir + "\\" + h[4] ;
                            scenario_reader(hh);
                            string hh2 = dir + "\\" + h[6];
                            history_reader(hh2);
                            // Needs scenario.weeks, so scenario_reader must run before this loop.
                            // A row with fewer names than weeks throws
                            // ArgumentOutOfRangeException. Each java row adds its weeks to
                            // weekdata again.
                            for(int i = 8; i < 8 + scenario.weeks;i++)
                            {
                                string hh3 = dir + "\\" + h[i];
                                weekdata_reader(hh3);
                            }

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads the nurse history file. It has a HISTORY header whose next row holds the number
        /// and identifier, then a NURSE_HISTORY section that runs to the end of the file.
        /// </summary>
        private void history_reader(string file)
        {
            {
                Microsoft.VisualBasic.FileIO.TextFieldParser parser = new Microsoft.VisualBasic.FileIO.TextFieldParser( file, Encoding.GetEncoding("UTF-8"));
                history = new HISTORY();
                using (parser)
                {
                    parser.TextFieldType = FieldType.Delimited;
                    parser.SetDelimiters(",", " ", "\t");
                    while (parser.EndOfData == false)
                    {
                        string[] row = parser.ReadFields();
                        foreach (var r in row)
                        {
                            if (r == "HISTORY")
                            {
                                // The first non-empty field becomes num; every later field
                                // overwrites identifier.
                                string[] value = parser.ReadFields();

                                int i = 0;
                                foreach (string v in value)
                                {
                                    if (v.Length == 0) continue;
                                    if (i == 0)
                                        history.num = System.Convert.ToInt32(v);
                                    else
                                        history.identifier = v;
                                    i++;
                                }
                            }
                            else if (r == "NURSE_HISTORY")
                            {
                                // Every remaining row is one nurse: name, worked assignments,
                                // worked weekends and last shift type, then the counts of
                                // consecutive last-shift-type days, working days and off days.
                                while (parser.EndOfData == false)
                                {
                                    string[] value = parser.ReadFields();

                                    int i = 0;
                                    HISTORY.History hh;
                                    hh = new HISTORY.History();
                                    foreach (var v in value)
                                    {
                                        if (v.Length == 0) continue;
                                        if (i == 0)
                                            hh.name = v;
                                        else if (i == 1)
                                            hh.worked_assignments = System.Convert.ToInt32(v);
                                        else if (i == 2)
                                            hh.worked_weekends = System.Convert.ToInt32(v);
                                        else if (i == 3)
                                            hh.last_shift_type = v;
                                        else if (i == 4)
                                            hh.nbr_of_con_last_shift_type = System.Convert.ToInt32(v);
                                        else if (i == 5)
                                            hh.nbr_of_con_work_days = System.Convert.ToInt32(v);
                                        else if (i == 6)
                                            hh.nbr_of_con_off_days = System.Convert.ToInt32(v);
                                        i++;
                                    }
                                    history.histories.Add(hh);
                                }
                                // Leaves the field loop once the section has been read; the parser
                                // is then at the end, so the outer loop ends too.
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads one week file into a new WEEKDATA. It is added to weekdata before parsing, so its
        /// position matches the file order.
        /// </summary>
        private void weekdata_reader(string file)
        {
            {
                Microsoft.VisualBasic.FileIO.TextFieldParser parser = new Microsoft.VisualBasic.FileIO.TextFieldParser( file, Encoding.GetEncoding("UTF-8"));
                WEEKDATA wd = new WEEKDATA();
                weekdata.Add(wd);
                using (parser)
                {
                    parser.TextFieldType = FieldType.Delimited;
                    // Parentheses and equals signs also split fields, so "(1,2)" becomes two
                    // fields.
                    parser.SetDelimiters(",", " ", "\t","(",")","=");
                    while (parser.EndOfData == false)
                    {
                        string[] row = parser.ReadFields();
                        List<string> h = new List<string>();
                        foreach (var rr in row)
                        {
                            if (rr.Length == 0) continue;
                            h.Add(rr);
                        }
                        int i = 0;
                        foreach (var a in h)
                        {
                            // The row after WEEK_DATA gives the week identifier in its first
                            // non-empty field.
                            if(a=="WEEK_DATA")
                            {
                                string[] value = parser.ReadFields();
                                int k = 0;
                                foreach (string v in value)
                                {
                                    if (v.Length == 0) continue;
                                    if (k == 0)
                                        wd.identifier = v;
                                    k++;
                                }
                            }
                            else if (a == "REQUIREMENTS")
                            {
                                // After REQUIREMENTS, each row is a cover requirement until a row
                                // contains SHIFT_OFF_REQUESTS.
                                while (true)
                                {
                                    string[] value = parser.ReadFields();
                                    if (parser.EndOfData == true) break;
                                    List<string> h2 = new List<string>();
                                    foreach (var rr in value)
                                    {
                                        if (rr.Length == 0) continue;
                                        h2.Add(rr);
                                    }
                                    if(h2.Contains("SHIFT_OFF_REQUESTS"))
                                    {
                                        // The count after SHIFT_OFF_REQUESTS says how many request
                                        // rows follow; each gives nurse name, shift and day.
                                        int no = System.Convert.ToInt32(h2[1]);
                                        for(int j=0;j<no;j++)
                                        {
                                            WEEKDATA.Request rq = new WEEKDATA.Request();
                                            value = parser.ReadFields();
                                            int k = 0;
                                            foreach (string v in value)
                                            {
                                                if (v.Length == 0) continue;
                                                if (k == 0)
                                                    rq.name = v;
                                                else if(k == 1)
                                                    rq.shift = v;
                                                else if (k == 2)
                                                    rq.day = v;
                                                k++;
                                            }
                                            wd.add(rq);

                                        }
                                        // Returns straight after the requests, so nothing later in
                                        // the file is read.
                                        return;
                                    }
                                    else
                                    {
                                        // A requirement row holds shift and skill, then pairs of
                                        // minimum and optimum, with one OptMin per pair. Example:
                                        // Early, S, (1,2), (0,1) give OptMin 1/2 from k = 2 and 3,
                                        // then 0/1 from k = 4 and 5. initialize_column_constraints
                                        // reads them as consecutive days.
                                        int k = 0;
                                        int minn = -1;
                                        WEEKDATA.Requirement rr = new WEEKDATA.Requirement();
                                        foreach (string v in value)
                                        {
                                            if (v.Length == 0) continue;
                                            if (k == 0)
                                                rr.shift = v;
                                            else if(k == 1)
                                                rr.skill = v;
                                            else if (k%2==0)
                                                minn = System.Convert.ToInt32(v);
                                            else if (k%2==1)
                                            {
                                                int maxx = System.Convert.ToInt32(v);
                                                WEEKDATA.Requirement.OptMin om = new WEEKDATA.Requirement.OptMin();
                                                om.minimum = minn;
                                                om.optimum = maxx;
                                                rr.add(om);
                                            }

                                            k++;
                                        }
                                        wd.add(rr);
                                    }
                                }
                            }
                            i++;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Reads the scenario file. Keyword tokens select how the following rows are read, and the
        /// counts after SKILLS and SHIFT_TYPES give how many rows belong to each section.
        /// </summary>
        private void scenario_reader(string file)
        {
            {
                Microsoft.VisualBasic.FileIO.TextFieldParser parser = new Microsoft.VisualBasic.FileIO.TextFieldParser( file, Encoding.GetEncoding("UTF-8"));
                scenario = new SCENARIO();
                using (parser)
                {
                    parser.TextFieldType = FieldType.Delimited;
                    parser.SetDelimiters(",", " ", "\t", "(", ")","=");
                    while (parser.EndOfData == false)
                    {
                        string[] row = parser.ReadFields();
                        List<string> h = new List<string>();
                        foreach (var rr in row)
                        {
                            if (rr.Length < 1) continue;
                            h.Add(rr);
                        }
                        int i = 0;
                        foreach( var a in h)
                        {
                            if(a=="SCENARIO")
                            {
                                // Values on a keyword row are found through i, the keyword's
                                // position among the non-empty fields, so h[i+1] is the token
                                // after it.
                                scenario.identifier = h[i+1];
                            }
                            else if (a == "WEEKS")
                            {
                                scenario.weeks = System.Convert.ToInt32(h[i + 1]);
                            }
                            else if (a == "SKILLS")
                            {
                                int sk_no = System.Convert.ToInt32(h[i + 1]);
                                for (int j = 0; j < sk_no; j++)
                                {
                                    string[] value = parser.ReadFields();
                                    // Only the first field of each skill row is kept.
                                    scenario.skills.Add(value[0]);
                                }
                            }
 
                            else if (a== "SHIFT_TYPES")
                            {
                                int sh_no = System.Convert.ToInt32(h[i + 1]);
                                for (int j = 0; j < sh_no; j++)
                                {
                                    string[] value = parser.ReadFields();
                                    // Shift type rows hold the name, the minimum run and the
                                    // maximum run.
                                    int k = 0;
                                    SCENARIO.ShiftType st;
                                    st = new SCENARIO.ShiftType();
                                    foreach(string v in value)
                                    {
                                        if (v.Length == 0) continue;
                                        if (k == 0)
                                            st.type = v;
                                        else if (k == 1)
                                            st.cons_min_assigns = System.Convert.ToInt32(v);
                                        else if (k == 2)
                                            st.cons_max_assigns = System.Convert.ToInt32(v);
                                        k++;
                                    }
                                    scenario.shift_types.Add(st);
                                }
                            }
                            else if (a == "FORBIDDEN_SHIFT_TYPES_SUCCESSIONS")
                            {
                                // From here to the end of the file, every row is read in this
                                // loop: succession rows first, then the CONTRACTS and NURSES
                                // sections.
                                while(true)
                                {
                                    string[] value = parser.ReadFields();
                                    if (parser.EndOfData == true) break;
                                    List<string> h2 = new List<string>();
                                    foreach (var rr in value)
                                    {
                                        if (rr.Length < 1) continue;
                                        h2.Add(rr);
                                    }
                                    // A row with three or more fields is a succession. The first
                                    // field is the earlier shift, the second is skipped, and each
                                    // later field gives one pair, so Late 2 Early Night gives
                                    // Late, Early and Late, Night. Section headers such as
                                    // CONTRACTS = 3 split into two fields, so they reach the
                                    // checks below.
                                    if (h2.Count >=3 )
                                    {
                                        for(int j=2;j<h2.Count;j++)
                                        {
                                            List<string> hh = new List<string>();
                                            hh.Add(h2[0]);
                                            hh.Add(h2[j]);
                                            scenario.add_forbidden_shifts(hh);
                                        }
                                    }
                                    else if (h2.Contains("CONTRACTS"))
                                    {
                                        // Contract fields in order: name, minimum and maximum
                                        // working days, minimum and maximum consecutive working
                                        // days, minimum and maximum consecutive off days, total
                                        // working weekends, and the complete-weekend flag.
                                        int no = System.Convert.ToInt32(h2[1]);
                                        for(int j = 0; j < no; j++)
                                        {
                                            value = parser.ReadFields();
                                            int k = 0;
                                            SCENARIO.Contract cc;
                                            cc = new SCENARIO.Contract();
                                            foreach (var v in value)
                                            {
                                                if (v.Length == 0) continue;
                                                if (k == 0)
                                                {
                                                    // Person contract names get the same "A" prefix, so
                                                    // the two stay equal when staff properties and row
                                                    // constraints match on them.
                                                    if (v[0] >= '0' && v[0] <= '9') cc.contract = "A" + v;
                                                    else cc.contract = v;
                                                }
                                                else if (k == 1)
                                                    cc.min_working_days = System.Convert.ToInt32(v);
                                                else if (k == 2)
                                                    cc.max_working_days = System.Convert.ToInt32(v);
                                                else if (k == 3)
                                                    cc.min_cons_working_days = System.Convert.ToInt32(v);
                                                else if (k == 4)
                                                    cc.max_cons_working_days = System.Convert.ToInt32(v);
                                                else if (k == 5)
                                                    cc.min_cons_off_days = System.Convert.ToInt32(v);
                                                else if (k == 6)
                                                    cc.max_cons_off_days = System.Convert.ToInt32(v);
                                                else if (k == 7)
                                                    cc.total_working_week_ends = System.Convert.ToInt32(v);
                                                else if (k == 8)
                                                    cc.complete_week_end = System.Convert.ToInt32(v);
                                                k++;
                                            }
                                            scenario.contracts.Add(cc);
                                        }
                                    }
                                    else if (h2.Contains("NURSES"))
                                    {
                                        // Nurse rows hold the name, the contract, a third field
                                        // that is skipped, then any number of skills.
                                        int no = System.Convert.ToInt32(h2[1]);
                                        for (int j = 0; j < no; j++)
                                        {
                                            value = parser.ReadFields();
                                            SCENARIO.Person p = new SCENARIO.Person();
                                            int k = 0;
                                            foreach (var v in value)
                                            {
                                                if (v.Length == 0) continue;
                                                if(k==0)
                                                    p.name = v;
                                                else if (k == 1)
                                                {
                                                    if (v[0] >= '0' && v[0] <= '9') p.contract = "A" + v;

                                                    else p.contract = v;
                                                }
                                                else if (k == 2)
                                                { }
                                                else if (k >=3)
                                                    p.skills.Add(v);
                                                k++;

                                            }
                                            scenario.persons.Add(p);
                                        }
                                    }

                                }
                            }
                            else if (a == "CONTRACTS")
                            {
                                int co_no = System.Convert.ToInt32(h[i + 1]);
                            }

                            i++;
                        }
                    }
                }
            }

        }
    }

}
