/*
 * Holds one scheduling period parsed from XML by make_class and turns it into a singleA model
 * through make_singleA, which runs the initialize_* steps in a fixed order. Cover requirements
 * become column constraints, day and shift requests plus fixed assignments become schedule
 * history, and contract rules become row constraints or generated Python lines. Request, cover and
 * contract weights are each mapped onto soft-constraint levels by a separate pass.
 * date_aggregate_dic is the state shared between steps: initialize_date_objects fills it and
 * initialize_row_constraints reads it. The remaining members answer grid and lookup queries about
 * days, persons, shifts and skills, write the period back as XML, emit declaration text for a
 * generated constraint program, and read the solution files that program writes.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Drawing;
using Microsoft.VisualBasic.FileIO;
using System.Text;
using System.Windows.Forms;
using WindowsFormsApplication1;

namespace schedule_nurse
{
    public class SchedulingPeriod
    {
        /// <summary>
        /// Passed to the ShiftTypes constructor when make_class reads the ShiftTypes element, so it
        /// must be set before make_class runs. get_nof_states also reads it to add one extra state
        /// when there are no static contracts.
        /// </summary>
        public bool rooot_schedulingperiod = false;
        /// <summary>
        /// Day count read by draw_days and days_selection. It is not assigned in this class, while
        /// get_days derives its own count from startdate and enddate.
        /// </summary>
        public int days;
        /// <summary>
        /// State count handed to the ShiftTypes drawing helpers in draw_shift_types, draw_write_sol
        /// and draw_to_string. It is not assigned in this class; get_nof_states computes a value
        /// separately from the shift types.
        /// </summary>
        int nof_states;
        /// <summary>
        /// target_year and target_month are written only by get_days, as a side effect, so
        /// draw_target_month prints 0 for both until get_days has run at least once.
        /// </summary>
        int target_year;
        int target_month;
        /// <summary>
        /// Not created in this class. Read_Solution adds to it and the solution queries read from
        /// it, so it must be set before any of them is used.
        /// </summary>
        public Solutions solutions = null;
        /// <summary>
        /// Both dates come from the StartDate and EndDate elements in make_class. Many methods here
        /// dereference them without a null check, so make_class must have read both elements before
        /// those methods run.
        /// </summary>
        Date startdate;
        Date enddate;
        public Skills skills = null;
        public Skill_groups skill_groups = null;
        public ShiftTypes shift_types = null;
        public Shiftgroups shift_groups = null;
        public Contracts contracts = null;
        public Employees employees = null;
        public CoverRequirements coverrequirements = null;
        /// <summary>
        /// The four request collections stay null when the XML has no matching element. Only
        /// initialize_schedule reads them and only make_xml_string writes them back; nothing else
        /// in this class touches them.
        /// </summary>
        DayoffRequests dayoffrequests = null;
        DayonRequests dayonrequests = null;
        ShiftoffRequests shiftoffrequests = null;
        ShiftonRequests shiftonrequests = null;
        public FixedAssignments fixedassignments = null;
        public DateTypes datetypes = null;
        public DateTypesGroups datetypesgroups = null;
        public StaticContracts staticcontracts = null;
        Column_Constraints columnconstraints = null;
        public EmployeePairings employeepairings = null;
        /// <summary>
        /// Maps a (region_start, region_end) pair from contract patterns to the name of a date
        /// object or to the localized all-days label. initialize_date_objects adds entries and
        /// never clears it, so entries from an earlier call remain.
        /// </summary>
        public Dictionary<int2, string> date_aggregate_dic = new Dictionary<int2, string>();

        /// <summary>
        /// All state is filled later by make_class; the constructor sets nothing.
        /// </summary>
        public SchedulingPeriod()
        {
       
        }
        /// <summary>
        /// Matches an employee by name first and then by id. Returns the name when there is one,
        /// the id otherwise, and "" when nobody matches.
        /// </summary>
        public string get_employee(string id)
        {
            // employees must be non-null. The loop stops at the first employee matching either
            // way, so when one employee's name equals another employee's id, whichever comes first
            // in the array decides the result.
            foreach(Employee e in employees.array)
            {
                if (e.name == id) {  return e.name; }
                if (e.id == id) { if (e.name == null) return e.id; return e.name; }
            }
            return "";
        }
        /// <summary>
        /// Maps a shift id to its label. An id that is already a label, or is unknown, is returned
        /// unchanged.
        /// </summary>
        public string get_shift(string id)
        {
            // The first shift whose id or label equals the argument decides, and the scan stops
            // there.
            foreach(Shift s in shift_types.array)
            {
                if (id == s.id) {return s.get_label(); }
                if (id == s.get_label()) { return id; }
            }
            return id;
        }
        /// <summary>
        /// Registers request weights as soft-constraint parameters and fills a History with entries
        /// for requests and fixed assignments before handing it to the schedules. The schedules are
        /// initialized first and update runs last, after set_history. Entries are written in the
        /// order day-off, day-on, shift-off, shift-on, then fixed assignments, so fixed assignments
        /// are the last set_history calls for any employee and date.
        /// </summary>
        public void initialize_schedule(singleA SingleA,System.Resources.ResourceManager rm)
        {
            SingleA.get_schedules().initialize(SingleA, rm);
            History h = new History();
            // A SortedSet drops duplicate weights and yields them in ascending order, which the
            // level mapping relies on: the smallest weight of 7 or more is the one that receives
            // level 7.
            SortedSet<double> weights = new SortedSet<double>();
            if (dayonrequests != null)
            {
                foreach (Dayon d in dayonrequests.array)
                {
                    // Only positive weights get a level. A request with weight 0 or below is still
                    // written to the history later, but its ShiftLevel keeps the level it was
                    // created with.
                    if (d.weight > 0)
                    {
                        weights.Add(d.weight);
                    }
                }
            }
            if (dayoffrequests != null)
            {
                foreach (Dayoff d in dayoffrequests.array)
                {
                    if (d.weight > 0)
                    {
                        weights.Add(d.weight);
                    }
                }
            }
            if (shiftoffrequests != null)
            {
                foreach (Shiftoff d in shiftoffrequests.array)
                {
                    if (d.weight > 0)
                    {
                        weights.Add(d.weight);
                    }
                }
            }
            if (shiftonrequests != null)
            {
                foreach (Shifton d in shiftonrequests.array)
                {
                    if (d.weight > 0)
                    {
                        weights.Add(d.weight);
                    }
                }
            }
            Dictionary<double, int> weight_dic = new Dictionary<double, int>();
            // Turns request weights into soft-constraint levels 1 to 7. A weight of 6 or less
            // keeps its own integer level, truncated, so 2.5 becomes 2. The first weight of 7 or
            // more takes level 7. Each later one takes the lowest level from 1 to 7 that is still
            // unused. Example: weights {3, 10, 20} give 3→3, 10→7, 20→1. A weight strictly between
            // 6 and 7 gets no entry.
            foreach (double weight in weights)
            {
                if (weight <= 6)
                {
                    weight_dic[weight] = (int)weight;
                }
                else if (weight >= 7)
                {
                    if (weight_dic.ContainsValue(7))
                    {
                        for (int i = 1; i <= 7; i++)
                        {
                            if (!weight_dic.ContainsValue(i))
                            {
                                weight_dic[weight] = i;
                                break;
                            }
                        }
                    }
                    else
                    {
                        weight_dic[weight] = 7;
                    }
                }
            }
            // Each mapped weight registers one "planned" soft parameter at its level, passing the
            // weight truncated to int. Example: weights {2, 2.5} both map to level 2, so level 2
            // is registered twice, each time with the value 2.
            foreach (double weight in weight_dic.Keys)
            {
                int w = (int)weight;
                int level = weight_dic[weight];
                SingleA.get_solving_parameters().set_softconstraint_new_parameter(level, "planned", true, w, 3);
            }
            if (dayoffrequests != null)
            {
                foreach (Dayoff d in dayoffrequests.array)
                {
                    DateTime date = d.get_datetime(SingleA);
                    ShiftLevel sl = new ShiftLevel();
                    // A day-off request is stored as the day-off shift "Y" itself, whereas a
                    // day-on request below goes through an aggregate.
                    sl.shift = "Y";
                    if (d.weight > 0)
                    {
                        sl.level = weight_dic[d.weight];
                    }
                    h.set_history(d.employee, date, sl);
                }
            }
            if (dayonrequests != null)
            {
                foreach (Dayon d in dayonrequests.array)
                {
                    DateTime date = d.get_datetime(SingleA);
                    ShiftLevel sl = new ShiftLevel();
                    SortedSet<string> tmp_shifts = new SortedSet<string>();
                    tmp_shifts.Add("Y");
                    // A day-on request is stored as an aggregate built from {"Y"} by
                    // add_if_not_exist_nand, not as "Y" itself.
                    sl.shift = SingleA.get_shift_aggregates().add_if_not_exist_nand(tmp_shifts);
                    if (d.weight > 0)
                    {
                        sl.level = weight_dic[d.weight];
                    }
                    h.set_history(d.employee, date, sl);
                }
            }
            if (shiftoffrequests != null)
            {
                Dictionary<date_string, SortedSet<string>> tmp_shiftsA = new Dictionary<date_string, SortedSet<string>>();
                foreach (Shiftoff d in shiftoffrequests.array)
                {
                    DateTime date = d.get_datetime(SingleA);
                    // Shift-off requests are grouped by date, employee and integer weight. All
                    // shifts one employee wants off on one day at one weight become a single
                    // aggregate entry.
                    date_string ds = new date_string(date, d.employee, (int)d.weight);
                    if (!tmp_shiftsA.ContainsKey(ds))
                    {
                        tmp_shiftsA[ds] = new SortedSet<string>();
                    }
                    // shift_type wins over shift_group_id. A request with neither still creates
                    // its key, so that employee and date get an entry built from an empty set.
                    if (d.shift_type != null)
                    {
                        tmp_shiftsA[ds].Add(d.shift_type);
                    }
                    else if (d.shift_group_id != null)
                    {
                        tmp_shiftsA[ds].Add(d.shift_group_id);
                    }
                }
                foreach (date_string ds in tmp_shiftsA.Keys)
                {
                    SortedSet<string> shifts = tmp_shiftsA[ds];
                    ShiftLevel sl = new ShiftLevel();
                    // Each grouped set becomes one aggregate through add_if_not_exist_nand, and
                    // the returned name is what the history stores as the shift for that employee
                    // and date.
                    sl.shift = SingleA.get_shift_aggregates().add_if_not_exist_nand(shifts);
                    if (ds.weight > 0)
                    {
                        sl.level = weight_dic[ds.weight];
                    }
                    h.set_history(ds.name, ds.DT, sl);
                    h.has_entry(ds.name, ds.DT);
                }
            }
            if (shiftonrequests != null)
            {
                foreach (Shifton d in shiftonrequests.array)
                {
                    DateTime date = d.get_datetime(SingleA);
                    ShiftLevel sl = new ShiftLevel();
                    // Only one target is used per request, in the order shift_type,
                    // shift_group_id, then the shiftgroup object. A group id is stored as the
                    // shift name unchanged, while a shiftgroup object is turned into an aggregate
                    // with add_if_not_exist. A request with none of the three adds no history
                    // entry.
                    if (d.shift_type != null && d.shift_type.Length >= 1)
                    {
                        sl.shift = d.shift_type;
                        // "-" in a request means the day-off shift "Y".
                        if (d.shift_type == "-") { sl.shift = "Y"; }
                        if (d.weight > 0)
                        {
                            sl.level = weight_dic[d.weight];
                        }
                        h.set_history(d.employee, date, sl);
                    }
                    else if (d.shift_group_id != null && d.shift_group_id.Length >= 1)
                    {
                        sl.shift = d.shift_group_id;
                        if (d.weight > 0)
                        {
                            sl.level = weight_dic[d.weight];
                        }
                        h.set_history(d.employee, date, sl);
                    }
                    else if (d.shiftgroup != null)
                    {
                        SortedSet<string> ss = d.shiftgroup.get_sorted_set();
                        string key = SingleA.get_shift_aggregates().add_if_not_exist(ss);
                        sl.shift = key;
                        if (d.weight > 0)
                        {
                            sl.level = weight_dic[d.weight];
                        }
                        h.set_history(d.employee, date, sl);
                    }

                }
            }
            // Fixed assignments carry no level, so their ShiftLevel keeps its initial level; "-"
            // is mapped to "Y" exactly as for shift-on requests.
            if (fixedassignments != null)
            {
                foreach (AssignEmployee ae in fixedassignments.array)
                {
                    foreach (Assign a in ae.assign_list)
                    {
                        ShiftLevel sl = new ShiftLevel();
                        DateTime date = a.get_datetime(SingleA);
                        sl.shift = a.shift;
                        if (a.shift == "-") { sl.shift = "Y"; }
                        h.set_history(ae.employee, date, sl);
                    }
                }
            }
            // The finished history is attached before update runs, so update sees each entry added
            // above.
            SingleA.get_schedules().set_history(h);
            SingleA.get_schedules().update(SingleA);
        }
        /// <summary>
        /// Appends one Python block for a match through SingleA.add_python. The block loops over
        /// staff with this contract and over each day of the region, gathers the OR of the pattern
        /// matches starting on that day, and bounds how many such days there are with one sequence
        /// constraint. Each call uses one counter value for its name, so contract "2" with counter
        /// 5 gives "2_5" and leaves counter at 6.
        /// </summary>
        public void draw_row_constraint_python(singleA SingleA, System.Resources.ResourceManager rm, Contract contract, ref int counter, Match_ member, string region, int min, int max, int soft_level)
        {
            string defname = contract.id + "_" + counter.ToString();
            counter++;
            // Negative minimums are clamped to 0, so the generated SeqLE/SeqError never receives a
            // negative lower bound.
            if (min < 0) { min = 0; }
            string s1 = "for person in All_Staff:\n";
            int test;
            // A numeric contract id is compared with Contracts[person]. Any other id is used as
            // the name of a staff collection in the script.
            if (int.TryParse(contract.id, out test))
            {
                s1 += "\tif Contracts[person] !=" + contract.id + ":\n";
            }
            else
            {
                s1 += "\tif person not in " + contract.id + ":\n";
            }
            s1 += "\t\tcontinue\n";
            s1 += "\tclist=[]\n";
            s1 += "\tfor day in " + region + ":\n";
            s1 += "\t\tvlist=[]\n";
            // Every pattern of the match appends to the same vlist, so a day counts as soon as any
            // one of the patterns matches there.
            foreach (Pattern p in member.patterns)
            {
                string range = "";
                // range names the day type on which a pattern may start; when none of the three
                // sources gives one, the pattern is tested on each day of the region. Dates come
                // from ToLongDateString with spaces removed, so the label follows the current
                // culture's long date format.
                if (p.start != -1)
                {
                    DateTime st = new DateTime(startdate.year, startdate.month, startdate.day);
                    DateTime target_date = st.AddDays(p.start);
                    range = ("D" + target_date.ToLongDateString()).Replace(" ", "");
                }
                else if (p.startdate.has_date_indication())
                {
                    DateTime tmp_date = p.startdate.get_datetime();
                    range = ("D" + tmp_date.ToLongDateString()).Replace(" ", "");
                }
                else if (p.startday != null && p.startday.Length >= 1)
                {
                    if (p.startday == "Friday") { range = "金"; }
                    else if (p.startday == "Saturday") { range = "土"; }
                    else if (p.startday == "Sunday") { range = "日"; }
                    else if (p.startday == "Monday") { range = "月"; }
                    else if (p.startday == "Tuesday") { range = "火"; }
                    else if (p.startday == "Wednesday") { range = "水"; }
                    else if (p.startday == "Thursday") { range = "木"; }
                }
                // With a range, the extra "if day in" line pushes the following lines one tab
                // deeper, which is why each emitted string below has two indentation variants.
                if (range != "")
                {
                    s1 += "\t\tif day in " + range + " :\n";
                    // A single-shift pattern is assigned to v directly; longer ones wrap their
                    // terms in sc3.And and are guarded so the last day stays in the region.
                    if (p.shifts.Count > 1)
                    {
                        // A pattern of n shifts reads day+0 to day+n-1. The guard keeps the last
                        // of those days inside the region.
                        s1 += "\t\t\tif day +" + (p.shifts.Count - 1).ToString() + " in " + region + " :\n";
                        s1 += "\t\t\t\tv=sc3.And(";
                    }
                    else
                    {
                        s1 += "\t\t\tv=";
                    }
                }
                else
                {
                    if (p.shifts.Count > 1)
                    {
                        s1 += "\t\tif day +" + (p.shifts.Count - 1).ToString() + " in " + region + " :\n";
                        s1 += "\t\t\tv=sc3.And(";
                    }
                    else
                    {
                        s1 += "\t\tv=";
                    }
                }
                // count is the day offset inside the pattern: element k reads day+k, and the comma
                // separator is written before each element except the first.
                int count = 0;
                foreach (Pattern.Shift_Property shift in p.shifts)
                {
                    if (count != 0)
                    {
                        s1 += ",";
                    }
                    string use_shift = "";
                    bool isinv = false;
                    switch (shift.type)
                    {
                        case Pattern.Type.SHIFT:
                            isinv = false;
                            break;
                        case Pattern.Type.NOT_SHIFT:
                            isinv = true;
                            break;
                        case Pattern.Type.SHIFT_GROUP:
                            isinv = false;
                            break;
                        case Pattern.Type.NOT_GROUP:
                            isinv = true;
                            break;
                    }
                    // Same special tokens as in draw_row_constraint: "-" is "Y", "$" is "not Y",
                    // and "*" produces an empty shift name.
                    if (shift.shift == "-")
                    {
                        use_shift = "Y";
                    }
                    else if (shift.shift == "*")
                    {

                    }
                    else if (shift.shift == "$")
                    {
                        use_shift = "Y";
                        isinv = true;
                    }
                    else
                    {
                        use_shift = shift.shift;
                    }
                    // Example with two SHIFT-type elements "-" then "$": the emitted line is
                    // v=sc3.And(sc3.GetShiftVar(person ,day+0,'Y'),~sc3.GetShiftVar(person
                    // ,day+1,'Y')).
                    if (isinv)
                    {
                        s1 += "~";
                    }
                    s1 += "sc3.GetShiftVar(person ,day+" + count.ToString() + ",'" + use_shift + "')";
                    // count advances for "*" too, so elements after it keep their own day offsets.
                    count++;
                }
                // Only the And form needs a closing parenthesis; the append line is written at the
                // depth matching the branch that opened it.
                if (p.shifts.Count > 1)
                {
                    s1 += ")\n";
                    if (range != "")
                    {
                        s1 += "\t\t\t\tvlist.append(v)\n";
                    }
                    else
                    {
                        s1 += "\t\t\tvlist.append(v)\n";
                    }
                }
                else
                {
                    s1 += "\n";
                    if (range != "")
                    {
                        s1 += "\t\t\tvlist.append(v)\n";
                    }
                    else
                    {
                        s1 += "\t\tvlist.append(v)\n";
                    }
                }
            }
            // Each day contributes the OR of its pattern matches. The sequence constraint then
            // bounds how many days matched.
            s1 += "\t\tif len(vlist) >= 1:\n";
            s1 += "\t\t\tclist.append(sc3.Or(vlist))\n";
            // Level 0 is emitted as a hard constraint. Any other level becomes a soft SeqError at
            // that level.
            if (soft_level == 0)
            {
                s1 += "\tsc3.AddHard(sc3.SeqLE(" + min.ToString() + "," + max.ToString() + ", clist),'" + defname + "')\n";
            }
            else
            {
                s1 += "\tsc3.AddSoft(sc3.SeqError(" + min.ToString() + "," + max.ToString() + ",3, clist),'" + defname + "'," + soft_level.ToString() + ")\n";                
            }
            SingleA.add_python(s1);
        }
        /// <summary>
        /// Adds one row_constraint per pattern of the match to members, each using the next counter
        /// value as its name. All of them share the contract id, the region and the soft level;
        /// their pattern and inversion lists are built element by element below.
        /// </summary>
        public void draw_row_constraint(singleA SingleA,System.Resources.ResourceManager rm,Contract contract,ref int counter,Match_ member,List<row_constraint> members,string region,int min,int max,int soft_level)
        {
            foreach (Pattern p in member.patterns)
            {
                string defname = contract.id + "_" + counter.ToString();
                counter++;
                row_constraint tmp = new row_constraint(defname, false);
                tmp.use = true;
                tmp.def_name = defname;
                tmp.staff_property_type = contract.id;
                tmp.soft_constraint_level = soft_level;
                tmp.primary_day_type = region;
                // A numeric range is attached only when the match has exactly one pattern.
                // Otherwise each pattern is added without a bound.
                if (max > 0 || min > 0)
                {
                    if (member.patterns.Count == 1)
                    {
                        tmp.constraint_type = (int)row_constraint.TYPES.RANGE;
                        tmp.max_value = max;
                        tmp.min_value = min;
                    }
                }
                // The anchor comes from one of three places, in order: a day offset from the
                // period start, then an explicit date, then a weekday name.
                if (p.start != -1)
                {
                    DateTime st = new DateTime(startdate.year, startdate.month, startdate.day);
                    DateTime target_date = st.AddDays(p.start);
                    tmp.first_day_type = ("D" + target_date.ToLongDateString()).Replace(" ", "");
                }
                else if(p.startdate.has_date_indication())
                {
                    DateTime tmp_date=p.startdate.get_datetime();
                    tmp.first_day_type = ("D" + tmp_date.ToLongDateString()).Replace(" ", "");
                }
                else if (p.startday != null && p.startday.Length >= 1)
                {
                    if (p.startday == "Friday") { tmp.first_day_type = "金"; }
                    else if (p.startday == "Saturday") { tmp.first_day_type = "土"; }
                    else if (p.startday == "Sunday") { tmp.first_day_type = "日"; }
                    else if (p.startday == "Monday") { tmp.first_day_type = "月"; }
                    else if (p.startday == "Tuesday") { tmp.first_day_type = "火"; }
                    else if (p.startday == "Wednesday") { tmp.first_day_type = "水"; }
                    else if (p.startday == "Thursday") { tmp.first_day_type = "木"; }
                }
                // pattern and inv_pattern are meant to stay aligned, entry k of one describing
                // entry k of the other. "-" and "$" add to both lists and then continue; "*" adds
                // an empty ShiftLevel and takes its inversion from the type switch like an
                // ordinary shift.
                List<ShiftLevel> pattern = new List<ShiftLevel>();
                List<bool> inv_pattern = new List<bool>();
                foreach (Pattern.Shift_Property shift in p.shifts)
                {
                    ShiftLevel sl = new ShiftLevel();
                    // "-" stands for the day-off shift "Y". "$" stands for "not day off", meaning
                    // any working shift. "*" leaves the shift name empty. Both "-" and "$" set
                    // their own inversion and skip the type switch.
                    if (shift.shift == "-")
                    {
                        sl.shift = "Y";
                        pattern.Add(sl);
                        inv_pattern.Add(false);
                        continue;
                    }
                    if (shift.shift == "*")
                    {
                        pattern.Add(sl);
                    }
                    else if (shift.shift == "$")
                    {
                        sl.shift = "Y";
                        inv_pattern.Add(true);
                        pattern.Add(sl);
                        continue;
                    }
                    else
                    {
                        sl.shift = shift.shift;
                        pattern.Add(sl);
                    }
                    switch (shift.type)
                    {
                        case Pattern.Type.SHIFT:
                            inv_pattern.Add(false);
                            break;
                        case Pattern.Type.NOT_SHIFT:
                            inv_pattern.Add(true);
                            break;
                        case Pattern.Type.SHIFT_GROUP:
                            inv_pattern.Add(false);
                            break;
                        case Pattern.Type.NOT_GROUP:
                            inv_pattern.Add(true);
                            break;
                    }
                }
                tmp.pattern=pattern;
                tmp.inv_pattern = inv_pattern;
                members.Add(tmp);
            }
        }
        /// <summary>
        /// Builds one row_constraints_group per contract, named by the contract id. Members are
        /// added in the order workload, minimum-rest pairs, pattern matches, maxtot, maxseq, then
        /// minseq, and are named c.id_1, c.id_2 and so on, with counter restarting at 1 for each
        /// contract. Multi-pattern matches go to the Python text instead but still consume counter
        /// values. Reads date_aggregate_dic, so initialize_date_objects must run first.
        /// </summary>
        public void initialize_row_constraints(singleA SingleA,System.Resources.ResourceManager rm)
        {
            List<row_constraints_group> members = new List<row_constraints_group>();
            // The empty list is attached first; groups added below reach SingleA because it holds
            // this same list object.
            SingleA.get_row_constraints().members = members;
            //まず重要度を整理する
            SortedSet<double> weights = new SortedSet<double>();
            foreach (Contract c in contracts.array)
            {
                c.scan_weights(weights);
            }
            Dictionary<double, int> weight_dic = new Dictionary<double, int>();
            // Same mapping as for requests, but overflow weights may use levels up to 11, with 7
            // skipped in the search. Example: weights {1..6, 8, 9} give 8→7 and 9→8.
            foreach (double weight in weights)
            {
                if (weight <= 6)
                {
                    weight_dic[weight] = (int)weight;
                }
                else if (weight >= 7)
                {
                    if (weight_dic.ContainsValue(7))
                    {
                        for (int i = 1; i <= 11; i++)
                        {
                            if (i == 7) { continue; }
                            if (!weight_dic.ContainsValue(i))
                            {
                                weight_dic[weight] = i;
                                break;
                            }
                        }
                    }
                    else
                    {
                        weight_dic[weight] = 7;
                    }
                }
            }

            foreach (Contract c in contracts.array)
            {
                List<row_constraint> tmp_list = new List<row_constraint>();
                row_constraints_group tmp_group = new row_constraints_group("row_constraint_group", false);
                tmp_group.def_name = c.id;
                tmp_group.use = true;
                tmp_group.members=tmp_list;
                members.Add(tmp_group);
                int counter = 1;
                // A workload constraint is made only when the contract has a nonzero workload
                // bound. Each branch builds a hard constraint whose single-element pattern is "not
                // Y", so each day with any other shift is counted; the branches differ in how the
                // bounds are scaled and in the constraint type.
                if (c.workload != null)
                {
                    if (c.workload.get_max() != 0 || c.workload.get_min() != 0)
                    {
                        // With time units the workload bounds are used as given, as a time range
                        // that also carries double copies of both values.
                        if (shift_types.has_time_units())
                        {
                            string defname = c.id + "_" + counter.ToString();
                            counter++;
                            row_constraint tmp = new row_constraint(defname, false);
                            tmp.use = true;
                            tmp.def_name = defname;
                            tmp.staff_property_type = c.id;
                            tmp.soft_constraint_level = 0;
                            int target_max = c.workload.get_max();
                            int target_min = c.workload.get_min();
                            // A maximum of 0 is stored as -1, the value this file also uses for an
                            // absent bound.
                            if (target_max == 0) { target_max = -1; }
                            tmp.constraint_type = (int)row_constraint.TYPES.TIMERANGE;
                            tmp.max_value = target_max;
                            tmp.max_double = (double)target_max;
                            tmp.min_value = target_min;
                            tmp.min_double = (double)target_min;
                            tmp.primary_day_type = "今月";
                            List<ShiftLevel> pattern = new List<ShiftLevel>();
                            List<bool> inv_pattern = new List<bool>();
                            ShiftLevel sl = new ShiftLevel();
                            sl.shift = "Y";
                            pattern.Add(sl);
                            inv_pattern.Add(true);
                            tmp.pattern = pattern;
                            tmp.inv_pattern = inv_pattern;
                            tmp_list.Add(tmp);
                        }
                        else if (shift_types.is_all_shift_duration_same())
                        {
                            string defname = c.id + "_" + counter.ToString();
                            counter++;
                            row_constraint tmp = new row_constraint(defname, false);
                            tmp.use = true;
                            tmp.def_name = defname;
                            tmp.staff_property_type = c.id;
                            tmp.soft_constraint_level = 0;
                            // All durations are equal here, so the Max of the set is that one
                            // duration.
                            int target_timeunit = shift_types.get_duration_set().Max;
                            int target_max = 0;
                            int target_min = 0;
                            if (target_timeunit > 0)
                            {
                                // The workload is converted into a count of shifts when every
                                // shift lasts the same time. Example: max 2400 and min 2000 with a
                                // duration of 480 give max 5 and min 4. The remainder of 80 then
                                // raises min to 5.
                                target_max = c.workload.get_max() / target_timeunit;
                                target_min = c.workload.get_min() / target_timeunit;
                            }
                            // A maximum that divides down to 0 becomes -1. Example: max 300 with a
                            // duration of 480 gives 300/480 = 0, so the upper bound becomes -1.
                            if (target_max == 0) { target_max = -1; }
                            // The minimum is rounded up, so a partial shift still counts as one
                            // whole shift.
                            if (target_timeunit > 0 && (c.workload.get_min() % target_timeunit) >= 1) { target_min++; }
                            tmp.constraint_type = (int)row_constraint.TYPES.RANGE;
                            tmp.max_value = target_max;
                            tmp.min_value = target_min;
                            tmp.primary_day_type = "今月";
                            List<ShiftLevel> pattern = new List<ShiftLevel>();
                            List<bool> inv_pattern = new List<bool>();
                            ShiftLevel sl = new ShiftLevel();
                            sl.shift = "Y";
                            pattern.Add(sl);
                            inv_pattern.Add(true);
                            tmp.pattern = pattern;
                            tmp.inv_pattern = inv_pattern;
                            tmp_list.Add(tmp);
                        }
                        else
                        {
                            string defname = c.id + "_" + counter.ToString();
                            counter++;
                            row_constraint tmp = new row_constraint(defname, false);
                            tmp.use = true;
                            tmp.def_name = defname;
                            tmp.staff_property_type = c.id;
                            tmp.soft_constraint_level = 0;
                            // When durations differ and no time units are set, both bounds are
                            // divided by 60 and kept as a time range. Example: 9600 becomes 160.
                            int target_max = c.workload.get_max() / 60;
                            int target_min = c.workload.get_min() / 60;
                            tmp.constraint_type = (int)row_constraint.TYPES.TIMERANGE;
                            tmp.max_value = target_max;
                            tmp.max_double = (double)target_max;
                            tmp.min_value = target_min;
                            tmp.min_double = (double)target_min;
                            tmp.primary_day_type = "今月";
                            List<ShiftLevel> pattern = new List<ShiftLevel>();
                            List<bool> inv_pattern = new List<bool>();
                            ShiftLevel sl = new ShiftLevel();
                            sl.shift = "Y";
                            pattern.Add(sl);
                            inv_pattern.Add(true);
                            tmp.pattern = pattern;
                            tmp.inv_pattern = inv_pattern;
                            tmp_list.Add(tmp);
                        }
                    }
                }
                // A contract with a minimum rest time gets one two-day forbidden sequence per
                // shift pair (src then dest) that violates it.
                if (c.min_rest_time != -1)
                {
                    // Each string2 holds a src and a dest shift; the two-day pattern is src on one
                    // day followed by dest on the next, with both inversion flags false.
                    foreach (string2 s2 in shift_types.get_inhibit_shift(c.min_rest_time))
                    {
                        string defname = c.id + "_" + counter.ToString();
                        counter++;
                        row_constraint tmp = new row_constraint(defname, false);
                        tmp.use = true;
                        tmp.def_name = defname;
                        tmp.staff_property_type = c.id;
                        tmp.soft_constraint_level = 0;
                        tmp.constraint_type = 0;
                        tmp.primary_day_type = "今月";
                        List<ShiftLevel> pattern = new List<ShiftLevel>();
                        List<bool> inv_pattern = new List<bool>();
                        ShiftLevel sl = new ShiftLevel();
                        sl.shift = s2.src;
                        pattern.Add(sl);
                        inv_pattern.Add(false);
                        sl = new ShiftLevel();
                        sl.shift = s2.dest;
                        pattern.Add(sl);
                        inv_pattern.Add(false);
                        tmp.pattern = pattern;
                        tmp.inv_pattern = inv_pattern;
                        tmp_list.Add(tmp);
                    }
                }
                if (c.patterns != null)
                {
                    foreach(Match_ m in c.patterns.array)
                    {
                        // -1 stands for a missing bound in both target_max and target_min.
                        int target_max = -1;
                        if (m.max != null)
                        {
                            target_max = m.max.count;
                        }
                        int target_min = -1;
                        if (m.min != null)
                        {
                            target_min = m.min.count;
                        }
                        int region_start = m.region_start;
                        int region_end = m.region_end;
                        int soft_level = 0;
                        // Requires initialize_date_objects to have already run. It registers every
                        // (region_start, region_end) pair of every contract pattern, so this
                        // lookup finds its key.
                        string tmp = date_aggregate_dic[new int2(region_start, region_end)];
                        if (m.min != null && m.max != null)
                        {
                            // When the min and max weights differ, two constraints are emitted.
                            // One holds only the minimum and one holds only the maximum, each at
                            // its own level. Passing -1 or 0 leaves the other side open.
                            if (m.min.weight != m.max.weight)
                            {
                                soft_level = get_level(m.min.weight,weight_dic);
                                // A match with more than one pattern goes to the Python script as
                                // an "ext" constraint. A single pattern becomes a row_constraint.
                                if (m.patterns.Count > 1)
                                {
                                    SingleA.get_solving_parameters().set_softconstraint_new_parameter(soft_level, "ext", true, (int)m.min.weight, 3);
                                    draw_row_constraint_python(SingleA, rm, c, ref counter, m, tmp, target_min, -1, soft_level);
                                }
                                else
                                {
                                    SingleA.get_solving_parameters().set_softconstraint_new_parameter(soft_level, "row", true, (int)m.min.weight, 3);
                                    draw_row_constraint(SingleA, rm, c, ref counter, m, tmp_list, tmp, target_min, -1, soft_level);
                                }

                                // The second constraint reuses the same match and takes the next
                                // counter value, so one match with differing min and max weights
                                // yields two names.
                                soft_level = get_level(m.max.weight, weight_dic);
                                if (m.patterns.Count > 1)
                                {
                                    SingleA.get_solving_parameters().set_softconstraint_new_parameter(soft_level, "ext", true, (int)m.max.weight, 3);
                                    draw_row_constraint_python(SingleA, rm, c, ref counter, m, tmp, 0, target_max, soft_level);
                                }
                                else
                                {
                                    SingleA.get_solving_parameters().set_softconstraint_new_parameter(soft_level, "row", true, (int)m.max.weight, 3);
                                    draw_row_constraint(SingleA, rm, c, ref counter, m, tmp_list, tmp, 0, target_max, soft_level);
                                }
                            }
                            else
                            {
                                soft_level = get_level(m.min.weight, weight_dic);
                                if (m.patterns.Count > 1)
                                {
                                    SingleA.get_solving_parameters().set_softconstraint_new_parameter(soft_level, "ext", true, (int)m.min.weight, 3);
                                    draw_row_constraint_python(SingleA, rm, c, ref counter, m, tmp, target_min, target_max, soft_level);
                                }
                                else
                                {
                                    SingleA.get_solving_parameters().set_softconstraint_new_parameter(soft_level, "row", true, (int)m.min.weight, 3);
                                    draw_row_constraint(SingleA, rm, c, ref counter, m, tmp_list, tmp, target_min, target_max, soft_level);
                                }
                            }
                        }
                        else if(m.min!=null)
                        {
                            // With only a minimum, target_max is passed on as -1; with only a
                            // maximum below, target_min is passed on as -1.
                            soft_level = get_level(m.min.weight, weight_dic);
                            if (m.patterns.Count > 1)
                            {
                                SingleA.get_solving_parameters().set_softconstraint_new_parameter(soft_level, "ext", true, (int)m.min.weight, 3);
                                draw_row_constraint_python(SingleA, rm, c, ref counter, m, tmp, target_min, target_max, soft_level);
                            }
                            else
                            {
                                SingleA.get_solving_parameters().set_softconstraint_new_parameter(soft_level, "row", true, (int)m.min.weight, 3);
                                draw_row_constraint(SingleA, rm, c, ref counter, m, tmp_list, tmp, target_min, target_max, soft_level);
                            }

                        }
                        else if(m.max!=null)
                        {
                            soft_level = get_level(m.max.weight, weight_dic);
                            if (m.patterns.Count > 1)
                            {
                                SingleA.get_solving_parameters().set_softconstraint_new_parameter(soft_level, "ext", true, (int)m.max.weight, 3);
                                draw_row_constraint_python(SingleA, rm, c, ref counter, m, tmp, target_min, target_max, soft_level);
                            }
                            else
                            {
                                SingleA.get_solving_parameters().set_softconstraint_new_parameter(soft_level, "row", true, (int)m.max.weight, 3);
                                draw_row_constraint(SingleA, rm, c, ref counter, m, tmp_list, tmp, target_min, target_max, soft_level);
                            }
                        }
                    }
                }
                // One hard RANGE constraint per maxtot key, with the minimum left at -1. Example:
                // maxtot {"N": 8} gives pattern [N], inversion [false] and max_value 8.
                if (c.maxtot.Count >= 1)
                {
                    foreach(string shift in c.maxtot.Keys)
                    {
                        string defname = c.id + "_" + counter.ToString();
                        counter++;
                        row_constraint tmp = new row_constraint(defname, false);
                        tmp.use = true;
                        tmp.def_name = defname;
                        tmp.staff_property_type=c.id;
                        tmp.soft_constraint_level = 0;
                        int target_max=c.maxtot[shift];
                        tmp.constraint_type = (int)row_constraint.TYPES.RANGE;
                        tmp.max_value = target_max;
                        tmp.min_value = -1;
                        tmp.primary_day_type = "今月";
                        List<ShiftLevel> pattern=new List<ShiftLevel>();
                        List<bool> inv_pattern=new List<bool>();
                        ShiftLevel sl = new ShiftLevel();
                        // "$" (any working shift) is not-Y and "-" is Y, as in draw_row_constraint.
                        sl.shift = shift == "$" || shift == "-" ? "Y" : shift;
                        pattern.Add(sl);
                        inv_pattern.Add(shift == "$");
                        tmp.pattern = pattern;
                        tmp.inv_pattern = inv_pattern;
                        tmp_list.Add(tmp);
                    }
                }
                // One hard sequence constraint per maxseq key, with both bounds at -1; only the
                // pattern length carries the limit.
                if(c.maxseq.Count>=1)
                {
                    foreach (string shift in c.maxseq.Keys)
                    {
                        string defname = c.id + "_" + counter.ToString();
                        counter++;
                        row_constraint tmp = new row_constraint(defname, false);
                        tmp.use = true;
                        tmp.def_name = defname;
                        tmp.staff_property_type = c.id;
                        tmp.soft_constraint_level = 0;
                        int target_max = c.maxseq[shift];
                        tmp.constraint_type = (int)row_constraint.TYPES.SERQUENCE;
                        tmp.max_value = -1;
                        tmp.min_value = -1;
                        tmp.primary_day_type = "今月";
                        List<ShiftLevel> pattern = new List<ShiftLevel>();
                        List<bool> inv_pattern = new List<bool>();
                        // The forbidden pattern is max+1 consecutive days that are not "Y".
                        // Example: maxseq 5 forbids any 6 working days in a row.
                        for (int i = 0; i < target_max + 1; i++)
                        {
                            ShiftLevel sl = new ShiftLevel();
                            sl.shift = "Y";
                            pattern.Add(sl);
                            inv_pattern.Add(true);
                        }
                        tmp.pattern = pattern;
                        tmp.inv_pattern = inv_pattern;
                        tmp_list.Add(tmp);
                    }
                }
                if(c.minseq.Count>=1)
                {
                    foreach(string shift in c.minseq.Keys)
                    {
                        // A minimum of 1 or less builds no pattern, since the loop runs for i from
                        // 1 up to minvalue-1.
                        int minvalue = c.minseq[shift];
                        // Builds one forbidden pattern for each run length shorter than the
                        // minimum: day off, i working days, day off. Example: minseq 3 yields
                        // off-W-off and off-W-W-off. With "$", the roles swap: working, i days
                        // off, working.
                        for (int i = 1; i < minvalue; i++)
                        {
                            string defname = c.id + "_" + counter.ToString();
                            counter++;
                            row_constraint tmp = new row_constraint(defname, false);
                            tmp.use = true;
                            tmp.def_name = defname;
                            tmp.staff_property_type = c.id;
                            tmp.soft_constraint_level = 0;
                            tmp.constraint_type = (int)row_constraint.TYPES.SERQUENCE;
                            tmp.max_value = -1;
                            tmp.min_value = -1;
                            tmp.primary_day_type = "今月";
                            List<ShiftLevel> pattern = new List<ShiftLevel>();
                            List<bool> inv_pattern = new List<bool>();
                            ShiftLevel sl = new ShiftLevel();
                            sl.shift = "Y";
                            pattern.Add(sl);
                            if (shift == "$")
                            {
                                inv_pattern.Add(false);
                            }
                            else
                            {
                                inv_pattern.Add(true);
                            }
                            for (int j = 0; j < i; j++)
                            {
                                sl = new ShiftLevel();
                                sl.shift = "Y";
                                pattern.Add(sl);
                                if (shift == "$")
                                {
                                    inv_pattern.Add(true);
                                }
                                else
                                {
                                    inv_pattern.Add(false);
                                }
                            }
                            sl = new ShiftLevel();
                            sl.shift = "Y";
                            pattern.Add(sl);
                            if (shift == "$")
                            {
                                inv_pattern.Add(false);
                            }
                            else
                            {
                                inv_pattern.Add(true);
                            }
                            tmp.pattern = pattern;
                            tmp.inv_pattern = inv_pattern;
                            tmp_list.Add(tmp);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Collects the labels of the shift types that cover the cover's time period, comparing
        /// start and end DateTime values of the period with those of each shift.
        /// </summary>
        public SortedSet<string> get_shift_type(Cover c)
        {
            SortedSet<string> shifts = new SortedSet<string>();
            DateTime start = c.timepriod.get_start_datetime();
            TimeSpan span = c.timepriod.get_time_span();
            foreach (Shift s in shift_types.array)
            {
                // When the cover and the shift are both overnight or both same-day, the shift
                // counts only if it fully contains the cover interval. Otherwise a partial overlap
                // at either end is enough.
                if ((c.timepriod.is2days_span() && s.is2days_span()) || (!c.timepriod.is2days_span() && !s.is2days_span()))
                {
                    //開始時刻と終了時刻が上手く重なる場合はOK
                    if (c.timepriod.get_start_datetime() >= s.get_start_datetime() && c.timepriod.get_end_datetime() <= s.get_end_datetime())
                    {
                        shifts.Add(s.get_label());
                    }
                }
                else if (!c.timepriod.is2days_span() || s.is2days_span())
                {
                    // This branch is reached only when exactly one side spans two days, and its
                    // condition holds only for a same-day cover against an overnight shift, so an
                    // overnight cover never matches a same-day shift.
                    if (c.timepriod.get_start_datetime() >= s.get_start_datetime())
                    {
                        shifts.Add(s.get_label());
                    }
                    else if (c.timepriod.get_end_datetime().AddDays(1.0) <= s.get_end_datetime())
                    {
                        // The cover end is moved one day forward so it can be compared with the
                        // overnight shift's end on the following day.
                        shifts.Add(s.get_label());
                    }
                }
            }
            return shifts;
        }
        /// <summary>
        /// Builds one column_constraint for a cover on one date and adds it to members, using one
        /// counter value. The name keeps the spaces of the long date while primary_day_type removes
        /// them. Under TYPE.BOTH without preferred, both soft levels are registered as "column"
        /// parameters before the bounds are set.
        /// </summary>
        public void draw_cover(Cover c,DateTime DT,singleA SingleA, List<column_constraint> members,ref int counter,TYPE type,Dictionary<double, int> weight_dic, bool preferred = false)
        {
            string defname1 = "D" + DT.ToLongDateString() + "_" + counter.ToString();
            counter++;
            column_constraint tmp = new column_constraint(defname1);
            tmp.use = true;
            string first = ("D" + DT.ToLongDateString()).Replace(" ", ""); //Date,Day,Monday of each week
            string shift="";
            string skill;
            // The shift comes from the cover's shift, then its shift group, then the shifts
            // matching its time period; with none of them, shift_type stays empty.
            if (c.shift != null && c.shift.Length >= 1)
            {
                shift = c.shift;
            }
            else if (c.shiftgroup != null && c.shiftgroup.Length >= 1)
            {
                shift = c.shiftgroup;

            }
            else if (c.timepriod != null)
            {
                SortedSet<string> shifts = get_shift_type(c);
                // A single matching shift is used directly. Several are merged into one aggregate
                // so that one constraint covers them all.
                if (shifts.Count == 1)
                {
                    foreach (string s in shifts)
                    {
                        shift = s;
                    }
                }
                else
                {
                    // An empty match set also takes this branch, since only a count of exactly 1
                    // selects a single shift directly.
                    shift = SingleA.get_shift_aggregates().add_if_not_exist(shifts);
                }
            }
            // With no skill or skill group given, the cover applies to all staff. Empty strings
            // also fall back to All_Staff.
            if (c.skill == null && c.skillgroup == null)
            {
                skill = "All_Staff";
            }
            else if (c.skill != null && c.skill.Length >= 1)
            {
                skill = c.skill;
            }
            else if (c.skillgroup != null && c.skillgroup.Length >= 1)
            {
                skill = c.skillgroup;
            }
            else
            {
                skill = "All_Staff";
            }
            tmp.primary_day_type = first;
            tmp.shift_type = shift;
            tmp.staff_property_type = skill;
            switch (type)
            {
                case TYPE.BOTH:
                    // A cover whose max is 0 gets constraint type 0 instead of a range.
                    if (c.max == 0)
                    {
                        tmp.constraint_type = 0;
                    }
                    else if (preferred ? c.preferred_min_weight == c.preferred_max_weight : c.min_weight == c.max_weight)
                    {
                        // Equal min and max weights give RANGE and different ones give DOUBLE; the
                        // preferred flag picks which pair of weights is compared.
                        tmp.constraint_type = (int)column_constraint.TYPES.RANGE;
                    }
                    else
                    {
                        tmp.constraint_type = (int)column_constraint.TYPES.DOUBLE;
                    }
                    if (!preferred)
                    {
                        tmp.soft_constraint_level = get_level(c.min_weight, weight_dic);
                        tmp.soft_constraint_level_max = get_level(c.max_weight, weight_dic);
                        SingleA.get_solving_parameters().set_softconstraint_new_parameter(tmp.soft_constraint_level, "column", true, c.min_weight, 3);
                        SingleA.get_solving_parameters().set_softconstraint_new_parameter(tmp.soft_constraint_level_max, "column", true, c.max_weight, 3);
                        // Negative bounds are left unset; only zero or positive values are
                        // written.
                        if (c.max >= 0) { tmp.set_max_value(c.max.ToString()); }
                        if (c.min >= 0) { tmp.set_min_value(c.min.ToString()); }
                    }
                    else
                    {
                        tmp.soft_constraint_level = get_level(c.preferred_min_weight, weight_dic);
                        tmp.soft_constraint_level_max = get_level(c.preferred_max_weight, weight_dic);
                        SingleA.get_solving_parameters().set_softconstraint_new_parameter(tmp.soft_constraint_level, "column", true, c.preferred_min_weight, 3);
                        SingleA.get_solving_parameters().set_softconstraint_new_parameter(tmp.soft_constraint_level_max, "column", true, c.preferred_max_weight, 3);
                        // A preferred value becomes both the upper and the lower bound. Example:
                        // preferred 3 means exactly 3.
                        if (c.preferred >= 0)
                        {
                            tmp.set_max_value(c.preferred.ToString());
                            tmp.set_min_value(c.preferred.ToString());
                        }
                    }
                    break;
                case TYPE.MAX_ONLY:
                    tmp.constraint_type = (int)column_constraint.TYPES.RANGE;
                    // Without preferred only the max level is set and no parameter is registered;
                    // with preferred, the registration passes the preferred count as its last
                    // argument.
                    if (!preferred)
                    {
                        tmp.soft_constraint_level_max = get_level(c.max_weight, weight_dic);
                        if (c.max >= 0) { tmp.set_max_value(c.max.ToString()); }
                    }
                    else
                    {
                        tmp.soft_constraint_level_max = get_level(c.preferred_max_weight, weight_dic);
                        SingleA.get_solving_parameters().set_softconstraint_new_parameter(tmp.soft_constraint_level_max, "column", true, c.preferred_max_weight, (int)c.preferred);
                        if (c.preferred >= 0) { tmp.set_max_value(c.preferred.ToString()); }
                    }
                    break;
                case TYPE.MIN_ONLY:
                    tmp.constraint_type = (int)column_constraint.TYPES.RANGE;
                    if (!preferred)
                    {
                        tmp.soft_constraint_level = get_level(c.min_weight, weight_dic);
                        if (c.min >= 0) { tmp.set_min_value(c.min.ToString()); }
                    }
                    else
                    {
                        tmp.soft_constraint_level = get_level(c.preferred_min_weight, weight_dic);
                        SingleA.get_solving_parameters().set_softconstraint_new_parameter(tmp.soft_constraint_level, "column", true, c.preferred_max_weight, (int)c.preferred);
                        if (c.preferred >= 0) { tmp.set_min_value(c.preferred.ToString()); }
                    }
                    break;
            }
            members.Add(tmp);
        }
        /// <summary>
        /// Maps English weekday names to the Japanese marks used for day types. Any other string
        /// passes through unchanged.
        /// </summary>
        string day_conversion(string day)
        {
            if (day == "Monday") { return "月"; }
            if (day == "Tuesday") { return "火"; }
            if (day == "Wednesday") { return "水"; }
            if (day == "Thursday") { return "木"; }
            if (day == "Friday") { return "金"; }
            if (day == "Saturday") { return "土"; }
            if (day == "Sunday") { return "日"; }
            return day;
        }
        /// <summary>
        /// A weight missing from the map yields level 0, which the constraint builders treat as a
        /// hard constraint.
        /// </summary>
        int get_level(double weight, Dictionary<double, int> weight_dic)
        {
            if (weight_dic.ContainsKey(weight))
            {
                return weight_dic[weight];
            }
            return 0;
        }
        /// <summary>
        /// Same construction as the DateTime overload, but DT is a day-type id such as a weekday
        /// name, passed through day_conversion for primary_day_type. In TYPE.BOTH without preferred
        /// it registers no soft parameters.
        /// </summary>
        public void draw_cover(Cover c, string DT, singleA SingleA, List<column_constraint> members, ref int counter, TYPE type, Dictionary<double, int> weight_dic,bool preferred=false)
        {
            string defname1 = "D" + DT + "_" + counter.ToString();
            counter++;
            column_constraint tmp = new column_constraint(defname1);
            tmp.use = true;
            string first = DT; //Date,Day,Monday of each week
            string shift = "";
            string skill;
            if (c.shift != null && c.shift.Length >= 1)
            {
                shift = c.shift;
            }
            else if (c.shiftgroup != null && c.shiftgroup.Length >= 1)
            {
                shift = c.shiftgroup;
            }
            else if (c.timepriod != null)
            {
                SortedSet<string> shifts = get_shift_type(c);
                if (shifts.Count == 1)
                {
                    foreach (string s in shifts)
                    {
                        shift = s;
                    }
                }
                else
                {
                    shift = SingleA.get_shift_aggregates().add_if_not_exist(shifts);
                }
            }
            if (c.skill == null && c.skillgroup == null)
            {
                skill = "All_Staff";
            }
            else if (c.skill != null && c.skill.Length >= 1)
            {
                skill = c.skill;
            }
            else if (c.skillgroup != null && c.skillgroup.Length >= 1)
            {
                skill = c.skillgroup;
            }
            else
            {
                skill = "All_Staff";
            }
            tmp.primary_day_type = day_conversion(first);
            tmp.shift_type = shift;
            tmp.staff_property_type = skill;
            switch (type)
            {
                case TYPE.BOTH:
                    if (c.max == 0)
                    {
                        tmp.constraint_type = 0;
                    }
                    else if (preferred ? c.preferred_min_weight == c.preferred_max_weight : c.min_weight == c.max_weight)
                    {
                        tmp.constraint_type = (int)column_constraint.TYPES.RANGE;
                    }
                    else
                    {
                        tmp.constraint_type = (int)column_constraint.TYPES.DOUBLE;
                    }
                    if (!preferred)
                    {
                        tmp.soft_constraint_level = get_level(c.min_weight, weight_dic);
                        tmp.soft_constraint_level_max = get_level(c.max_weight, weight_dic);
                        if (c.max >= 0) { tmp.set_max_value(c.max.ToString()); }
                        if (c.min >= 0) { tmp.set_min_value(c.min.ToString()); }
                    }
                    else
                    {
                        tmp.soft_constraint_level = get_level(c.preferred_min_weight, weight_dic);
                        tmp.soft_constraint_level_max = get_level(c.preferred_max_weight, weight_dic);
                        SingleA.get_solving_parameters().set_softconstraint_new_parameter(tmp.soft_constraint_level, "column", true, c.preferred_min_weight, (int)c.preferred);
                        SingleA.get_solving_parameters().set_softconstraint_new_parameter(tmp.soft_constraint_level_max, "column", true, c.preferred_max_weight, (int)c.preferred);
                        if (c.preferred >= 0)
                        {
                            tmp.set_max_value(c.preferred.ToString());
                            tmp.set_min_value(c.preferred.ToString());
                        }
                    }
                    break;
                case TYPE.MAX_ONLY:
                    tmp.constraint_type = (int)column_constraint.TYPES.RANGE;
                    if (!preferred)
                    {
                        tmp.soft_constraint_level_max = get_level(c.max_weight, weight_dic);
                        if (c.max >= 0) { tmp.set_max_value(c.max.ToString()); }
                    }
                    else
                    {
                        tmp.soft_constraint_level_max = get_level(c.preferred_max_weight, weight_dic);
                        SingleA.get_solving_parameters().set_softconstraint_new_parameter(tmp.soft_constraint_level_max, "column", true, c.preferred_max_weight, (int)c.preferred);
                        if (c.preferred >= 0) { tmp.set_max_value(c.preferred.ToString()); }
                    }
                    break;
                case TYPE.MIN_ONLY:
                    tmp.constraint_type = (int)column_constraint.TYPES.RANGE;
                    // The min level is set before the preferred check; the preferred branch then
                    // overwrites it with the level of the preferred min weight.
                    tmp.soft_constraint_level = get_level(c.min_weight, weight_dic);
                    if (!preferred)
                    {
                        if (c.min >= 0) { tmp.set_min_value(c.min.ToString()); }
                    }
                    else
                    {
                        tmp.soft_constraint_level = get_level(c.preferred_min_weight, weight_dic);
                        SingleA.get_solving_parameters().set_softconstraint_new_parameter(tmp.soft_constraint_level, "column", true, c.preferred_max_weight, (int)c.preferred);
                        if (c.preferred >= 0) { tmp.set_min_value(c.preferred.ToString()); }
                    }
                    break;
            }
            // Only the day-of-week version caps the level at 7.
            if (tmp.soft_constraint_level > 7)
            {
                tmp.soft_constraint_level = 7;
            }
            members.Add(tmp);
        }
        /// <summary>
        /// Builds two column constraint groups, date-specific covers and day-of-week covers.
        /// Weights from all four weight fields of both cover kinds go into one map, so a weight
        /// maps to the same level in both groups.
        /// </summary>
        public void initialize_column_constraints(singleA SingleA, System.Resources.ResourceManager rm)
        {
            List<column_constraint> date_members = new List<column_constraint>();
            List<column_constraints_group> groups = new List<column_constraints_group>();
            column_constraints_group date_group = new column_constraints_group("Datesepcificcover", false);
            date_group.use = true;
            date_group.members = date_members;
            groups.Add(date_group);
            SortedSet<double> weights = new SortedSet<double>();
            foreach (Datesepcificcover dc in coverrequirements.datespecificcover)
            {
                foreach (Cover c in dc.covers)
                {
                    if (c.min_weight > 0) { weights.Add(c.min_weight); }
                    if (c.max_weight > 0) { weights.Add(c.max_weight); }
                    if (c.preferred_min_weight > 0) { weights.Add(c.preferred_min_weight); }
                    if (c.preferred_max_weight > 0) { weights.Add(c.preferred_max_weight); }
                }
            }
            foreach (Dayofweekcover dw in coverrequirements.dayofweekcover)
            {
                foreach (Cover c in dw.covers)
                {
                    if (c.min_weight > 0) { weights.Add(c.min_weight); }
                    if (c.max_weight > 0) { weights.Add(c.max_weight); }
                    if (c.preferred_min_weight > 0) { weights.Add(c.preferred_min_weight); }
                    if (c.preferred_max_weight > 0) { weights.Add(c.preferred_max_weight); }
                }
            }
            Dictionary<double, int> weight_dic = new Dictionary<double, int>();
            // Cover weights use the same 1-to-7 mapping. A weight with no entry later resolves to
            // level 0 in get_level.
            foreach (double weight in weights)
            {
                if (weight <= 6)
                {
                    weight_dic[weight] = (int)weight;
                }
                else if (weight >= 7)
                {
                    if (weight_dic.ContainsValue(7))
                    {
                        for (int i = 1; i <= 7; i++)
                        {
                            if (!weight_dic.ContainsValue(i))
                            {
                                weight_dic[weight] = i;
                                break;
                            }
                        }
                    }
                    else
                    {
                        weight_dic[weight] = 7;
                    }
                }
            }
            // Each mapped weight registers a "column" parameter with the weight truncated to int,
            // in the same way initialize_schedule registers "planned" ones.
            foreach (double weight in weight_dic.Keys)
            {
                int w = (int)weight;
                int level = weight_dic[weight];
                SingleA.get_solving_parameters().set_softconstraint_new_parameter(level, "column", true, w, 3);
            }
            foreach (Datesepcificcover dc in coverrequirements.datespecificcover)
            {
                DateTime date = dc.get_datetime(SingleA);
                // counter restarts for each date; names stay distinct across dates because each
                // one includes the date.
                int counter = 1;
                foreach (Cover c in dc.covers)
                {
                    // A cover whose min and max are both 0 is emitted as max-only, with max 0.
                    if (c.max == 0 && c.min == 0)
                    {
                        draw_cover(c, date, SingleA, date_members, ref counter, TYPE.MAX_ONLY, weight_dic, false);
                    }
                    else if (c.has_different_weight())
                    {
                        // With differing weights a single BOTH constraint is emitted and the
                        // preferred count is not used.
                        draw_cover(c, date, SingleA, date_members, ref counter, TYPE.BOTH, weight_dic, false);
                    }
                    else
                    {
                        // A preferred count and a min/max bound are emitted as two separate
                        // constraints, at the preferred weights and at the normal ones.
                        if (c.preferred > 0)
                        {
                            draw_cover(c, date, SingleA, date_members, ref counter, TYPE.BOTH, weight_dic, true);
                        }
                        if (c.max >= 0 || c.min >= 0)
                        {
                            draw_cover(c, date, SingleA, date_members, ref counter, TYPE.BOTH, weight_dic, false);
                        }
                    }
                }
            }
            column_constraints_group week_group = new column_constraints_group("Dayofweekcover", false);
            List<column_constraint> week_members = new List<column_constraint>();
            week_group.use = true;
            week_group.members = week_members;
            groups.Add(week_group);
            // The groups list is attached before the week group is filled. The same list objects
            // are shared, so later additions still reach SingleA.
            SingleA.get_column_constraints().members = groups;
            foreach (Dayofweekcover dw in coverrequirements.dayofweekcover)
            {
                string day = dw.day;
                int counter = 1;
                foreach (Cover c in dw.covers)
                {
                    if (c.max == 0 && c.min == 0)
                    {
                        draw_cover(c, day, SingleA, week_members, ref counter, TYPE.MAX_ONLY, weight_dic, false);
                    }
                    else if (c.has_different_weight())
                    {
                        // For day-of-week covers with differing weights, only the sides greater
                        // than 0 are constrained.
                        if (c.max > 0 && c.min > 0)
                        {
                            draw_cover(c, day, SingleA, week_members, ref counter, TYPE.BOTH, weight_dic, false);
                        }
                        else if (c.max > 0)
                        {
                            draw_cover(c, day, SingleA, week_members, ref counter, TYPE.MAX_ONLY, weight_dic, false);
                        }
                        else if (c.min > 0)
                        {
                            draw_cover(c, day, SingleA, week_members, ref counter, TYPE.MIN_ONLY, weight_dic, false);
                        }
                    }
                    else
                    {
                        if (c.preferred > 0)
                        {
                            draw_cover(c, day, SingleA, week_members, ref counter, TYPE.BOTH, weight_dic, true);
                        }
                        if (c.max >= 0 || c.min >= 0)
                        {
                            draw_cover(c, day, SingleA, week_members, ref counter, TYPE.BOTH, weight_dic, false);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Holds one person's constraint data and writes it as text into the solving parameters'
        /// external_constraint. Because it is a struct, make_external_constraint changes the region
        /// and bounds only on the instance it is called on, not on any copy.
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
            /// Day offsets of the region; -1 means open and is widened in make_external_constraint.
            /// </summary>
            public int region_start;
            public int region_end;
            /// <summary>
            /// row_constraints whose patterns are written out; a single member uses a different
            /// text form than several members.
            /// </summary>
            public List<row_constraint> members;
            /// <summary>
            /// Bounds the number of weeks in which day 5 or day 6 of the week is worked to between
            /// 0 and max. A final partial week adds no term, and with fewer than 7 active days no
            /// term is written at all.
            /// </summary>
            public void make_week_end_constraint(singleA SingleA)
            {
                //１週単位の連続勤務数制約
                int days = SingleA.get_active_days();
                string s1 = this.constraint_name + "_:$SeqLE(";
                //最小値
                s1 += "0,";
                s1 += this.max.ToString() + ",";
                s1 += "0,";
                // Steps through the period a week at a time and takes days i+5 and i+6 of each
                // week. The $Inv of "Y" means "working", so each term is true when either day is
                // worked. Example: 30 days gives terms for days 5/6, 12/13, 19/20 and 26/27.
                for (int i = 0; i + 6 < days; i += 7)
                {
                    if (i != 0)
                    {
                        s1 += ",";
                    }
                    s1 += "$Or($Inv(X[" + this.person_name + "]";
                    s1 += "[制約開始日+" + (i + 5).ToString() + "]";
                    s1 += "[Y]),";
                    s1 += "$Inv(X[" + this.person_name + "]";
                    s1 += "[制約開始日+" + (i + 6).ToString() + "]";
                    s1 += "[Y]))";
                }
                s1 += ");\n";
                SingleA.get_solving_parameters().external_constraint += s1;
            }
            public void make_external_constraint(singleA SingleA)
            {
                // A single member uses only the first element of its pattern and emits one term
                // per day of the region. Bounds of -1 become 0 before being written.
                if (this.members.Count == 1)
                {
                    // Open region ends (-1) widen to the whole active period. Example: 30 active
                    // days gives days 0 to 29.
                    if (this.region_start == -1) { this.region_start = 0; }
                    if (this.region_end == -1) { this.region_end = SingleA.get_active_days() - 1; }
                    if (this.max == -1) { this.max = 0; }
                    if (this.min == -1) { this.min = 0; }
                    string s1 = this.constraint_name + "_:$SeqLE(";
                    s1 += this.min.ToString() + ",";
                    s1 += this.max.ToString() + ",";
                    s1 += "0,";
                    ShiftLevel sl = this.members[0].pattern[0];
// 各日に対しての制約
                    for (int i = this.region_start; i <= this.region_end; i++)
                    {
                        // "On" and "All" mean any working shift, written as the inverse of the
                        // day-off variable.
                        if (sl.shift == "On" || sl.shift == "All")
                        {
                            s1 += "$Inv(X[" + this.person_name + "]";
                        }
                        else
                        {
                            s1 += "X[" + this.person_name + "]";
                        }
                        s1 += "[制約開始日+" + (i).ToString() + "]";
                        if (sl.shift == "On" || sl.shift == "All")
                        {
                            s1 += "[Y])";
                        }
                        else
                        {
                            s1 += "[" + sl.shift + "]";
                        }
                        if (i < this.region_end)
                        {
                            s1 += ",";
                        }
                        else
                        {
                            s1 += ");\n";
                        }
                    }
                    SingleA.get_solving_parameters().external_constraint += s1;
                    return;
                }
                // With several members, each row_constraint becomes one $And term over its
                // pattern, anchored at the first date of its first_day_type, and SeqLE bounds how
                // many of those terms hold.
                if (this.max == -1) { this.max = 0; }
                if (this.min == -1) { this.min = 0; }
                string s = this.constraint_name + "_:$SeqLE(";
                s += this.min.ToString() + ",";
                s += this.max.ToString() + ",";
                s += "0,";
                int count = 0;
                foreach (row_constraint rc in this.members)
                {
                    if (count != 0)
                    {
                        s += ",";
                    }
                    int pcnt = 0;
                    string t = "$And(";
                    // Min picks the earliest date of that day type; StartDate is the first date
                    // object created in initialize_date_objects.
                    DateTime st = SingleA.get_property_datetime(rc.first_day_type).Min; //開始日付
                    DateTime startdate= SingleA.get_date_objects().get_date_object_by_name("StartDate").dates[0];
                    // A is the offset in days from the period start. Pattern element k then refers
                    // to day A+k.
                    TimeSpan ts = st - startdate;
                    int A = ts.Days;
                    foreach (ShiftLevel sl in rc.pattern)
                    {
                        // Pattern entries with an empty shift name ("*") are skipped, and pcnt
                        // does not advance for them.
                        if (sl.shift.Length != 0)
                        {
                            if (pcnt != 0)
                            {
                                t += ",";
                            }
                            bool isinv = rc.inv_pattern[pcnt];
                            if (isinv)
                            {
                                t += "$Inv(";
                            }
                            // Each term names the person, the day offset A+pcnt and the shift,
                            // wrapped in $Inv when the inversion flag is set.
                            t += "X[" + this.person_name + "]";
                            t += "[制約開始日+" + (A + pcnt).ToString() + "]";
                            t += "[" + sl.shift + "]";
                            if (isinv)
                            {
                                t += ")";
                            }
                            pcnt++;
                        }
                    }
                    t += ")";
                    s += t;
                    count++;
                }
                s += ");\n";
                SingleA.get_solving_parameters().external_constraint += s;
            } 
        }
        /// <summary>
        /// Adds one staff_property per employee, keyed by name or, without a name, by id. Each
        /// records the contract id, the All_Staff member, and one entry per skill under that
        /// skill's group name.
        /// </summary>
        public void initialize_staff_properties(singleA SingleA, System.Resources.ResourceManager rm)
        {
            List<staff_property> members = new List<staff_property>();
            SingleA.get_staff_properties().set_members(SingleA, members);
            SortedSet<string> shift_active=SingleA.get_shift_objects().get_active_shift_set();
            foreach (Employee e in employees.array)
            {
                Contract c = get_contract(e.contract_id);
                // A contract with a non-empty shift set replaces the shift set handed to
                // staff_property.
                if (c != null && c.shift_set.Count > 0)
                {
                    shift_active = c.shift_set;
                }
                staff_property tmp = new staff_property(shift_active,true);
                tmp.def_name = e.name==null?e.id:e.name;
//使用可否
                tmp.use = true;
                tmp.properties["Contracts"] = e.contract_id;
                tmp.properties["All_Staffs"] = "All_Staff";
                // get_skills(0) is checked for null first, so an employee without skills gets only
                // the two fixed properties.
                if (e.get_skills(0) != null)
                {
                    foreach (string skill in e.get_skills(0))
                    {
                        string key = SingleA.get_group_properties().get_group_name_fm_element_name(skill);
                        tmp.properties[key] = skill;
                    }
                }
                members.Add(tmp);
            }
        }
        public void initialize_pair(singleA SingleA, System.Resources.ResourceManager rm)
        {
            SingleA.get_pair_constraints().initialize(SingleA, rm);
        }
        /// <summary>
        /// Adds one shift_object per shift type, using the label as both name and display text and
        /// carrying the shift's color and auto-allocation flag.
        /// </summary>
        public void initialize_shift_objects(singleA SingleA, System.Resources.ResourceManager rm)
        {
            List<shift_object> members = new List<shift_object>();
            SingleA.get_shift_objects().set_members(SingleA, members);
            foreach (Shift s in shift_types.array)
            {
                shift_object tmp = new shift_object(true,s.get_label(), s.color,s.get_label());
                tmp.auto_schedule = s.autoallocate;
                if (s.timeunit > 0)
                {
                    // work_hours is counted in 15-minute units. Example: a timeunit of 8 gives 32,
                    // and a duration of 480 minutes gives 32 as well.
                    tmp.work_hours = s.timeunit*4;
                }
                else
                {
                    tmp.work_hours = (int)s.duration.TotalMinutes / 15;
                }
                members.Add(tmp);
            }
            // The day-off shift "Y" is always appended last, after the configured shift types.
            shift_object tmp2 = new shift_object(true, "Y", "Blue", "休");
            members.Add(tmp2);
        }
        /// <summary>
        /// Rebuilds the shift aggregates in three parts: one per shift group with the group's
        /// members, one "Not" aggregate per shift object, and a fixed NENot aggregate. The list is
        /// attached to SingleA before being filled.
        /// </summary>
        public void initialize_shift_aggregates(singleA SingleA, System.Resources.ResourceManager rm)
        {
            List<shift_aggregate_class> members = new List<shift_aggregate_class>();
            SingleA.get_shift_aggregates().members = members;
            if (shift_groups != null)
            {
                foreach (Shiftgroup g in shift_groups.array)
                {
                    shift_aggregate_class tmp = new shift_aggregate_class();
                    tmp.def_name = g.id;
                    tmp.members = g.array;
                    tmp.use = true;
                    tmp.label = g.id;
                    members.Add(tmp);
                }
            }
            // Every shift object, including "Y", gets a "Not" aggregate named with the suffix
            // "Not".
            foreach(shift_object so in SingleA.get_shift_objects().members)
            {
                shift_aggregate_class tmp = new shift_aggregate_class();
                tmp.def_name = so.def_name+"Not";
                List<string> member = new List<string>();
                member.Add(so.def_name);
                tmp.members = member;
                tmp.use = true;
                tmp.Operator = "NOT";
                tmp.label=tmp.def_name;
                members.Add(tmp);
            }
            {
                // NENot is added whether or not shifts named N and E exist.
                shift_aggregate_class tmp = new shift_aggregate_class();
                tmp.def_name = "NENot";
                List<string> member = new List<string>();
                member.Add("N");
                member.Add("E");
                tmp.members = member;
                tmp.use = true;
                tmp.Operator = "NOT";
                tmp.label = tmp.def_name;
                members.Add(tmp);
            }
        }
        /// <summary>
        /// Adds one group_aggregate per skill group with that group's skills as members; with no
        /// skill groups the list stays empty.
        /// </summary>
        public void initialize_group_aggregates(singleA SingleA, System.Resources.ResourceManager rm)
        {
            List<group_aggregate> members = new List<group_aggregate>();
            SingleA.get_group_aggregates().members = members;
            if (skill_groups == null) { return; }
            foreach (Skill_group g in skill_groups.skill_groups)
            {
                group_aggregate tmp = new group_aggregate();
                tmp.def_name = g.id;
                tmp.members = g.skills;
                tmp.use = true;
                members.Add(tmp);
            }
        }
        /// <summary>
        /// ORs the flag over every employee without stopping early; returns false when there are no
        /// employees.
        /// </summary>
        public bool Has_multiple_skills()
        {
            bool Has_multiple_skills = false;
            foreach (Employee e in employees.array)
            {
                Has_multiple_skills |= e.has_multiple_skills();
            }
            return Has_multiple_skills;
        }
        /// <summary>
        /// Builds the group properties in a fixed order: All_Staffs, Groups, IDs and Contracts,
        /// then either one property per skill or a single Skills property. The list is attached to
        /// SingleA before it is filled.
        /// </summary>
        public void initialize_group_property(singleA SingleA, System.Resources.ResourceManager rm)
        {
            List<group_property> members = new List<group_property>();
            SingleA.get_group_properties().members = members;
            group_property g = new group_property();
            // All_Staffs holds the single member All_Staff, the same value each staff property
            // stores under its All_Staffs key.
            g.def_name = "All_Staffs";
            g.use = true;
            g.members.Clear();
            g.members.Add("All_Staff");
            members.Add(g);

            group_property groups = new group_property();
            groups.def_name = "Groups";
            groups.use = true;
            groups.members.Clear();
            members.Add(groups);

            group_property IDs = new group_property();
            IDs.def_name = "IDs";
            IDs.use = true;
            IDs.members.Clear();
            members.Add(IDs);

            group_property contracts = new group_property();
            contracts.def_name = "Contracts";
            contracts.use = true;
            contracts.members.Clear();
            // Contracts lists each contract id in array order; staff properties store their
            // contract id under the same key.
            foreach(Contract contract in this.contracts.array)
            {
                contracts.members.Add(contract.id);
            }
            members.Add(contracts);

            // With multi-skill employees each skill gets its own property named "Skills_" plus the
            // skill, and Groups and IDs stay empty.
            if (Has_multiple_skills())
            {
                foreach (string sk in skills.array)
                {
                    group_property tmp = new group_property();
                    tmp.def_name ="Skills_"+ sk;
                    tmp.use = true;
                    tmp.members.Clear();
                    members.Add(tmp);
                    tmp.members.Add(sk);
                }
            }
            else
            {
                group_property skillsall = new group_property();
                skillsall.def_name = "Skills";
                skillsall.use = true;
                skillsall.members.Clear();
                members.Add(skillsall);
                if (skills != null)
                {
                    foreach (string sk in skills.array)
                    {
                        // When no employee has more than one skill, a skill that parses as an
                        // integer goes to IDs. A skill containing "roup" goes to Groups, and the
                        // rest go to Skills.
                        int skill_number;
                        if (int.TryParse(sk, out skill_number))
                        {
                            IDs.members.Add(sk);
                        }
                        else if (sk.Contains("roup"))
                        {
                            groups.members.Add(sk);
                        }
                        else
                        {
                            skillsall.members.Add(sk);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Creates the date objects: StartDate, FinishDate and StartDisplayDate, whatever
        /// make_date_objects adds, one object per calendar day from the display start to the end,
        /// one object per distinct contract region, and ten default objects at the end. It also
        /// fills date_aggregate_dic, which initialize_row_constraints reads later.
        /// </summary>
        public void initialize_date_objects(singleA SingleA, System.Resources.ResourceManager rm)
        {
            List<date_object> members = new List<date_object>();
            DateTime startdate = new DateTime(this.startdate.year, this.startdate.month, this.startdate.day);
            if (this.startdate.day != 1)
            {
                int month = this.startdate.month + 1;
                int year = this.startdate.year;
                if (month == 13)
                {
                    year++;
                    month = 1;
                }
                if(this.startdate.year == 1995 && this.startdate.month == 10 && this.startdate.day == 26)
                {
                    startdate = new DateTime(year, month, 1);
                }
            }
            // enddate and display_sd come straight from the parsed dates; the per-day loop below
            // runs from display_sd through enddate inclusive.
            DateTime enddate = new DateTime(this.enddate.year, this.enddate.month,this.enddate.day );
            DateTime display_sd = new DateTime(this.startdate.year,this.startdate.month,this.startdate.day);
            {
                List<DateTime> _dates = new List<DateTime>();
                _dates.Add(startdate);
                // rm supplies the localized display names; the first constructor argument is the
                // fixed key other code looks up, such as "StartDate" in make_external_constraint.
                members.Add(new date_object("StartDate",_dates, rm.GetString("StartDate"), true));
            }
            {
                List<DateTime> _dates = new List<DateTime>();
                _dates.Add(enddate);
                members.Add(new date_object("FinishDate", _dates, rm.GetString("FinishDate"), true));
            }
            {

                List<DateTime> _dates = new List<DateTime>();
                _dates.Add(display_sd);
                members.Add(new date_object("StartDisplayDate", _dates, rm.GetString("StartDisplayDate"), true));
            }
            // members is attached before make_date_objects and the later additions, so objects
            // appended afterwards reach SingleA through the same list.
            SingleA.get_date_objects().members = members;
            SingleA.get_date_objects().make_date_objects(SingleA, rm, startdate, enddate, display_sd, false);
            //make Date objects
            for (DateTime tmp = display_sd; tmp <= enddate; tmp += new TimeSpan(1, 0, 0, 0))
            {
                List<DateTime> _date = new List<DateTime>();
                _date.Add(tmp);
                string key = "D" + tmp.ToLongDateString();
                members.Add(new date_object(key, _date, key, true));
            }
            //make date aggregate objects
            //dateを取得
            int active_days = SingleA.get_active_days();
            int count = 0;
            foreach (Contract c in contracts.array)
            {
                if (c.patterns != null)
                {
                    foreach (Match_ m in c.patterns.array)
                    {
                        // Regions are deduplicated by their start and end pair, so contracts
                        // sharing a region share one date object and one name.
                        int2 key = new int2(m.region_start, m.region_end);
                        if (!date_aggregate_dic.ContainsKey(key))
                        {
                            // A region of -1..-1 or 0..-1 means the whole period and maps to the
                            // "alldays" label. No date object is created for it.
                            if (m.region_start == -1 && m.region_end == -1)
                            {
                                    date_aggregate_dic[key] = rm.GetString("alldays");
                            }
                            else if (m.region_start == 0 && m.region_end == -1)
                            {
                                date_aggregate_dic[key] = rm.GetString("alldays");
                            }
                            else
                            {
                                DateTime st = startdate;
                                List<DateTime> days = new List<DateTime>();
                                // Names run Region_0, Region_1 and so on in first-seen order;
                                // count advances only when a new region object is made.
                                string region = "Region_" + (count++).ToString();
                                // An end of -1 means the region runs from region_start to the last
                                // active day.
                                if (m.region_end == -1)
                                {
                                    // Example: region_start 3 with 30 active days gives days 3 to
                                    // 29, which is 27 dates counted from startdate.
                                    for (int i = 0; i < active_days; i++)
                                    {
                                        if (i >= m.region_start)
                                        {
                                            days.Add(st);
                                        }
                                        st += new TimeSpan(1, 0, 0, 0);
                                    }
                                    members.Add(new date_object(region, days, region, true));
                                    date_aggregate_dic[key] = region;
                                }
                                else
                                {
                                    // Example: region 5 to 9 gives 5 dates. A start of -1 with an
                                    // end of 5 passes the first test for each i, so it gives days
                                    // 0 to 5.
                                    for (int i = 0; i < active_days; i++)
                                    {
                                        if (i >= m.region_start)
                                        {
                                            if (i <= m.region_end)
                                            {
                                                days.Add(st);
                                            }
                                        }
                                        st += new TimeSpan(1, 0, 0, 0);
                                    }
                                    members.Add(new date_object(region, days, region, true));
                                    date_aggregate_dic[key] = region;
                                }
                            }
                        }
                    }
                }
            }
            //作成したデート変数が足りないならばここで補足
            for (int i = 0; i < 10; i++)
            {
                members.Add(new date_object());
            }
        }
        public void initialize_date_aggregate(singleA SingleA,System.Resources.ResourceManager rm)
        {
            SingleA.DA.initialize(SingleA, rm);
        }
        public singleA make_singleA(System.Resources.ResourceManager rm)
        {
            // The order of these steps matters. Date objects come first because they fill
            // date_aggregate_dic, and initialize_row_constraints later reads that dictionary by
            // region key. Shift objects must exist before shift aggregates, because a "Not"
            // aggregate is built for each of them. Group properties must exist before staff
            // properties, because each skill is mapped to its group name through them.
            singleA tmp = new singleA();
            initialize_date_objects(tmp,rm);
            initialize_date_aggregate(tmp,rm);
            initialize_shift_objects(tmp,rm);
            initialize_shift_aggregates(tmp,rm);
            initialize_group_property(tmp,rm);
            initialize_group_aggregates(tmp,rm);
            initialize_staff_properties(tmp,rm);
            initialize_column_constraints(tmp,rm);
            initialize_pair(tmp, rm);
            initialize_schedule(tmp,rm);
            initialize_row_constraints(tmp,rm);
            tmp.maintenance_after_deserialized(rm);
            tmp.get_solving_parameters().initialize(tmp, rm);
            // UseExternalConstraint is switched on only when the Python text is non-empty after
            // all the steps above have run.
            if (tmp.get_solving_parameters().external_constraint_python.Length >= 1)
            {
                tmp.get_solving_parameters().set_parameter("UseExternalConstraint", 1);
            }
            return tmp;
        }
        /// <summary>
        /// A non-empty id is resolved through get_dates and each date is turned into a day offset,
        /// sorted ascending with duplicates kept. Example: dates June 3 and June 1 with a June 1
        /// start give [0, 2].
        /// </summary>
        public List<int> get_days_list(string daytype_id)
        {
            List<Date> dates = new List<Date>();
            // An empty day type selects every day of the period.
            if (daytype_id.Length == 0)
            {
                List<int> tmp = new List<int>();
                for (int i = 0; i < get_days(); i++)
                {
                    tmp.Add(i);
                }
                return tmp;
            }
            get_dates(daytype_id, ref dates);
            List<int> ret = new List<int>();
            foreach (Date d in dates)
            {
                int day = day_selection(d);
                ret.Add(day);
            }
            ret.Sort();
            return ret;
        }
        public bool has_this_match(string contract_id, Match_ match)
        {
            return contracts.has_this_match(contract_id, match);
        }
        public bool person_has_this_match(int person, Match_ match)
        {
            return employees.person_has_this_match(this,person, match);
        }
        /// <summary>
        /// Returns false when there are no employees; otherwise the employees collection decides.
        /// </summary>
        public bool has_skill(string skill_id,int person,int day)
        {
            if (employees == null) { return false; }
            return employees.has_skill(this,skill_id, person, day);
        }
        /// <summary>
        /// Returns 0 when no employees were parsed.
        /// </summary>
        public int get_persons()
        {
            if (employees == null) {return 0;}
            return employees.get_persons();
        }
        /// <summary>
        /// A concrete shift must match exactly. With neither a shift nor a group given, any shift
        /// matches.
        /// </summary>
        public bool right_shift(string shift,string shift_group,string target_shift)
        {
            if (shift != null && shift.Length >= 1)
            {
                if (shift == target_shift) { return true; }
                return false;
            }
            if(shift_group==null || shift_group.Length<1) { return true; }
            // A group id is checked through shift_groups, which must be non-null at this point.
            if (shift_groups.right_shift(shift_group, target_shift)) { return true; }
            return false;
        }
        public Bitmap get_solution_bitmap(string shift)
        {
            return shift_types.get_solution_bitmap(shift);
        }
        /// <summary>
        /// Plain shift ids compare directly. Anything else is treated as a shift group, and
        /// active=false inverts the result.
        /// </summary>
        public bool match_check(string shift,bool active,string solution_data)
        {
            bool b = false;
            // Example: shift "N" with active false and solution "D" returns true; a group name
            // with active true returns whether the solution shift belongs to that group.
            if (is_shift_id(shift,ref b))
            {
                if (active)
                {
                    if (shift == solution_data) { return true; }
                    return false;
                }
                else
                {
                    if (shift != solution_data) { return true; }
                    return false;
                }
            }
            if (right_shift(null, shift, solution_data))
            {
                if (active)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                if (active)
                {
                    return false;
                }
                return true;
            }
        }
        /// <summary>
        /// The text begins by closing the class that draw_declarations opens, so it belongs after
        /// the declarations in the generated program.
        /// </summary>
        public string draw_post(int n)
        {
            string ret = "";
            // Generates a program that randomizes up to N solutions, writes each to solutionK.txt,
            // and stops at the first failure.
            ret+="\r\n\r\nendclass: Sudoku\r\n\r\nprogram sudoku1; \r\nparameter N_of_solutions="+n.ToString()+";\r\n ";
            ret+="\r\n\tSudoku obj; \r\n\tint fp;\r\n\tint sol_counter;\r\n\tstring file_name;\r\n\tbit success;\r\n\tinitial \r\n\t\tbegin \t\r\n\t\tobj=new();\r\n\t\t \r\n\t\trepeat(N_of_solutions) begin\r\n\t\t\tfile_name=$sformatf(\"solution%1d.txt\",sol_counter++);\r\n\t\t\tfp=$fopen(file_name,\"w\");\r\n\t\t\tsuccess=obj.randomize();\r\n\t\t\tobj.write_sol(fp,success);\r\n\t\t\t$fclose(fp);\r\n\t\t\tobj.to_string(); \r\n\t\t\tif (!success) break;\t\r\n\t\tend\r\n\t\t$finish(2); \r\n\tend \r\n\r\n\t\r\n\r\n\t\r\n\r\nendprogram \r\n";
            return ret;
        }
        public string draw_persons()
        {
            // get_persons returns 0 when no employees are loaded, so the parameter is then written
            // as 0.
            return "parameter int persons=" + get_persons().ToString() + ";\r\n";
        }
        public string draw_days()
        {
            return "parameter int Days=" + days.ToString() + ";\r\n";
        }
        /// <summary>
        /// Prints 0 for both values until get_days has run, since only get_days sets them.
        /// </summary>
        public string draw_target_month()
        {
            return "parameter int target_Month=" + target_month.ToString() + ";\r\n"+"parameter int target_Year="+target_year.ToString()+";\r\n";
        }
        public string draw_shift_types()
        {
            string ret = "";
            if (shift_types == null) { return ret; }
            ret = shift_types.draw_shift_types(nof_states);
            return ret;
        }
        /// <summary>
        /// The generated function writes a header of SAT or UNSAT followed by persons, Days,
        /// target_Year and target_Month, the same five fields Read_Solution checks, and then one
        /// comma-separated line per person.
        /// </summary>
        public string draw_write_sol()
        {
            string ret = "\r\n            function static void write_sol(int fp,bit success);\r\n\t\t if (!success) begin\r\n\t\t\t$fdisplay(fp,\"UNSAT,%d,%d,%d,%d\",persons,Days,target_Year,target_Month);\r\n\t\t\treturn;\r\n\t\t end\r\n\t\t $fdisplay(fp,\"SAT,%d,%d,%d,%d\",persons,Days,target_Year,target_Month);\r\n\t\t for (int i = 0; i < persons; i++)     begin\r\n\t            for (int j = 0; j < Days; j++) begin\r\n\t\t\t\tif (j==0);\r\n\t\t\t\telse $fwrite(fp,\",\");\r\n";
            ret += shift_types.draw_write_sol(nof_states, true) + "\r\n\r\n\t\t\t\t\r\n";
            ret += "\t\t\tend\r\n\t\t\t$fdisplay(fp,\"\");\r\n\t\tend\r\n\tendfunction\r\n";
            return ret;
        }
        public string draw_to_string()
        {
            string ret = "\r\n            function void to_string(); \r\n\r\n              for (int i = 0; i < persons; i++)     begin\r\n\t            for (int j = 0; j < Days; j++) begin\r\n";
            ret += shift_types.draw_write_sol(nof_states, false);
            ret += "end\r\n$display(\"\");\r\nend\r\n\r\n                    endfunction : to_string\r\n";
            return ret;
        }
        /// <summary>
        /// Declares W and the persons-by-Days array X, using the parameters that draw_declarations
        /// writes before it.
        /// </summary>
        public string draw_variable()
        {
            return " rand bit [MSB:0] W,X[persons][Days] ;\r\n";
        }
        /// <summary>
        /// The parameters come first in the generated text because the variable declaration and
        /// both functions refer to persons and Days.
        /// </summary>
        public string draw_declarations()
        {
            string ret = "";
            ret += "class Sudoku ;\r\n";
            ret += draw_persons();
            ret += draw_days();
            ret += draw_target_month();
            ret += draw_shift_types();
            ret += draw_variable();
            ret += draw_write_sol();
            ret += draw_to_string();
            return ret;
        }
        public string draw_day_entries()
        {
            string ret = "";
            ret = employees.draw_day_entries(this,days, fixedassignments, shift_types);
            return ret;
        }
        /// <summary>
        /// Throws FormatException when datetypes is null, or when the id is not matched there and
        /// datetypesgroups is null.
        /// </summary>
        public bool daytype_match(string daytype_id,int day)
        {
            if (datetypes == null) { throw new FormatException(); }
            if (datetypes.daytype_match(this,daytype_id, day)) { return true; }
            if (datetypesgroups == null) { throw new FormatException(); }
            if (datetypesgroups.daytype_match(this, daytype_id, day)) { return true; }
            return false;
        }
        /// <summary>
        /// count is passed only to the groups' get_ids; plain date type ids are added first without
        /// it.
        /// </summary>
        public List<string> get_daytype_ids(int count=10000)
        {
            List<string> ret = new List<string>();
            if (datetypes != null)
            {
                datetypes.get_ids(ref ret);
            }
            if (datetypesgroups != null)
            {
                datetypesgroups.get_ids(ref ret,count);
            }
            return ret;
        }
        /// <summary>
        /// Returns null, not an empty list, when there are no static contracts.
        /// </summary>
        public List<int> get_available_shift_ns(string id,int day)
        {
            if (staticcontracts == null) { return null; }
            return staticcontracts.get_available_shift_ns(this, id, day);
        }
        /// <summary>
        /// Shift type ids come first, then shift group ids unless shift_types_only is set.
        /// </summary>
        public List<string> get_shift_data_type_ids(bool shift_types_only=false)
        {
            List<string> ret = new List<string>();
            if (shift_types != null) {
                shift_types.get_shift_data_type_ids(ref ret);
            }
            if (shift_types_only) { return ret; }
            if (shift_groups != null) {
                shift_groups.get_shift_data_type_ids(ref ret);
            }
            return ret;
        }
        public List<int> get_soft_constraint_levels()
        {
            List<int> ret = new List<int>();
            if (contracts != null)
            {
                // Contracts, fixed assignments and pairings each add their levels to the same list
                // when present.
                contracts.scan_weights(ref ret);
            }
            if (fixedassignments != null)
            {
                fixedassignments.scan_weights(ref ret);
            }
            if (employeepairings != null)
            {
                employeepairings.scan_weights(ref ret);
            }
            // Sort then Reverse gives descending order. Example: [3, 1, 5] becomes [5, 3, 1].
            ret.Sort();
            ret.Reverse();
            return ret;
        }
        /// <summary>
        /// Example: used levels [5, 3] give "5", "3", "0", "1", "2", "4".
        /// </summary>
        public List<string> get_soft_constraint_level_strings()
        {
            List<int> ret = get_soft_constraint_levels();
            List<string> rett = new List<string>();
            foreach (int vv in ret)
            {
                rett.Add(vv.ToString());
            }
            // Levels 0 to 5 that no constraint uses are appended after the used ones. The used
            // levels are sorted highest first.
            for (int i = 0; i <= 5; i++)
            {
                bool b = false;
                foreach (int vv in ret)
                {
                    if(vv==i)
                    {
                        b = true;
                    }
                }
                if(!b)
                {
                    rett.Add(i.ToString());
                }
            }
            return rett;
        }
        /// <summary>
        /// A leading '!' is stripped and reported through is_inv before the id is looked up.
        /// </summary>
        public bool is_shift_id(string id,ref bool is_inv)
        {
            // An empty id sets is_inv to false and is then compared against the shift ids like any
            // other string.
            if (id.Length >= 1)
            {
                if (id[0] == '!')
                {
                    id = id.Substring(1);
                    is_inv = true;
                }
                else
                {
                    is_inv = false;
                }
            }
            else
            {
                is_inv = false;
            }
            List<string> ret = new List<string>();
            shift_types.get_shift_data_type_ids(ref ret);
            foreach (string s in ret)
            {
                if (s == id) { return true; }
            }
            return false;
        }
        /// <summary>
        /// skills must be non-null; the id is compared with each skill data type id.
        /// </summary>
        public bool is_skill_id(string id)
        {
            List<string> ret = new List<string>();
            skills.get_skill_data_type_ids(ref ret);
            foreach (string s in ret)
            {
                if (s == id) { return true; }
            }
            return false;
        }
        public Contract get_contract(string id)
        {
            if (contracts == null) { return null; }
            return contracts.get_contract(id);
        }
        public int get_nof_states()
        {
            if (shift_types == null) { return 0; }
            // The root period without static contracts counts one state more than the number of
            // shift types.
            if (staticcontracts == null && rooot_schedulingperiod) { return shift_types.get_nof_shifts()+1; }
            return shift_types.get_nof_shifts();
        }
        public int get_nof_employees()
        {
            if (employees == null) { return 0; }
            return employees.get_nof_employees();
        }
        public int get_days()
        {
            // Returns 0 when either date is missing. The count includes both ends: June 1 to June
            // 30 gives 30. Sets target_year and target_month as a side effect.
            if (!startdate.has_date_indication() || !enddate.has_date_indication()) { return 0; }
            DateTime start = startdate.get_datetime();
            target_year=start.Year;
            target_month=start.Month;
            DateTime end = enddate.get_datetime();
            TimeSpan sp = end - start;
            return sp.Days + 1;
        }
        public int get_shift_n(string key)
        {
            return shift_types.get_shift_n(key);
        }
        public string draw_shift_label(string shift,int person,int day,bool group=false)
        {
            string ret = "";
            if (!group)
            {
                ret = shift_types.draw_element(person, day, shift);
            }
            else
            {
                ret = shift_groups.draw_element(person,day,shift);
            }
            return ret;
        }
        /// <summary>
        /// Day 0 is the start date. Example: a Monday start gives "Wednesday" for day 2. These
        /// English names are what both days_selection overloads compare against.
        /// </summary>
        public string get_day_name(int day)
        {
            DateTime s = startdate.get_datetime();
            TimeSpan t = new TimeSpan(day, 0, 0, 0);
            DateTime u = s + t;
            return u.DayOfWeek.ToString();
        }
        /// <summary>
        /// Checks days 0 to days-1, using the days field rather than get_days.
        /// </summary>
        public List<int> days_selection(string day_string)
        {
            List<int> ret = new List<int>();
            for (int i = 0; i < days; i++)
            {
                if (get_day_name(i) == day_string)
                {
                    ret.Add(i);
                }
            }
            return ret;
        }
        public int get_person_n(string person)
        {
            return employees.get_person_n(person);
        }
        public Column_Constraint get_column_constraint(string id)
        {
            if (columnconstraints == null) { return null; }
            return columnconstraints.get_column_constraint(id);
        }
        public Shiftgroup get_shift_group(string shift_group_key)
        {
            if (shift_groups == null) { return null; }
            return shift_groups.get_shift_group(shift_group_key);
        }
        public List<string> get_skills(string skillgroup_id)
        {
            List<string> ret = new List<string>();
            if (skill_groups == null) { return ret; }
            return skill_groups.get_skills(skillgroup_id);
        }
        public void get_skill_ids(int row,ref List<string> skill_ids)
        {
            if (skills == null) { return; }
            foreach (string s in skills.get_skills())
            {
                skill_ids.Add(s);
            }
            if (skill_groups != null)
            {
                skill_groups.get_skill_ids(row, ref skill_ids);
            }
        }
        /// <summary>
        /// Dates before the start give a negative offset.
        /// </summary>
        public int day_selection(Date d)
        {
            DateTime s = startdate.get_datetime();
            return (d.get_datetime() - s).Days;
        }
        public Date get_Date(int i)
        {
            DateTime s = startdate.get_datetime();
            TimeSpan t = new TimeSpan(i, 0, 0, 0);
            DateTime u = s + t;
            return new Date(u);
        }
        /// <summary>
        /// Both collections are dereferenced and append to the same list, plain date types first.
        /// </summary>
        public void get_dates(string id,ref List<Date> Dates)
        {
            datetypes.get_dates(this, id, ref Dates);
            datetypesgroups.get_dates(this, id, ref Dates);
        }
        /// <summary>
        /// Both skills and skill_groups are dereferenced and append persons to the same list.
        /// </summary>
        public void get_persons(string id,int day,ref List<int> persons)
        {
            skills.get_persons(this, id, day, ref persons);
            skill_groups.get_persons(this, id, day,  ref persons);
        }
        /// <summary>
        /// A day offset takes priority over an explicit date, which takes priority over a weekday
        /// name. The first two keep days on or after the start, and the name keeps only days with
        /// that weekday.
        /// </summary>
        public List<int> days_selection(List<int> days_list, int day, string day_string, Date date)
        {
            List<int> selected_day = new List<int>();
            if (day != -1)
            {
                foreach (int v in days_list) { if (v >= day) { selected_day.Add(v); } }
                return selected_day;
            }
            else if (date.has_date_indication())
            {
                int start_day = day_selection(date);
                foreach (int v in days_list) { if (v >= start_day) { selected_day.Add(v); } }
            }
            else if (day_string.Length >= 1)
            {
                foreach (int v in days_list)
                {
                    if (get_day_name(v) == day_string)
                    {
                        selected_day.Add(v);
                    }
                }
            }
            return selected_day;
        }
        /// <summary>
        /// Only when both ids are null does each person match; an empty string still goes to the
        /// employees check.
        /// </summary>
        public bool right_person(int person, string skill_id, string skillgroup_id,int day)
        {
            if (skill_id == null && skillgroup_id == null)
            {
                return true;
            }
            return employees.right_person(this,person, skill_id, skillgroup_id, day);
        }
        /// <summary>
        /// Reads each child element in document order. A repeated element replaces the earlier
        /// object, and unknown element names are ignored. Contracts, cover requirements, shift
        /// groups, requests, fixed assignments and pairings receive this period while parsing.
        /// </summary>
        public void make_class(XmlNode root)
        {
            foreach (XmlNode n in root.ChildNodes)
            {
                string key = n.Name;
                if (key == "StartDate")
                {
                    startdate = new Date();
                    startdate.make_class(n);
                }
                else if (key == "EndDate")
                {
                    enddate = new Date();
                    enddate.make_class(n);
                }
                else if (key == "Skills")
                {
                    skills = new Skills();
                    skills.make_class(n);
                }
                else if (key == "ShiftTypes")
                {
                    // rooot_schedulingperiod is read here at construction, so it must be set
                    // before make_class is called.
                    shift_types = new ShiftTypes(rooot_schedulingperiod);
                    shift_types.make_class(n);
                }
                else if (key == "Contracts")
                {
                    contracts = new Contracts();
                    contracts.make_class(n,this);
                }
                else if (key == "Employees")
                {
                    employees = new Employees();
                    employees.make_class(n);
                }
                else if (key == "CoverRequirements")
                {
                    coverrequirements = new CoverRequirements();
                    coverrequirements.make_class(n,this);
                }
                else if (key == "CoverWeights")
                {
                    // CoverWeights are applied only when CoverRequirements were read earlier in
                    // the file. If they come first, they are ignored.
                    if (coverrequirements != null)
                    {
                        coverrequirements.make_weight(n);
                    }
                }
                else if (key == "ShiftGroups")
                {
                    shift_groups = new Shiftgroups();
                    shift_groups.make_class(n, this);
                }
                else if (key == "SkillGroups")
                {
                    skill_groups = new Skill_groups();
                    skill_groups.make_class(n);
                }
                else if (key == "DayOnRequests")
                {
                    dayonrequests = new DayonRequests();
                    dayonrequests.make_class(n, this);
                }
                else if (key == "DayOffRequests")
                {
                    dayoffrequests = new DayoffRequests();
                    dayoffrequests.make_class(n, this);
                }
                else if (key == "ShiftOnRequests")
                {
                    shiftonrequests = new ShiftonRequests();
                    shiftonrequests.make_class(n, this);
                }
                else if (key == "ShiftOffRequests")
                {
                    shiftoffrequests = new ShiftoffRequests();
                    shiftoffrequests.make_class(n, this);
                }
                else if (key == "FixedAssignments")
                {
                    fixedassignments = new FixedAssignments();
                    fixedassignments.make_class(n,this);
                }
                else if (key == "DateTypes")
                {
                    datetypes = new DateTypes();
                    datetypes.make_class(n);
                }
                else if(key=="StaticContracts")
                {
                    staticcontracts = new StaticContracts();
                    staticcontracts.make_class(n);
                }
                else if(key=="DateTypesGroups")
                {
                    datetypesgroups = new DateTypesGroups();
                    datetypesgroups.make_class(n);
                }
                else if (key == "Column_Constraints")
                {
                    columnconstraints = new Column_Constraints();
                    columnconstraints.make_class(n);
                }
                else if (key == "EmployeePairings")
                {
                    employeepairings = new EmployeePairings();
                    employeepairings.make_class(n, this);
                }
            }
        }
        /// <summary>
        /// Tells draw_cover which bounds to set: only the minimum, only the maximum, or both.
        /// </summary>
        public enum TYPE { MIN_ONLY,MAX_ONLY,BOTH};
        public int get_first_monday_column_index()
        {
            TimeSpan cnt = new TimeSpan(1, 0, 0, 0);
            // counter is the column index counted from the start date. Example: a Wednesday start
            // finds Monday at index 5.
            int counter = 0;
            DateTime tmp = startdate.get_datetime();
            while (tmp <= enddate.get_datetime())
            {
                // Compares the culture-formatted abbreviated weekday with the Japanese Monday
                // mark. Under another culture no day matches, and 0 is returned.
                if (tmp.ToString("ddd") == "月")
                {
                    return counter;
                }
                counter++;
                tmp += cnt;
            }
            return 0;
        }
        /// <summary>
        /// Writes the elements in a fixed order; make_header false writes only the bare opening
        /// tag, without the XML declaration and processing-instruction lines.
        /// </summary>
        public string make_xml_string(bool make_header=true)
        {
            string ret = "";
            if (make_header)
            {
                ret += "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\r\n<?cocoon-format type=\"text/xml\"?>\r\n<SchedulingPeriod >\r\n";
            }
            else
            {
                ret += "<SchedulingPeriod>\r\n";
            }
            // startdate and enddate are written unconditionally; every other part is written only
            // when it was parsed.
            ret += "<StartDate>";
            ret += startdate.make_xml_string();
            ret += "</StartDate>\r\n";
            ret += "<EndDate>";
            ret += enddate.make_xml_string();
            ret += "</EndDate>\r\n";
            if (skills != null)
            {
                ret += skills.make_xml_string();
            }
            if (skill_groups != null)
            {
                ret += skill_groups.make_xml_string();
            }
            if (shift_types != null)
            {
                ret += shift_types.make_xml_string();
            }
            if (shift_groups != null)
            {
                ret += shift_groups.make_xml_string();
            }
            if (contracts != null)
            {
                ret += contracts.make_xml_string();
            }
            if (employees != null)
            {
                ret += employees.make_xml_string();
            }
            if (fixedassignments != null)
            {
                ret += fixedassignments.make_xml_string();
            }
            if (coverrequirements != null)
            {
                ret += coverrequirements.make_xml_string();
            }
            if (dayoffrequests != null)
            {
                ret += dayoffrequests.make_xml_string();
            }
            if (dayonrequests!= null)
            {
                ret += dayonrequests.make_xml_string();
            }
            if (shiftoffrequests != null)
            {
                ret += shiftoffrequests.make_xml_string();
            }
            if (shiftonrequests != null)
            {
                ret += shiftonrequests.make_xml_string();
            }
            if (datetypes != null)
            {
                ret += datetypes.make_xml_string();
            }
            if (staticcontracts != null)
            {
                ret += staticcontracts.make_xml_string();
            }
            // DateTypesGroups are written only when DateTypes also exist.
            if (datetypesgroups != null && datetypes != null)
            {
                ret += datetypesgroups.make_xml_string();
            }
            if (columnconstraints != null)
            {
                ret += columnconstraints.make_xml_string();
            }
            if (employeepairings != null)
            {
                ret += employeepairings.make_xml_string();
            }
            ret += "</SchedulingPeriod>";
            return ret;
        }
        /// <summary>
        /// Each header is the day of month, a line break, and the abbreviated weekday in the
        /// current culture. Example: the 15th gives "15", a newline, then the short weekday name.
        /// Returns an empty list when either date is missing.
        /// </summary>
        public List<string> get_column_headers()
        {
            TimeSpan cnt = new TimeSpan(1, 0, 0, 0);
            List<string> ret = new List<string>();
            if (!startdate.has_date_indication() || !enddate.has_date_indication()) { return ret; }
            DateTime tmp = startdate.get_datetime();
            while (tmp <= enddate.get_datetime())
            {
                string tmp2 = tmp.Day.ToString();
                tmp2 += "\n";
                tmp2 += tmp.ToString("ddd");
                ret.Add(tmp2);
                tmp+=cnt;
            }
            return ret;
        }
        public List<string> get_row_headers()
        {
            if (employees == null) { return new List<string>(); }
            return employees.get_employee_ids();
        }
        /// <summary>
        /// Produces one long-date string per day for get_days days; returns empty without a start
        /// date, and get_days itself gives 0 when the end date is missing.
        /// </summary>
        public List<string> get_days_strings()
        {
            List<string> ret = new List<string>();
            TimeSpan cnt = new TimeSpan(1, 0, 0, 0);
            if (!startdate.has_date_indication()) { return ret; }
            DateTime tmp = startdate.get_datetime();
            for (int i = 0; i < get_days(); i++)
            {
                // The "D" format is the current culture's long date pattern.
                ret.Add(tmp.ToString("D"));
                tmp += cnt;
            }
            return ret;
        }
        public List<string> get_person_properties(int i)
        {
            return employees.get_person_properties(i);
        }
        public string get_solution_data(int sol_num, int i, int j)
        {
            return solutions.get_solution_data(sol_num, i, j);
        }
        public Bitmap get_solution_bitmap(int sol_num,int i, int j)
        {
            return solutions.get_solution_bitmap(this, sol_num, i, j);
        }
        public string Read_Solution(int I=0)
        {
            string ret = "Solution";
            ret += I.ToString();
            ret += ".txt";
            try
            {
                using (TextFieldParser tfp = new TextFieldParser(
                    ret, Encoding.GetEncoding("Shift_JIS")))
                {
                    tfp.TextFieldType = FieldType.Delimited;
                    tfp.SetDelimiters(",");
                    // The employee check runs only after the file has opened, so a missing file
                    // reports the read failure instead.
                    if (employees == null)
                    {
                        return "スタッフ名が設定されていません。";
                    }
                    // The header line is SAT or UNSAT, then persons, days, year and month. Each
                    // field must match this period.
                    if (!tfp.EndOfData)
                    {
                        string[] first_line = tfp.ReadFields();
                        int count = 0;
                        foreach (string f in first_line)
                        {
                            if (count == 0)
                            {
                                if (f == "UNSAT")
                                {
                                    return ret + "解が存在しません";
                                }
                                if (f != "SAT")
                                {
                                    return ret + "解ファイルでありません。";
                                }
                            }
                            if (count == 1)
                            {
                                if (Convert.ToInt32(f) != employees.get_nof_employees())
                                {
                                    return ret + "エラー：解ファイルの人数と勤務表の人数が一致しません。";
                                }
                            }
                            if (count == 2)
                            {
                                if (Convert.ToInt32(f) != get_days())
                                {
                                    return ret + "エラー：解ファイルの日数と勤務表の日数が一致しません。";
                                }
                            }
                            if (count == 3)
                            {
                                if (Convert.ToInt32(f) != startdate.year)
                                {
                                    return ret + "エラー：解ファイルの年と勤務表の年が一致しません。";
                                }
                            }
                            if (count == 4)
                            {
                                if (Convert.ToInt32(f) != startdate.month)
                                {
                                    return ret + "エラー：解ファイルの月と勤務表の月が一致しません。";
                                }
                            }
                            count++;
                        }
                    }
                    // An empty file skips the header checks and adds an empty Solution. Rows are
                    // numbered from 0 in file order, and each field is appended to its row.
                    Solution tmp = new Solution(employees.get_employee_ids());
                    int i = 0;
                    // Each later line is one person's row, in employee id order.
                    while (!tfp.EndOfData)
                    {
                        string[] rr = tfp.ReadFields();
                        int j = 0;
                        foreach (string k in rr)
                        {
                            tmp.add_solution_data(i, k);
                            j++;
                        }
                        i++;
                    }
                    solutions.add(tmp);
                }
                return "";
            }
            catch
            {

                return ret + "が読めません。(恐らく保存されていません。）";
            }
        }
        /// <summary>
        /// Day-of-week cover names come first, then pairing function names when pairings exist.
        /// </summary>
        public List<string> get_column_function_strings()
        {
            List<string> ret = get_dayofweek_covers();
            if (ret == null)
            {
                ret = new List<string>();
            }
            if (employeepairings != null)
            {
                employeepairings.get_column_function_strings(ref ret);
            }
            return ret;
        }
        public List<string> get_dayofweek_covers()
        {
            if (coverrequirements == null) { return null; }
            return coverrequirements.get_dayofweek_covers();
        }
        public List<string> get_pattern_comments()
        {
            return contracts.get_pattern_comments();
        }
        /// <summary>
        /// An empty comment yields one empty string per person, so callers still get a full column.
        /// </summary>
        public List<string> get_pattern_function_values(string target_comment, int sol_n,string option1)
        {
            if (target_comment.Length == 0)
            {
                List<string> ret = new List<string>();
                for (int i = 0; i < get_persons(); i++)
                {
                    ret.Add("");
                }
                return ret;
            }
            else
            {
                Match_ match = contracts.get_patterns(target_comment);
                return solutions.get_pattern_function_values(this, sol_n, match,option1);
            }
        }
        /// <summary>
        /// Day-of-week covers are checked first; returns null when the comment matches neither
        /// kind.
        /// </summary>
        public List<string> get_column_function_values(string target_comment, int sol_n,string option1,string option2)
        {
            if (is_Dayofweekcover_function(target_comment))
            {
                return get_dayofweek_covers_function_values(target_comment, sol_n,option1,option2);
            }
            else if (is_EmployeePairings_function(target_comment))
            {
                return get_employeepairings_function_values(target_comment, sol_n);
            }
            return null;
        }
        public bool is_EmployeePairings_function(string target_comment)
        {
            return employeepairings.is_EmployeePairings_function(target_comment);
        }
        public bool is_Dayofweekcover_function(string target_comment)
        {
            if (coverrequirements.get_dayofweekcover(target_comment) == null)
            {
                return false;
            }
            return true;
        }
        public List<string> get_employeepairings_function_values(string target_comment, int sol_n)
        {
            Solution solution = solutions.get_solution(sol_n);
            return employeepairings.get_function_values(target_comment, this, solution);
        }
        /// <summary>
        /// option2 is used as a skill id when it matches one, otherwise as a skill group id; the
        /// other id stays empty.
        /// </summary>
        public List<string> get_dayofweek_covers_function_values(string target_comment, int sol_n,string option1,string option2)
        {
            Dayofweekcover dayofweekcover = coverrequirements.get_dayofweekcover(target_comment);
            string skill_id = "";
            string skillgroup_id = "";
            if (is_skill_id(option2))
            {
                skill_id = option2;
            }
            else
            {
                skillgroup_id = option2;
            }
            return solutions.get_dayofweek_covers_function_values(this, sol_n, dayofweekcover, target_comment, skill_id, skillgroup_id, option1);
        }
    }
}
