/*
 * Keeps serializable rostering data for a solver front end. solutions holds per-page solution and
 * task_solution objects and a deep-copied snapshot of a singleA. History maps each person name to
 * a per-date table of ShiftLevel entries. schedules keeps a person-by-day grid, and task_schedules
 * keeps a person-by-phase-slot grid. Each grid stays in step with its own History: set_members
 * writes the grid into the history, update rebuilds the grid from it, and receive_from_solution
 * merges a solver History in before calling update. XML text for a solver is built by plain string
 * concatenation in schedules.draw_xml and History.draw_autoroster_solution.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections.Specialized;
using System.Windows.Forms;
using System.Resources;

using Syncfusion.XlsIO;

namespace WindowsFormsApplication1
{
    /// <summary>
    /// Holds the result pages of a solve. Index i of members_task or members is page i. Wherever
    /// both lists have an entry, the task_solution page is used first. It also keeps column and row
    /// result command slots, filter settings, grid command lists and a snapshot of the input taken
    /// by save_singleA.
    /// </summary>
    [System.Serializable()]
    public class solutions : BaseClass
    {
        public string name = "Solutions";
        /// <summary>
        /// Page list for plain solutions, consulted only when members_task has no entry at the
        /// requested page index.
        /// </summary>
        public List<solution> members = new List<solution>();

        /// <summary>
        /// Page list for task solutions; the per-page methods below look here before members.
        /// </summary>
        public List<task_solution> members_task = new List<task_solution>();

        public List<label_tag_class> label_list = new List<label_tag_class>();

        /// <summary>
        /// Ten empty result_command slots are appended for columns by initialize, and ten more for
        /// rows.
        /// </summary>
        public List<result_command> column_results_list = new List<result_command>();
        public List<result_command> row_results_list = new List<result_command>();

        /// <summary>
        /// Deep copy made by save_singleA. get_saved_column_constraints and
        /// get_saved_row_constraints dereference it directly, so a snapshot must have been taken
        /// before they run.
        /// </summary>
        private singleA saved_singleA = null;
        private string filter_name = "";
        private string filter_option = "";

        private List<command_options> grid2_commands = new List<command_options>();
        private List<command_options> grid1_commands = new List<command_options>();

        public solutions()
        {
        }

        /// <summary>
        /// Runs maintenance_after_deserialized on the snapshot every time it is returned, so the
        /// copy is refreshed with the given ResourceManager. Returns null when no snapshot is held.
        /// </summary>
        public singleA get_saved_singleA(ResourceManager rm)
        {
            if (saved_singleA != null)
            {
                saved_singleA.maintenance_after_deserialized(rm);
            }
            return saved_singleA;
        }

        public void set_saved_single_null()
        {
            saved_singleA = null;
        }

        /// <summary>
        /// Delegates to page ind. When ind is at or past the end of members, a fresh default
        /// ShiftLevel is returned instead.
        /// </summary>
        public ShiftLevel get_shift(int ind, int p, int d)
        {

            if (members.Count > ind)
            {
                return members[ind].get_shift(p, d);
            }

            return new ShiftLevel();
        }

        public bool has_solution()
        {
            if (members.Count >= 1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A task page at page_no wins over a solution page. With neither present, the result is
        /// one empty string per active column, and barray is left untouched; for example, 4 active
        /// columns give four "" entries.
        /// </summary>
        public System.Collections.Specialized.StringCollection calc_result_column(singleA SingleA, string target_cmd, string option_cmd,
            ref List<int> barray, int page_no)
        {
            if (members_task.Count > page_no) { return members_task[page_no].calc_result_column(SingleA, target_cmd, option_cmd, ref barray); }

            if (members.Count > page_no) { return members[page_no].calc_result_column(SingleA, target_cmd, option_cmd, ref barray); }

            System.Collections.Specialized.StringCollection response = new System.Collections.Specialized.StringCollection();
            int mx = SingleA.get_active_columns();
            for (int i = 0; i < mx; i++) { response.Add(""); }
            return response;
        }

        /// <summary>
        /// Same page selection as calc_result_column, but the fallback has one empty string per
        /// active staff member rather than per column.
        /// </summary>
        public System.Collections.Specialized.StringCollection calc_result_row(singleA SingleA, string target_cmd, string option_cmd,
            ref List<int> barray, int page_no)
        {
            if (members_task.Count > page_no) { return members_task[page_no].calc_result_row(SingleA, target_cmd, option_cmd, ref barray); }
            if (members.Count > page_no) { return members[page_no].calc_result_row(SingleA, target_cmd, option_cmd, ref barray); }

            System.Collections.Specialized.StringCollection response = new System.Collections.Specialized.StringCollection();
            int mx = SingleA.get_active_staffs();
            for (int i = 0; i < mx; i++) { response.Add("");}
            return response;
        }

        public void set_python_gui_json(string Json, int I)
        {
            if (members_task.Count > I) { members_task[I].set_python_gui_json(Json); return; }

            if (members.Count > I) { members[I].set_python_gui_json(Json); return; }
        }

        /// <summary>
        /// Always reads page 0, giving preference to the task page, and appends its day error items
        /// to SC. With no pages, SC is left as it was.
        /// </summary>
        private void get_python_gui_seq_error_items_column(System.Collections.Specialized.StringCollection SC)
        {
            if (members_task.Count >= 1) { members_task[0].get_python_gui_seq_error_items_day(SC); return; }

            if (members.Count >= 1) { members[0].get_python_gui_seq_error_items_day(SC); return; }
        }


        /// <summary>
        /// Row counterpart of the column method above: reads page 0 and appends its person error
        /// items.
        /// </summary>
        private void get_python_gui_seq_error_items_row(System.Collections.Specialized.StringCollection SC)
        {
            if (members_task.Count >= 1) { members_task[0].get_python_gui_seq_error_items_person(SC); return; }

            if (members.Count >= 1) { members[0].get_python_gui_seq_error_items_person(SC); return; }
        }

        /// <summary>
        /// Lets every page, task pages included, bring itself up to date against SingleA.
        /// </summary>
        public void maintenance(singleA SingleA)
        {
            // assign new class member of members_task
            if (members_task == null) { members_task = new List<task_solution>(); }
             

            foreach (solution SSS in members)
            {
                SSS.maintenance(SingleA);
            }
            foreach (task_solution TSS in members_task)
            {
                TSS.maintenance(SingleA);
            }
        }

        /// <summary>
        /// A null value is replaced by "" and stored, so callers never get null; get_filter_option
        /// behaves the same way.
        /// </summary>
        public string get_filter_name()
        {
            if (filter_name == null) { filter_name = ""; }
            return filter_name;
        }

        public string get_filter_option()
        {
            if (filter_option == null) { filter_option = ""; }
            return filter_option;
        }

        public void set_filter_name(string s)
        {
            filter_name = s;
        }

        public void set_filter_option(string s)
        {
            filter_option = s;
        }

        /// <summary>
        /// Recreates the list when it is null, so callers always receive a list they can add to;
        /// the grid2 getter below does the same.
        /// </summary>
        public List<command_options> get_grid1_commands()
        {
            if (grid1_commands == null) { grid1_commands = new List<command_options>(); }
            return grid1_commands;
        }
        public List<command_options> get_grid2_commands()
        {
            if (grid2_commands == null) { grid2_commands = new List<command_options>(); }
            return grid2_commands;
        }

        /// <summary>
        /// Only task page 0 writes to the worksheet. When there are no task pages, nothing is
        /// exported, even if solution pages exist.
        /// </summary>
        public void make_excel_export(excel_export_page eep, IWorksheet ws, singleA SingleA, ResourceManager rm)
        {
            if (members_task.Count >= 1)
            {
                members_task[0].make_excel_export(eep, ws, SingleA, rm);
                return;
            }

        }
    

        /// <summary>
        /// Copies the entries into a new list, so later adding or removing items in co does not
        /// change the stored list. The command_options entries themselves are not cloned.
        /// </summary>
        public void set_grid2_commands(List<command_options> co) 
        {
            List<command_options> cop = new List<command_options>();
            foreach (command_options op in co)
            {
                cop.Add(op);
            }
            grid2_commands = cop;
        }
        public void set_grid1_commands(List<command_options> co) 
        {
            List<command_options> cop = new List<command_options>();
            foreach (command_options op in co)
            {
                cop.Add(op);
            }
            grid1_commands = cop;
        }

        /// <summary>
        /// Replaces the snapshot with a deep copy, so later edits to the live singleA do not reach
        /// the saved one.
        /// </summary>
        public void save_singleA(singleA singleA_)
        {
            set_saved_single_null();
            saved_singleA = DeepCopyHelper.DeepCopy(singleA_);
        }

        /// <summary>
        /// Appends to SC, in this order: the snapshot's active column constraints, then its pair
        /// constraints, then the day error items of page 0.
        /// </summary>
        public void get_saved_column_constraints(StringCollection SC)
        {
            saved_singleA.get_column_constraints().get_active_column_constraints_with_group_property(saved_singleA, SC);
            saved_singleA.get_pair_constraints().get_active_column_constraints_with_group_property(saved_singleA, SC);
            get_python_gui_seq_error_items_column(SC);
        }

        /// <summary>
        /// Appends the snapshot's active row constraints, then the person error items of page 0.
        /// </summary>
        public void get_saved_row_constraints(StringCollection SC)
        {
            saved_singleA.get_row_constraints().get_active_row_constraints_with_group_property(saved_singleA, SC);
            get_python_gui_seq_error_items_row(SC);
        }

        /// <summary>
        /// Returns the snapshot if there is one, otherwise the argument. Unlike the ResourceManager
        /// overload, this one does not run maintenance_after_deserialized.
        /// </summary>
        public singleA get_saved_singleA(singleA singleA_)
        {
            if (saved_singleA != null) { return saved_singleA; }
            return singleA_;
        }

        /// <summary>
        /// Picks the label type from SingleA.has_task: SOLUTION_TASK when tasks exist,
        /// SCHEDULE_INPUT otherwise. Both calls pass false as the flag.
        /// </summary>
        public void create_label_tag_list(singleA SingleA)
        {
            if (SingleA.has_task())
            {
                SingleA.make_label_tag_class(label_list, false, label_tag_class.Type.SOLUTION_TASK);
            }
            else
            {
                SingleA.make_label_tag_class(label_list, false, label_tag_class.Type.SCHEDULE_INPUT);
            }
        }

        /// <summary>
        /// Builds the label list with the flag set to true and creates three paired pages, so valid
        /// page numbers are 0 to 2. Each page is initialized, ten column and ten row result slots
        /// are added, and the snapshot is taken last. None of these lists are cleared first, so a
        /// repeated call appends further pages and slots.
        /// </summary>
        public override void initialize(singleA SingleA, ResourceManager rm)
        {
            SingleA.make_label_tag_class(label_list, true, label_tag_class.Type.SOLUTION);

            for(int i = 0; i < 3; i++)
            {
                solution sol = new solution();
                task_solution tsol = new task_solution();
                members.Add(sol);
                members_task.Add(tsol);
            }

            foreach (solution S in members)
            {
                S.initialize(SingleA, rm);
            }

            foreach (task_solution TS in members_task)
            {
                TS.initialize(SingleA, rm);
            }

            for(int i=0; i < 10; i++)
            {
                column_results_list.Add(new result_command());
            }
            for (int i = 0; i < 10; i++)
            {
                row_results_list.Add(new result_command());
            }

            save_singleA(SingleA);

        }
    }

    /// <summary>
    /// One named record made of an int list and a string list. It stores the list references it is
    /// given rather than copying them.
    /// </summary>
    [System.Serializable()]
    public class PHistory
    {
        public string name;
        public List<int> dlist;
        public List<string> slist;

        public PHistory(string s, List<int> dlist_, List<string> slist_)
        {
            name = s;
            dlist = dlist_;
            slist = slist_;
        }
    }

    /// <summary>
    /// A growing list of PHistory records. has_data is true once at least one record has been
    /// added.
    /// </summary>
    [System.Serializable()]
    public class OnlineHistory
    {
        public void addPHistory(PHistory p) { pdates.Add(p);}
        public bool has_data() { return (pdates.Count >= 1); }
        public List<PHistory> pdates = new List<PHistory>();
    }

    /// <summary>
    /// Per-person, per-date table of shift levels. Writes go through set_history(name, DT, L),
    /// which will not overwrite an entry that is locked.
    /// </summary>
    [System.Serializable()]
    public class History
    {

        /// <summary>
        /// Outer key is the person name, inner key is a DateTime for a day or phase slot, and the
        /// value is the ShiftLevel at that slot.
        /// </summary>
        private Dictionary<string, Dictionary<DateTime, ShiftLevel>> history = new Dictionary<string, Dictionary<DateTime, ShiftLevel>>();

        /// <summary>
        /// Copies this history's entries dated from Display_Start (included) up to Start (excluded)
        /// into sch. Only persons sch already knows are copied, and locked entries in sch are kept.
        /// For example, an entry one day before Start is copied; an entry dated exactly Start is
        /// not.
        /// </summary>
        public void set_previous_month(System.DateTime Display_Start, System.DateTime Start, History sch)
        {

            foreach (string person in history.Keys)
            {
                if (sch.has_person(person))
                {
                    foreach(DateTime DT in history[person].Keys)
                    {
                        if(DT >= Display_Start && DT < Start)
                        {
                            ShiftLevel L = history[person][DT];
                            sch.set_history(person, DT, L);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opposite of set_previous_month: copies every entry whose date falls outside the closed
        /// range Start to End, for persons sch already has. Entries inside the range are skipped by
        /// the empty branch below.
        /// </summary>
        public void add_history(System.DateTime Start, System.DateTime End, History sch)
        {
            foreach (string person in history.Keys)
            {
                if (sch.has_person(person))
                {
                    foreach(DateTime DT in history[person].Keys)
                    {
                        if(DT >= Start && DT <= End)
                        {
                            // not
                        }
                        else
                        {
                            ShiftLevel L = history[person][DT];
                            sch.set_history(person, DT, L);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a new History of the slots where sch holds a non-empty shift that differs from
        /// this history's shift. A slot is kept only if this history's shift has a property that
        /// sch's shift lacks. The recorded value is sch's ShiftLevel.
        /// </summary>
        public History compare_history(singleA SingleA, History sch)
        {
            History resp = new History();
            foreach (string person in history.Keys)
            {
                foreach (DateTime DT in history[person].Keys)
                {
                    if (sch.has_data(person, DT))
                    {
                        //yes
                        ShiftLevel SL1 = sch.get_data(person, DT);
                        ShiftLevel SL2 = history[person][DT];
                        if (SL1.shift != SL2.shift)
                        {
                            // Union test: properties of sch's shift are {1,2} and ours are {2,3}.
                            // The count goes from 2 to 3, so the slot is recorded. If ours were
                            // {2}, the count stays at 2 and nothing is recorded.
                            SortedSet<int> L1 = SingleA.get_property_shifts(SL1.shift);
                            SortedSet<int> L2 = SingleA.get_property_shifts(SL2.shift);
                            int a1 = L1.Count;
                            L1.UnionWith(L2);
                            if (a1 != L1.Count) { resp.set_history(person, DT, SL1);}
                        }
                    }
                }
            }
            return resp;
        }

        /// <summary>
        /// Writes every person as an Employee element with one Assign per entry. Day is the number
        /// of whole days from StartDisplayDate; for example, an entry two days after it gives Day
        /// 2. Entries whose shift is "Y" produce no Assign.
        /// </summary>
        public string draw_autoroster_solution(singleA SingleA)
        {
            string S = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n";
            S += "<?cocoon-format type=\"text/xml\"?>\n";
            S += "<Roster xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xsi:noNamespaceSchemaLocation=\"Roster.xsd\">\n";

            S += "<SchedulingPeriodFile >";
            S += SingleA.ProjectName;
            S += "</SchedulingPeriodFile >";

            DateTime start_date = SingleA.get_date_objects().get_datetime("StartDisplayDate");
            foreach (string person in history.Keys)
            {
                S += "<Employee ID=\"";
                S += person;
                S += "\">\n";

                foreach(DateTime DT in history[person].Keys)
                {
                    ShiftLevel SL = history[person][DT];
                    if (SL.shift != "Y")
                    {
                        S += "<Assign>";
                        S += "<Day>";
                        int m = (DT - start_date).Days;
                        S += m.ToString();
                        S += "</Day>";
                        S += "<Shift>";
                        S += SL.shift;
                        S += "</Shift>";
                        S += "</Assign>\n";
                    }
                }

                S += "</Employee>\n";
            }

            S += "</Roster>";
            return S;
        }

        /// <summary>
        /// Pushes every entry of this history into sch; any slot already locked in sch keeps its
        /// value.
        /// </summary>
        public void set_history(History sch)
        {
            foreach(string person in history.Keys)
            {
                foreach(DateTime DT in history[person].Keys)
                {
                    sch.set_history(person, DT, history[person][DT]);
                }
            }
        }

        /// <summary>
        /// Returns the shift code stored at the slot, or "" when the person or date is absent.
        /// Unlike has_data, an entry with an empty shift also returns "".
        /// </summary>
        public string has_entry(string name, DateTime DT)
        {
            if(history.ContainsKey(name) && history[name].ContainsKey(DT)) { return history[name][DT].shift;  }
            return "";
        }

        /// <summary>
        /// Adds the person with an empty date table if missing. has_person then reports true, which
        /// lets set_previous_month and add_history copy entries into this history for that person.
        /// </summary>
        public void set_blank_history(string name)
        {
            if (history.ContainsKey(name) == false) { history[name] = new Dictionary<DateTime, ShiftLevel>(); }
        }

        /// <summary>
        /// Existing slot: replaced only when the stored entry is not locked. New date or new
        /// person: inserted regardless. The ShiftLevel object itself is stored, not a copy.
        /// </summary>
        public void set_history(string name, DateTime DT, ShiftLevel L)
        {
            if (history.ContainsKey(name))
            {
                if (history[name].ContainsKey(DT))
                {
                    if (history[name][DT].get_locked() == false) { history[name][DT] = L; }
                }
                else
                {
                    history[name][DT] = L;
                }
            }
            else
            {
                Dictionary<DateTime, ShiftLevel> x = new Dictionary<DateTime, ShiftLevel>();
                x[DT] = L;
                history[name] = x;
            }
        }
        public bool has_data()
        {
            if (history.Count >= 1) { return true; }
            return false;
        }
        /// <summary>
        /// True only when the slot exists and its shift is non-empty. A slot holding a blank
        /// ShiftLevel counts as having no data.
        /// </summary>
        public bool has_data(string name, DateTime DT)
        {
            if (history.ContainsKey(name))
            {
                if (history[name].ContainsKey(DT))
                {
                    if (history[name][DT].shift != "") { return true; } return false;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Unlike has_data, counts a slot as present even when its shift is empty.
        /// </summary>
        public bool has_person_date(string name, DateTime DT)
        {
            if (history.ContainsKey(name))
            {
                if (history[name].ContainsKey(DT))
                {
                    return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Resets every slot to a fresh ShiftLevel but keeps all person and date keys, and ignores
        /// locks. The keys are copied to a list first, because assigning into the dictionary while
        /// enumerating its live Keys would invalidate the enumerator.
        /// </summary>
        public void clear()
        {
            foreach(string name in history.Keys)
            {
                foreach(DateTime DT in new List<DateTime>(history[name].Keys))
                {
                    history[name][DT] = new ShiftLevel();
                }
            }
        }

        /// <summary>
        /// Linear scan over the person keys; gives the same answer as a ContainsKey lookup.
        /// </summary>
        public bool has_person(string name)
        {
            foreach(string s in history.Keys)
            {
                if(s == name) { return true; }
            }
            return false;
        }
        /// <summary>
        /// Returns the stored object, so changes to it show up in the history. A missing slot or
        /// empty shift gives a new default ShiftLevel.
        /// </summary>
        public ShiftLevel get_data(string name, DateTime DT)
        {
            if (has_data(name, DT)) { return history[name][DT]; }
            return new ShiftLevel();
        }
        }

    /// <summary>
    /// Input grid for a day-based roster. members[person][day] lines up by position with the active
    /// persons list and the all-days list of singleA, and its own History keyed by name and date is
    /// kept in step with it.
    /// </summary>
    [System.Serializable()]
    public class schedules : BaseClass
    {
        public string name = "Schedules";
        public List<List<ShiftLevel> > members = new List<List<ShiftLevel>>();

        private History history = new History();

        public schedules()
        {
        }
        /// <summary>
        /// A cell counts as a hard input when it exists, has level 0 and has a non-empty shift.
        /// Out-of-range indexes give false.
        /// </summary>
        public bool is_hard_input(int person, int day)
        {
            if (members.Count > person && members[person].Count > day && members[person][day].level == 0 && members[person][day].shift.Length >= 1)
            {
                return true;
            }
            return false;
        }
        public History get_history() { return history; }
        public void set_history(History H) { history = H; }

        public void check_constraint(int person, int day)
        {
            
        }

        /// <summary>
        /// Merges the solver history into the local one, keeping locked local entries, then
        /// rebuilds members from the merged result.
        /// </summary>
        public void receive_from_solution(singleA SingleA, History sol)
        {
            sol.set_history(history);
            update(SingleA);
        }


        /// <summary>
        /// Produces three XML sections. FixedAssignments covers cells with level 0 or less and a
        /// non-empty shift. ShiftOnRequests covers cells with level 1 or more. ShiftOffRequests is
        /// expanded from shift-aggregate requests. The row index is used as an index into the
        /// active persons list, so row order must follow that list.
        /// </summary>
        public string draw_xml(singleA SingleA)
        {
            string s = "<FixedAssignments>\r\n";
            int person = 0;
            List<ShiftLevelPD> pro_list = new List<ShiftLevelPD>();
            List<ShiftLevelPD> neg_list = new List<ShiftLevelPD>();

            foreach (List<ShiftLevel> Sl in members)
            {
                int day = 0;
                foreach(ShiftLevel SLL in Sl)
                {
                    if(SLL.level <= 0 && SLL.shift != "")
                    {
                        s += "<Employee><EmployeeID>";
                        List<string> L = SingleA.get_staff_properties().get_active_persons_list();
                        string k = L[person];
                        s += k;
                        s += "</EmployeeID><Assign>";
                        // Shifts that belong to an aggregate are written as ShiftGroup instead of
                        // Shift. In every shift field the code "Y" is written as "-".
                        if (SingleA.get_shift_aggregates().is_shift_aggregate_member(SLL.shift))
                        {
                            s += "<ShiftGroup>";
                            if (SLL.shift == "Y") { s += "-"; } else { s += SLL.shift; }
                            s += "</ShiftGroup>";
                        }
                        else
                        {
                            s += "<Shift>";
                            if (SLL.shift == "Y") { s += "-"; } else { s += SLL.shift; }
                            s += "</Shift>";
                        }

                        s += "<Day>";
                        s += day.ToString();
                        s += "</Day>";

                        s += "</Assign></Employee>\r\n";
                    }
                    ++day;
                }
                ++person;
            }
            s += "</FixedAssignments>\r\n";

            s += "<ShiftOnRequests>\r\n";

            pro_list = new List<ShiftLevelPD>();
            neg_list = new List<ShiftLevelPD>();

            person = 0;
            foreach (List<ShiftLevel> Sl in members)
            {
                int day = 0;
                foreach (ShiftLevel SLL in Sl)
                {
                    // Each request's weight comes from convert_to_weight("planned", level).
                    // Requests for aggregate shifts are not expanded here; they are queued into
                    // neg_list for negated aggregates or pro_list otherwise, and become ShiftOff
                    // entries below.
                    if (SLL.level >= 1 && SLL.shift != "")
                    {
                        s += "<ShiftOn weight=";
                        s += "\"";
                        int l = SingleA.convert_to_weight("planned", SLL.level);
                        s += l.ToString();
                        s += "\"";
                        s += ">";
                        if (SingleA.get_shift_aggregates().is_shift_aggregate_member(SLL.shift))
                        {
                            ShiftLevelPD SL = new ShiftLevelPD( SLL, person, day);
                            if (SingleA.get_shift_aggregates().is_shift_aggregate_member_op_not(SLL.shift))
                            {
                                neg_list.Add(SL);
                            }
                            else
                            {
                                pro_list.Add(SL);
                            }
                        }
                        else
                        {
                            s += "<Shift>";
                            if (SLL.shift == "Y") { s += "-"; } else { s += SLL.shift; }
                            s += "</Shift>";
                        }

                        List<string> L = SingleA.get_staff_properties().get_active_persons_list();
                        string k = L[person];
                        s += "<EmployeeID>";
                        s += k;
                        s += "</EmployeeID>";
                        s += "<Day>";
                        s += day.ToString();
                        s += "</Day>";
                        s += "</ShiftOn>\r\n";
                    }
                    ++day;
                }
                ++person;
            }
            s += "</ShiftOnRequests>\r\n";

            s += "<ShiftOffRequests>\r\n";
            // A negated aggregate request turns into one ShiftOff for each member shift, at the
            // request's weight. For example, an aggregate covering shifts A and B gives two
            // ShiftOff entries for that person and day.
            foreach (ShiftLevelPD SL in neg_list)
            {
                if(SL.SL.shift != "")
                {
                    foreach (string S in SingleA.get_shift_aggregates().get_shift_aggregate_shifts(SingleA, SL.SL.shift))
                    {
                        s += "<ShiftOff weight=";
                        s += "\"";
                        int l = SingleA.convert_to_weight("planned", SL.SL.level);
                        s += l.ToString();
                        s += "\"";
                        s += ">";
                        s += "<Shift>";
                        if (S == "Y") { s += "-"; } else { s += S; }
                        s += "</Shift>";

                        List<string> L = SingleA.get_staff_properties().get_active_persons_list();
                        person = SL.person;
                        string k = L[person];

                        s += "<EmployeeID>";
                        s += k;
                        s += "</EmployeeID>";

                        s += "<Day>";
                        s += SL.day.ToString();
                        s += "</Day>";
                        s += "</ShiftOff>\r\n";
                    }
                }
            }
            // A positive aggregate request turns into a ShiftOff for every active shift outside
            // the aggregate's domain, except "Y". For example, with active shifts A, B, C and Y
            // and a domain of {A}, ShiftOff entries are written for B and C.
            List<string> shiftlist = SingleA.get_active_shift_list();
            foreach (ShiftLevelPD SL in pro_list)
            {
                if(SL.SL.shift != "") {
                    List<string> domain = SingleA.get_shift_aggregates().get_shift_aggregate_shifts(SingleA, SL.SL.shift);
                    foreach (string S in shiftlist)
                    {
                        bool exists = false;
                        foreach (string D in domain)
                        {
                            if (S == D) { exists = true; }
                        }
                        if (!exists && S != "Y")
                        {
                            s += "<ShiftOff weight=";
                            s += "\"";
                            int l = SingleA.convert_to_weight("planned", SL.SL.level);
                            s += l.ToString();
                            s += "\"";
                            s += ">";
                            s += "<Shift>";
                            if (S == "Y") { s += "-"; } else { s += S; }
                            s += "</Shift>";

                            List<string> L = SingleA.get_staff_properties().get_active_persons_list();
                            person = SL.person;
                            string k = L[person];

                            s += "<EmployeeID>";
                            s += k;
                            s += "</EmployeeID>";

                            s += "<Day>";
                            s += SL.day.ToString();
                            s += "</Day>";
                            s += "</ShiftOff>\r\n";
                        }

                    }
                }
            }

            s += "</ShiftOffRequests>\r\n";

            return s;
        }

        /// <summary>
        /// For each distinct level of 1 or more found in the grid, makes sure map[level]["planned"]
        /// exists, setting it to 3 when missing. Existing values are left alone. Cells with level 0
        /// add nothing.
        /// </summary>
        public void get_solving_parameters(Dictionary<int, Dictionary<string,sw_int>>map)
        {
            foreach (List<ShiftLevel> L in members)
            {
                foreach (ShiftLevel SL in L)
                {
                    if (SL.level >= 1)
                    {
                        if (map.ContainsKey(SL.level))
                        {
                            if (!map[SL.level].ContainsKey("planned")) { map[SL.level]["planned"] = new sw_int() { value = 3 }; }

                        }
                        else
                        {
                            map[SL.level] = new Dictionary<string, sw_int>();
                            map[SL.level]["planned"] = new sw_int() { value = 3 };
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds members as active staff rows by active day columns of default ShiftLevel, for
        /// example 5 staff by 30 days. The History is not touched.
        /// </summary>
        public override void initialize(singleA SingleA, ResourceManager rm)
        {
            members.Clear();

            int mx = SingleA.get_active_days();
            int par = SingleA.get_active_staffs();
            for (int j = 0; j < par; j++)
            {
                List<ShiftLevel> L = new List<ShiftLevel>();
                for (int i = 0; i < mx; i++)
                {
                    L.Add(new ShiftLevel());
                }
                members.Add(L);
            }
        }

        /// <summary>
        /// Takes mem as the grid by reference and writes each cell into history under the person's
        /// name and the day's date, matched by position. Cells beyond a short row are skipped. A
        /// history slot that is already locked keeps its value, so the grid and the history can
        /// differ afterwards.
        /// </summary>
        public void set_members(singleA SingleA, List<List<ShiftLevel>> mem)
        {
            members = mem;
            List<DateTime> L = SingleA.get_alldays_list();
            List<string> L2 = SingleA.get_active_persons_list();

            int person = 0;
            foreach (string s in L2)
            {
                int mx = 0;
                foreach (DateTime DT in L)
                {
                    if (members.Count > person && members[person].Count > mx)
                    {
                        history.set_history(s, DT, members[person][mx]);
                    }
                    ++mx;
                }
                ++person;
            }
        }

        /// <summary>
        /// Rebuilds the grid from history over the current active persons and days. Slots with no
        /// data or an empty shift become new default cells. The other cells are the same objects
        /// the history holds, so editing one changes the other.
        /// </summary>
        public void update(singleA SingleA)
        {
            List<DateTime> L = SingleA.get_alldays_list();
            List<string> L2 = SingleA.get_active_persons_list();
            members = new List<List<ShiftLevel>>();

            int i = 0;
            foreach (string s in L2)
            {
                List<ShiftLevel> SL = new List<ShiftLevel>();

                int mx = 0;
                foreach(DateTime DT in L)
                {
                    if (history.has_data(s, DT))
                    {
                        SL.Add(history.get_data(s, DT));                         
                    }
                    else
                    {
                        SL.Add(new ShiftLevel());
                    }
                    ++mx;
                }
                members.Add(SL);
                ++i;
            }
        }

        /// <summary>
        /// Copies a_ix from each input cell into the matching cell of Sol, but only where both hold
        /// the same shift code and the input a_ix is not negative. Sol must be at least as large as
        /// members.
        /// </summary>
        public void label_conversion(List<List<ShiftLevel>> Sol)
        {
            int person = 0;
            foreach (List<ShiftLevel> SL in members)
            {
                int day = 0;
                foreach (ShiftLevel SLL in SL)
                {
                    if (Sol[person][day].shift == SLL.shift && SLL.a_ix >= 0) { Sol[person][day].a_ix = SLL.a_ix; }
                    ++day;
                }
                ++person;
            }
        }
    }

    /// <summary>
    /// Phase-based version of schedules. Each row holds days times shift phases slots, and
    /// days_property1 keeps per-task max and min tables indexed by slot.
    /// </summary>
    [System.Serializable()]
    public class task_schedules : BaseClass
    {

        public string name = "TaskSchedules";
        /// <summary>
        /// Each entry carries a task_name and a Dic of tables keyed by a property string. Slot
        /// index equals day times phases per day plus phase.
        /// </summary>
        public List<string_string2_list> days_property1 = new List<string_string2_list>();

        public List<List<ShiftLevel>> members = new List<List<ShiftLevel>>();
        private List<Dictionary<string, List<string2>>> days_property = new List<Dictionary<string, List<string2>>>();

        private History history = new History();

        public task_schedules()
        {
        }

        /// <summary>
        /// Checks the max and min limits of each task table. On the first failure, x is the failing
        /// slot; for example, with 3 phases per day, x = 7 gives day 2, phase 1. The message names
        /// that day and phase, and false is returned. With zero phases per day, the method returns
        /// true before dividing.
        /// </summary>
        public bool eval_macro(singleA SingleA, ResourceManager rm)
        {
            foreach (string_string2_list SS in days_property1)
            {
                string task_name = SS.task_name;
                string obj = "";
                int x = 0;
                if (SS.check_max_min(ref x, ref obj) == false)
                {
                    int len_phase = SingleA.get_shift_phases_per_day();
                    if (len_phase == 0) { return true; }
                    int days = x / len_phase;
                    int phase = x % len_phase;

                    List<DateTime> DTA = SingleA.get_alldays_list();
                    MessageBox.Show(rm.GetString("invalidmaxmin") + task_name + " " + obj + DTA[days].ToString() + " phase:" + phase.ToString());
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The slot is phases per day times day plus the phase number; for example, 3 phases, day 2
        /// and phase 1 give slot 7. The first table that accepts max_str answers, and "" is
        /// returned when none does. This uses get_phases_per_day, whereas the tables are sized with
        /// get_shift_phases_per_day.
        /// </summary>
        public string get_key_value_max(singleA SingeleA, int day, string phase_str, string max_str, string staff_property_str)
        {
            int ph = SingeleA.get_phases_per_day();
            int x = SingeleA.get_phase_no(phase_str);

            for (int i = 0; i < days_property1.Count; ++i)
            {
                if (days_property1[i].check_max_str(max_str))
                {
                    return days_property1[i].get_max(staff_property_str, ph * day + x);
                }
            }
            return "";
        }

        public string get_key_value_min(singleA SingeleA, int day, string phase_str, string min_str, string staff_property_str)
        {
            int ph = SingeleA.get_phases_per_day();
            int x = SingeleA.get_phase_no(phase_str);
            for (int i = 0; i < days_property1.Count; ++i)
            {
                if (days_property1[i].check_min_str(min_str))
                {
                    return days_property1[i].get_min(staff_property_str, ph * day + x);
                }
            }
            return "";
        }

        /// <summary>
        /// Adds one choice per task for each non-empty key in its tables. For example, task "T"
        /// with key "A" adds "TA_max" when max is true and "TA_min" otherwise.
        /// </summary>
        public void add_column_choises( System.Collections.Specialized.StringCollection sc, bool max)
        {
            foreach(string_string2_list T in days_property1)
            {
                foreach(string st in T.Dic.Keys)
                {
                    if(st.Length >= 1)
                    {
                        if (max)
                        {
                            sc.Add(T.task_name + st + "_max");
                        }
                        else
                        {
                            sc.Add(T.task_name + st + "_min");
                        }
                    }
                }
            }
        }    

        /// <summary>
        /// The string must contain the matching suffix and be accepted by at least one task table;
        /// both conditions are needed for true.
        /// </summary>
        public bool is_positive_integer_dayphase_type(string s, bool max)
        {
            if (max)
            {
                if (!s.Contains("_max"))
                {
                    return false;
                }
                for (int i = 0; i < days_property1.Count; ++i)
                {
                    if (days_property1[i].check_max_str(s))
                    {
                        return true;
                    }
                }
                return false;
            }
            else
            {
                if (!s.Contains("_min"))
                {
                    return false;
                }
                for (int i = 0; i < days_property1.Count; ++i)
                {
                    if (days_property1[i].check_min_str(s))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Recreates the task tables as a single default table when the list is null. A list that
        /// exists is left as is.
        /// </summary>
        public void maintenance(singleA SingleA)
        {

            if (days_property1 == null)
            {
                days_property1 = new List<string_string2_list>();
                days_property1_initialize(SingleA);
            }
        }


        /// <summary>
        /// Appends one table with an empty task name and an empty key. It holds one empty string2
        /// pair per slot, for example 30 days times 2 phases gives 60 pairs.
        /// </summary>
        private void days_property1_initialize(singleA SingleA)
        {
            int days = SingleA.get_active_days();
            int ph = SingleA.get_shift_phases_per_day();
            int L = days * ph;

            List<string2> S = new List<string2>();
            for (int i = 0; i < L; ++i)
            {
                S.Add(new string2("", ""));
            }

            Dictionary<string, List<string2>> ST = new Dictionary<string, List<string2>>();
            ST[""] = S;
            days_property1.Add(new string_string2_list("", ST));
        }

        /// <summary>
        /// Stores the given list itself, so later changes by the caller affect this object.
        /// </summary>
        public void set_days_property(List<string_string2_list> days_property_)
        {
            days_property1 = days_property_;
        }

        public History get_history() { return history; }

        public void set_history(History H) { history = H; }

        public void receive_from_solution(singleA SingleA, History sol)
        {
            sol.set_history(history);
            update(SingleA);
        }

        /// <summary>
        /// When the task settings ask for other names as phased task labels, a_ix is set from the
        /// phase position instead. Otherwise a_ix is copied from matching input cells, as in
        /// schedules.label_conversion.
        /// </summary>
        public void label_conversion(singleA SingleA, List<List<ShiftLevel>> Sol)
        {

            if (SingleA.get_task_objects().get_use_another_names_as_phased_task_label())
            {
                phase_label_conversion(SingleA, Sol);
                return;
            }
            int person = 0;
            foreach (List<ShiftLevel> SL in members)
            {
                int day = 0;
                foreach (ShiftLevel SLL in SL)
                {
                    if (Sol[person][day].shift == SLL.shift && SLL.a_ix >= 0) { Sol[person][day].a_ix = SLL.a_ix; }
                    ++day;
                }
                ++person;
            }
        }
        /// <summary>
        /// Walks Sol slot by slot with a phase counter that wraps at phases per day. The first
        /// phase of each day keeps its a_ix; later phases get phase minus 1. For example, with 3
        /// phases, slots 0, 1 and 2 become unchanged, 0 and 1. Here day counts slots, not calendar
        /// days.
        /// </summary>
        public void phase_label_conversion(singleA SingleA, List<List<ShiftLevel>> Sol)
        {
            int ind = SingleA.get_phases_per_day();
            int person = 0;
            foreach (List<ShiftLevel> SL in Sol)
            {
                int day = 0;
                int phase = 0;
                foreach (ShiftLevel SLL in SL)
                {
                    if (phase != 0)
                    {
                        Sol[person][day].a_ix = phase - 1;
                    }

                    ++phase;
                    if (phase == ind)
                    {
                        phase = 0;
                    }
                    ++day;
                }
                ++person;
            }
        }
        /// <summary>
        /// Same level scan as schedules.get_solving_parameters, applied to the phase-slot grid.
        /// </summary>
        public void get_solving_parameters(Dictionary<int, Dictionary<string, sw_int>> map)
        {
            foreach (List<ShiftLevel> L in members)
            {
                foreach (ShiftLevel SL in L)
                {
                    if (SL.level >= 1)
                    {
                        if (map.ContainsKey(SL.level))
                        {
                            if (!map[SL.level].ContainsKey("planned")) { map[SL.level]["planned"] = new sw_int() { value = 3 }; }

                        }
                        else
                        {
                            map[SL.level] = new Dictionary<string, sw_int>();
                            map[SL.level]["planned"] = new sw_int() { value = 3 };
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds active staff rows of days times shift phases slots each, then appends a default
        /// task table. days_property1 is not cleared, so a repeated call adds another table.
        /// </summary>
        public override void initialize(singleA SingleA, ResourceManager rm)
        {
            members.Clear();
            int days = SingleA.get_active_days();
            int ph = SingleA.get_shift_phases_per_day();
            int L = days * ph;
            int par = SingleA.get_active_staffs();
            for (int j = 0; j < par; j++)
            {
                List<ShiftLevel> SL = new List<ShiftLevel>();
                for (int i = 0; i < L; i++)
                {
                    SL.Add(new ShiftLevel());
                }
                members.Add(SL);
            }
            days_property1_initialize(SingleA);
        }

        // task_scheduleというclassの中にmembersはある
        // merembers[i][j]は、i番目のpersonの、j番目のdayと考える  

        public void set_members(singleA SingleA, List<List<ShiftLevel>> mem)
        {
            // Writes each slot into history under the person's name and that slot's DateTime from
            // get_allday_phases_list. Rows are indexed with no count check, so mem needs a row for
            // every active person. Locked history slots keep their values.
            members = mem;
            List<DateTime> L = SingleA.get_allday_phases_list();
            List<string> L2 = SingleA.get_active_persons_list();

            int person = 0;
            foreach (string p in L2)
            {
                int day = 0;
                foreach (DateTime DT in L)
                {
                    if (members[person].Count > day)
                    {
                        history.set_history(p, DT, members[person][day]);
                    }
                    ++day;
                }
                ++person;
            }
        }

        /// <summary>
        /// Rebuilds the phase-slot grid from history for the current active persons and slot dates.
        /// Slots with no data or an empty shift become new defaults, and the other cells share
        /// their objects with the history.
        /// </summary>
        public void update(singleA SingleA)
        {
            List<DateTime> DTL = SingleA.get_allday_phases_list();
            List<string> L2 = SingleA.get_active_persons_list();
            int ph = SingleA.get_phases_per_day();
            members = new List<List<ShiftLevel>>();

            int i = 0;
            foreach (string s in L2)
            {
                List<ShiftLevel> SL = new List<ShiftLevel>();

                int mx = 0; int phase = 0;
                foreach (DateTime DT in DTL)
                {
                    if (history.has_data(s, DT))
                    {
                        ShiftLevel L = history.get_data(s, DT);

                        SL.Add(L);
                    }
                    else
                    {
                        SL.Add(new ShiftLevel());
                    }
                    ++mx; ++phase;
                    if (phase == ph) { phase = 0; }
                }
                members.Add(SL);
                ++i;
            }
        }
    }
}
