/*
 * Holds one scheduling project as a single serializable object graph: dates, shifts, phases,
 * tasks, staff, groups, constraints, solving parameters, solutions and schedules, each kept in its
 * own component object. Almost every method either forwards to one component or joins the results
 * of several, such as building dropdown lists or resolving a name to sets of days, persons or
 * shifts. A new project is built by the constructor and then filled by initialize(rm). A loaded
 * one is repaired by maintenance_after_deserialized(rm). Components get this object passed back
 * into many calls, so they can reach their siblings through the getters here.
 */
using System;
using System.Collections.Specialized;
using System.Drawing;
using Syncfusion.XlsIO;
using System.Collections.Generic;
using System.Resources;


namespace WindowsFormsApplication1
{
    /// <summary>
    /// Serializable so that saving a project writes this object and every component reachable from
    /// its fields in one graph; each component type must also be serializable for that to succeed.
    /// </summary>
    [Serializable()]
    public class singleA
    {
        /// <summary>
        /// Copied into major_version by update_version; together with Solver_version it is the
        /// version the running program stamps on a project.
        /// </summary>
        public const int soft_version = 108;
        public const int Solver_version = 108;
        /// <summary>
        /// Component fields; the constructor creates each one empty, and initialize or
        /// maintenance_after_deserialized fills or repairs them.
        /// </summary>
        public shift_objects SO;
        public date_objects DO;
        public date_aggregates DA;
        public shift_aggregates SA;
        public phases PA;
        public task_aggregates TAA;
        public task_objects TO;
        public phase_objects PO;
        public phase_object_aggregates POA;
        public excel_import_pages EIP;
        public group_properties GP;
        public group_aggregates GA;
        public staff_properties SP;
        public column_constraints CC;
        public row_constraints RC;
        public solving_parameters SolP;
        public solutions Sol;
        public schedules Sch;
        public task_schedules TSch;
        public pair_constraints PIC;
        /// <summary>
        /// Private and reached through get_macros, which recreates it on demand if it is null.
        /// </summary>
        macros MA = new macros();
        /// <summary>
        /// Per-project version numbers; update_version overwrites major_version and solver_version
        /// from the constants, while sub_version keeps whatever value it already has.
        /// </summary>
        public int major_version = soft_version;
        public int sub_version = 100;
        public int solver_version = 101;
        /// <summary>
        /// These strings start empty rather than null, and maintenance_after_deserialized resets
        /// them to empty if a loaded project holds null.
        /// </summary>
        public string user_class = "";
        public string user_id = "";
        public string eval_id = "";
        public string ProjectName = "";


        /// <summary>
        /// Only allocates every component, with macros coming from its field initializer; nothing
        /// is initialized here, so initialize(rm) must run before the project is used.
        /// </summary>
        public singleA()
        {
            SO = new shift_objects();
            DO = new date_objects();
            DA = new date_aggregates();
            SA = new shift_aggregates();
            PA = new phases();
            TAA = new task_aggregates();
            EIP = new excel_import_pages();
            TO = new task_objects();
            PO = new phase_objects();
            POA = new phase_object_aggregates();
            GP = new group_properties();
            GA = new group_aggregates();
            SP = new staff_properties();
            CC = new column_constraints();
            RC = new row_constraints();
            SolP = new solving_parameters();
            Sol = new solutions();
            Sch = new schedules();
            TSch = new task_schedules();
            PIC = new pair_constraints();
        }

        /// <summary>
        /// Maps a soft-constraint level to a screen color: 0 and 7 give Black, 1 to 6 run Orange,
        /// Yellow, LightGreen, Green, LightBlue, Blue, and any other value, for example 8 or -1,
        /// falls through to White.
        /// </summary>
        public Color Get_level_color(int level)
        {
            switch (level)
            {
                case 0:
                    return Color.Black;
                case 1:
                    return Color.Orange;
                case 2:
                    return Color.Yellow;
                case 3:
                    return Color.LightGreen;
                case 4:
                    return Color.Green;
                case 5:
                    return Color.LightBlue;
                case 6:
                    return Color.Blue;
                case 7:
                    return Color.Black;
            }
            return Color.White;

        }

        /// <summary>
        /// Excel counterpart of Get_level_color for the same levels, using XlsIO known colors; here
        /// level 7 gives Dark_blue, and any level outside 0 to 7 gives White.
        /// </summary>
        public ExcelKnownColors get_level_color(int level)
        {
            switch (level)
            {
                case 0:
                    return ExcelKnownColors.Black;
                case 1:
                    return ExcelKnownColors.Orange;
                case 2:
                    return ExcelKnownColors.Yellow;
                case 3:
                    return ExcelKnownColors.Bright_green;
                case 4:
                    return ExcelKnownColors.Green;
                case 5:
                    return ExcelKnownColors.Light_blue;
                case 6:
                    return ExcelKnownColors.Blue;
                case 7:
                    return ExcelKnownColors.Dark_blue;
            }
            return ExcelKnownColors.White;

        }

        /// <summary>
        /// Replaces the phase set and then re-initializes the task schedules; initialize receives
        /// this, so it sees the new phases only because the assignment runs first.
        /// </summary>
        public void set_phases(phases ph, ResourceManager rm)
        {
            PA = ph;
            TSch.initialize(this, rm);

        }

        public void add_python(string cstr)
        {
            get_solving_parameters().add_python(cstr);
        }


        /// <summary>
        /// Looks up the label among primitive shifts first; an empty result counts as not found and
        /// the shift aggregates are asked instead.
        /// </summary>
        public string get_label(ShiftLevel SL)
        {
            string s = SO.get_label(SL);
            if (s == "")
            {
                return SA.get_label(SL);
            }
            return s;

        }

        public bool python_enabled()
        {
            return SolP.python_enabled();
        }
        /// <summary>
        /// Classifies a constraint name by trying each owner in a fixed order: column constraints,
        /// row constraints, pair constraints, the two schedule prefixes, then the solving
        /// parameters. The first owner that accepts it wins and sets t, and the delegates fill
        /// gr_name and no. Returns false only when no owner accepts the name; in that case the ref
        /// arguments keep whatever the delegates left in them.
        /// </summary>
        public bool check_constraint(string s, string xday, string xu_day, ref string gr_name, ref int no, ref macro.Type t, ref int person, ref int day)
        {
            bool res = true;

            // Column constraints are tried first, so a name they accept is never passed to the row
            // or pair checks.
            if (CC.check_constraint(s, ref gr_name, ref no))
            {
                t = macro.Type.COLUMN;


            }
            else if (RC.check_constraint(s, ref gr_name, ref no, ref t))
            {
                t = macro.Type.ROW;
            }
            else if (PIC.check_constraint(s, ref gr_name, ref no, ref t))
            {
                t = macro.Type.PAIR;
            }

            else if (s.Contains("予定制約.") && !s.Contains("タスク予定制約."))
            {
                // Removing the prefix leaves the person's name, which is resolved to a person
                // number; the xday string is resolved to a day number.
                string orgnanme = s.Replace("予定制約.", "");
                person = SP.get_persons_no(orgnanme, true);
                day = DO.get_date_num(xday);
                t = macro.Type.SCHEDULE_SHIFT;
            }
            else if (s.Contains("タスク予定制約."))
            {
                string orgnanme = s.Replace("タスク予定制約.", "");
                person = SP.get_persons_no(orgnanme, true);
                day = DO.get_date_num(xday);
                t = macro.Type.SCHEDULE_TASK;
            }


            else if (SolP.check_constraint(s, ref gr_name, ref t))
            {

            }
            else
            {
                res = false;
            }
            return res;
        }

        /// <summary>
        /// Forwards to the solving parameters, which turn a key and level into a numeric weight.
        /// </summary>
        public int convert_to_weight(string key, int level)
        {
            return SolP.convert_to_weight(key, level);
        }

        public bool has_row_constraint_group(string gname)
        {
            return RC.has_row_constraint_group(gname);
        }


        /// <summary>
        /// Builds the whole project as an XML SchedulingPeriod document by joining each component's
        /// fragment in a fixed order: start and end dates, groups, group aggregates, shifts, shift
        /// aggregates, row constraints, staff, column constraints and schedules.
        /// </summary>
        public string draw_xml()
        {
            string xml = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\r\n";
            xml += "<?cocoon-format type=\"text/xml\"?>\r\n";
            xml += "<SchedulingPeriod >\r\n";
            xml += "" + DO.draw_start_xml();
            xml += "" + DO.draw_end_xml();
            xml += "" + GP.draw_xml();
            xml += "" + GA.draw_xml();
            xml += "" + SO.draw_xml();
            xml += "" + SA.draw_xml(this);
            xml += "" + RC.draw_xml(this);
            xml += "" + this.SP.draw_xml(this);
            xml += "" + this.CC.draw_xml(this);
            xml += "" + this.Sch.draw_xml(this);
            xml += "</SchedulingPeriod>";

            // Swaps certain Japanese labels for short ASCII tokens after the XML is built. Longer
            // labels are replaced before the shorter labels they contain: the label mapped to
            // SubNurse before the one mapped to Nurse, and the two longer staff labels before the
            // bare staff label. Reversing that order would replace the inner word first and leave
            // part of the longer label behind.
            string ca = xml.Replace("日勤", "D");
            ca = ca.Replace("全スタッフ", "ALL");
            ca = ca.Replace("スタッフ名", "Staff_");
            ca = ca.Replace("准看護師", "SubNurse");
            ca = ca.Replace("看護師", "Nurse");
            ca = ca.Replace("スタッフ", "Staff");
            ca = ca.Replace("公休", "R");
            ca = ca.Replace("入り", "I");
            ca = ca.Replace("明け", "A");

            return ca;
        }

        /// <summary>
        /// Called to stamp the project with the running program's version constants; sub_version is
        /// left unchanged.
        /// </summary>
        public void update_version()
        {
            major_version = soft_version;
            solver_version = Solver_version;
        }

        public void set_projectname(string s)
        {
            ProjectName = s;
        }
        /// <summary>
        /// Repairs a project after it has been deserialized: null strings become empty, and each
        /// component that is null is created and initialized. Several components that do exist get
        /// their maintenance method called instead. Without this, later calls on a missing
        /// component would throw NullReferenceException.
        /// </summary>
        public void maintenance_after_deserialized(ResourceManager rm)
        {
            if (this.user_class == null)
            {
                this.user_class = "";
            }
            if (this.user_id == null)
            {
                this.user_id = "";
            }
            if (this.eval_id == null)
            {
                this.eval_id = "";
            }
            if (this.ProjectName == null)
            {
                this.ProjectName = "";
            }
            if (this.SO == null)
            {
                this.SO = new shift_objects();
                SO.initialize(this, rm);
            }
            if (this.DO == null)
            {
                this.DO = new date_objects();
                DO.initialize(this, rm);
            }
            if (this.DA == null)
            {
                this.DA = new date_aggregates();
                DA.initialize(this, rm);
            }
            else if (DA.members == null)
            {
                DA.initialize(this, rm);
            }
            if (this.SA == null)
            {
                this.SA = new shift_aggregates();
                SA.initialize(this, rm);
            }
            // An existing phase set is maintained rather than rebuilt, so its phase definitions
            // are kept.
            if (this.PA == null)
            {
                this.PA = new phases();
                PA.initialize(this, rm);


            }
            else
            {
                PA.maintenance(this);
            }
            if (this.TAA == null)
            {
                this.TAA = new task_aggregates();
                TAA.initialize(this, rm);
            }
            if (this.EIP == null)
            {
                this.EIP = new excel_import_pages();
                EIP.initialize(this, rm);
            }
            else
            {
                EIP.maintenance(this, rm);
            }
            if (this.TO == null)
            {
                this.TO = new task_objects();
                TO.initialize(this, rm);
            }
            else
            {
                TO.maintenance(this, rm);
            }
            if (this.PO == null)
            {
                this.PO = new phase_objects();
                PO.initialize(this, rm);
            }
            if (this.POA == null)
            {
                this.POA = new phase_object_aggregates();
                POA.initialize(this, rm);
            }
            // Second DA check: DA is non-null by now, so this branch always runs maintenance,
            // after the earlier initialize if one happened.
            if (this.DA == null)
            {
                this.DA = new date_aggregates();
                DA.initialize(this, rm);
            }
            else
            {
                DA.maintenance(this);
            }
            if (this.GP == null)
            {
                this.GP = new group_properties();
                GP.initialize(this, rm);
            }
            if (this.GA == null)
            {
                this.GA = new group_aggregates();
                GA.initialize(this, rm);
            }
            if (this.SP == null)
            {
                this.SP = new staff_properties();
                SP.initialize(this, rm);
            }
            else
            {
                SP.maintenance(this);
            }
            if (this.CC == null)
            {
                this.CC = new column_constraints();
                CC.initialize(this, rm);
            }
            else
            {
                CC.maintenance(this);
            }
            if (this.RC == null)
            {
                this.RC = new row_constraints();
                RC.initialize(this, rm);
            }
            else
            {
                RC.maintenance(this);
            }
            if (this.SolP == null)
            {
                this.SolP = new solving_parameters();
                SolP.initialize(this, rm);
            }
            else
            {
                SolP.maintenance(this);
            }
            if (this.Sol == null)
            {
                this.Sol = new solutions();
                Sol.initialize(this, rm);
            }
            else
            {
                Sol.maintenance(this);
            }
            // Existing schedules are kept as they are; unlike most components here, no maintenance
            // is called for them.
            if (this.Sch == null)
            {
                this.Sch = new schedules();
                Sch.initialize(this, rm);
            }

            if (this.TSch == null)
            {
                this.TSch = new task_schedules();
                TSch.initialize(this, rm);
            }
            else
            {
                TSch.maintenance(this);
            }
            if (this.PIC == null)
            {
                this.PIC = new pair_constraints();
                PIC.initialize(this, rm);
            }
            else
            {
                PIC.maintenance(this);
            }
            // Restores the private macros object, which deserialization can leave null; get_macros
            // also guards against this.
            if (this.MA == null)
            {
                this.MA = new macros();
                MA.initialize(this, rm);
            }
        }

        /// <summary>
        /// Empties both the shift and task solution lists; other solution state and all settings
        /// stay.
        /// </summary>
        public void clear_solutions()
        {
            Sol.members.Clear();
            Sol.members_task.Clear();
        }

        /// <summary>
        /// Evaluates the macros of date aggregates, row, column and pair constraints, and task
        /// schedules, in that order. The &amp;= operator does not short-circuit, so every component
        /// is still evaluated after an earlier one fails. The result is true only if all five
        /// succeed.
        /// </summary>
        public bool eval_macro(ResourceManager rm)
        {

            bool b = true;
            b &= DA.eval_macro(this, rm);
            b &= RC.eval_macro(this, rm);
            b &= CC.eval_macro(this, rm);
            b &= PIC.eval_macro(this, rm);
            b &= TSch.eval_macro(this, rm);

            return b;
        }
        public void delete_column_group(int page)
        {
            get_column_constraints().delete_column_group(page);
        }

        /// <summary>
        /// A project counts as having tasks once at least one phase per day is defined;
        /// get_phase_mode uses the same test.
        /// </summary>
        public bool has_task()
        {
            if (get_shift_phases_per_day() >= 1)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Picks the display label: a non-empty Label is used as given; otherwise task_def is used,
        /// cut to its first three characters if it is longer. For example, "ABCDE" with an empty
        /// Label gives "ABC", and "AB" stays "AB".
        /// </summary>
        public void add_task_variable(string task_def, string color, string Label, bool auto = true)
        {
            string label2 = task_def;
            if (Label.Length != 0)
            {
                label2 = Label;
            }
            else if (label2.Length > 3)
            {
                label2 = label2.Substring(0, 3);
            }
            get_task_objects().add_member(new task_object(true, task_def, color, label2, auto));
        }


        /// <summary>
        /// A null phase set gives an empty list rather than an exception; has_phase and
        /// get_shift_phases_per_day guard PA the same way.
        /// </summary>
        public List<string> get_phase_color_list()
        {
            if (PA == null)
            {
                return new List<string>();
            }
            return PA.get_phase_color_list();
        }

        public bool has_phase(string shift)
        {
            if (PA == null) return false;
            return PA.has_phase(shift);

        }

        public string get_shift_color(string shift)
        {
            return SO.get_shift_color(shift);
        }
        public string get_task_color(string shift)
        {
            return TO.get_task_color(shift);
        }
        public string get_shift_color(ShiftLevel SL)
        {
            return SO.get_shift_color(SL);
        }

        public bool get_phase_mode()
        {
            if (get_shift_phases_per_day() >= 1)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Resolves a task name to a set of task indices. A primitive task gives a set with its own
        /// index, or an empty set if the index is negative. Any other name is resolved as a task
        /// aggregate.
        /// </summary>
        public SortedSet<int> get_sorted_set(string s)
        {
            if (TO.has_task(s))
            {
                int no = TO.get_item(s);
                SortedSet<int> ss = new SortedSet<int>();
                if (no >= 0)
                {
                    ss.Add(no);
                }
                return ss;
            }
            return TAA.get_soreted_set(this, s);
        }

        /// <summary>
        /// Forwards to the phase objects, which build their sorted sets from the current project.
        /// </summary>
        public void set_sorred_set()
        {
            PO.set_sorted_set(this);
        }

        /// <summary>
        /// True when the name is either a phase object or a phase object aggregate.
        /// </summary>
        public bool is_phased_objects(string s)
        {
            if (PO.has_phase_object(s)) return true;
            if (POA.has_phase_object_aggregate(s)) return true;
            return false;
        }

        public bool is_positive_integer_group_type(string s)
        {
            return GP.is_positive_integer_group_type(s);
        }

        public bool is_positive_integer_dayphase_type(string s, bool max)
        {
            return TSch.is_positive_integer_dayphase_type(s, max);
        }

        /// <summary>
        /// Checks the name against the phase objects first and then the phase object aggregates.
        /// Only the aggregate check also receives sarray. A name that is neither returns false, and
        /// the ref counters are left unchanged.
        /// </summary>
        public bool phase_match_check(string s, int person, int day, List<List<ShiftLevel>> sarray, List<List<ShiftLevel>> rarray, ref int num_cnt_, ref int work_hours)
        {
            if (PO.has_phase_object(s))
            {
                return PO.phase_match_check(this, s, person, day, rarray, ref num_cnt_, ref work_hours);
            }
            if (POA.has_phase_object_aggregate(s))
            {
                return POA.phase_match_check(this, s, person, day, sarray, rarray, ref num_cnt_, ref work_hours);
            }
            return false;

        }

        /// <summary>
        /// Zero when no phase set exists; this zero is what has_task, get_phase_mode and
        /// get_active_columns use to tell shift-only projects from phased ones.
        /// </summary>
        public int get_shift_phases_per_day()
        {
            if (PA == null)
            {
                return 0;
            }
            else
            {
                return PA.get_phases_per_day();
            }
        }

        /// <summary>
        /// Clears the list and refills it with selectable items for the given use; with add_empty,
        /// a blank item with number -1 and color White comes first. Schedule input and row shift
        /// constraints get shift and phase items. A solution list in a project without tasks gets
        /// the same items. Every other case falls through to the task items below the switch.
        /// </summary>
        public void make_label_tag_class(List<label_tag_class> list, bool add_empty, label_tag_class.Type type = label_tag_class.Type.SCHEDULE_INPUT)
        {
            list.Clear();
            if (add_empty)
            {
                label_tag_class ltc = new label_tag_class("", -1, "", "White", false);
                list.Add(ltc);
            }

            switch (type)
            {
                case label_tag_class.Type.SCHEDULE_INPUT:
                case label_tag_class.Type.ROW_SHIFT_CONSTRAINT:
                    {
                        get_shift_objects().make_label_tag_class(list);
                        get_shift_aggregates().make_label_tag_class(list);
                        get_phase_objects().make_label_tag_class(list);
                        get_phase_object_aggregates().make_label_tag_class(list);


                        return;

                    }

                default:
                    {
                        // Breaking here sends a solution list in a task project, and every type
                        // not named above, on to the task section.
                        if (has_task() || type != label_tag_class.Type.SOLUTION)
                        {
                            break;
                        }
                        get_shift_objects().make_label_tag_class(list);
                        get_shift_aggregates().make_label_tag_class(list);
                        get_phase_objects().make_label_tag_class(list);
                        get_phase_object_aggregates().make_label_tag_class(list);
                        return;

                    }
            }


            // Phase and row phase constraints list tasks and task aggregates. A task solution
            // lists only primitive tasks, with the extra false argument. Every other type also
            // gets tasks and aggregates.
            if (type == label_tag_class.Type.PHASE_CONSTRAINT || type == label_tag_class.Type.ROW_PHASE_CONSTRAINT)
            {
                get_task_objects().make_label_tag_class(list);
                get_task_aggregates().make_label_tag_class(list);

            }
            else if (type == label_tag_class.Type.SOLUTION_TASK)
            {
                get_task_objects().make_label_tag_class(list, false);
                return;
            }
            else
            {
                get_task_objects().make_label_tag_class(list);
                get_task_aggregates().make_label_tag_class(list);
            }

        }


        /// <summary>
        /// Adds a constraint page at the given position; the row and pair versions below do the
        /// same for their constraint kinds, with phase mode off by default.
        /// </summary>
        public column_constraints_group insert_column_group(int page, ResourceManager rm, bool phase_mode_)
        {
            return get_column_constraints().insert_column_page(page, rm, phase_mode_);
        }
        public row_constraints_group insert_row_group(int page, ResourceManager rm, bool phase_mode = false)
        {
            return get_row_constraints().insert_row_page(page, rm, phase_mode);
        }

        public pair_constraints_group insert_pair_group(int page, ResourceManager rm, bool phase_mode = false)
        {
            return get_pair_constraints().insert_pair_page(page, rm, phase_mode);
        }

        public List<string> get_active_phase_defs(string shift_name)
        {
            return PA.get_active_phase_defs(shift_name);
        }

        /// <summary>
        /// Builds the list of date names. An automatic-this-month entry, when given, takes the
        /// first slot in place of the blank one. Date objects come next, then date aggregates.
        /// </summary>
        public StringCollection get_active_day_collections(bool add_empty, string add_automatic_this_month = "")
        {
            StringCollection SC = new StringCollection();
            if (add_automatic_this_month != "")
            {
                SC.Add(add_automatic_this_month);
            }
            else if (add_empty)
            {
                SC.Add("");
            }
            get_date_objects().get_active_day_collections(SC);
            get_date_aggregates().get_active_day_collections(SC);

            // With neither a blank nor an automatic entry, the object named ThisMonth is swapped
            // into the first slot. For example, ["A", "B", "ThisMonth"] becomes ["ThisMonth", "B",
            // "A"]. The loop stops after the swap, so the collection is no longer being enumerated
            // when it has changed.
            if (!add_empty && add_automatic_this_month == "")
            {
                date_object dO = get_date_objects().get_date_object_by_name("ThisMonth");
                int cnt = 0;
                foreach (string s in SC)
                {
                    if (dO.def_name == s)
                    {
                        SC[cnt] = SC[0];
                        SC[0] = dO.def_name;
                        break;
                    }
                    cnt++;
                }


            }
            return SC;
        }

        /// <summary>
        /// Group names, optionally after a blank entry and the resource string for "comment", in
        /// that order.
        /// </summary>
        public StringCollection get_active_group_collections(ResourceManager rm, bool add_comment, bool add_empty)
        {
            StringCollection SC = new StringCollection();
            if (add_empty)
            {
                SC.Add("");
            }
            if (add_comment)
            {
                SC.Add(rm.GetString("comment"));
            }

            get_group_properties().get_active_group_collections(SC);

            return SC;
        }
        /// <summary>
        /// Only primitive shifts, without shift aggregates; get_active_shift_collections below adds
        /// the aggregates as well.
        /// </summary>
        public StringCollection get_primitive_shift_collections(bool add_empty)
        {
            StringCollection SC = new StringCollection();
            if (add_empty)
            {
                SC.Add("");
            }


            get_shift_objects().get_active_shift_collections(SC);
            return SC;
        }
        public StringCollection get_primitive_task_collections(bool add_empty)
        {
            StringCollection SC = new StringCollection();
            if (add_empty)
            {
                SC.Add("");
            }


            get_task_objects().get_active_task_collections(SC);
            return SC;
        }

        /// <summary>
        /// Primitive tasks followed by task aggregates; get_primitive_task_collections returns only
        /// the first part.
        /// </summary>
        public StringCollection get_active_task_collections(bool add_empty)
        {
            StringCollection SC = new StringCollection();
            if (add_empty)
            {
                SC.Add("");
            }

            get_task_objects().get_active_task_collections(SC);
            get_task_aggregates().get_active_phase_collections(SC);
            return SC;
        }
        public StringCollection get_active_phase_object_collections(bool add_empty)
        {
            StringCollection SC = new StringCollection();
            if (add_empty)
            {
                SC.Add("");
            }

            PO.get_active_phase_object_collections(SC);
            return SC;
        }

        public StringCollection get_active_phase_object_and_shift_collections(bool add_empty)
        {
            StringCollection SC = new StringCollection();
            if (add_empty)
            {
                SC.Add("");
            }

            PO.get_active_phase_object_collections(SC);
            get_shift_objects().get_active_shift_collections(SC);
            return SC;
        }
        public int get_phases_per_day()
        {
            return PA.get_phases_per_day();
        }
        /// <summary>
        /// Copies the phase definitions into a StringCollection, optionally after a blank entry.
        /// </summary>
        public StringCollection get_phase_primitive_collections(bool add_empty)
        {
            List<string> PC = PA.get_active_phase_defs();
            StringCollection SC = new StringCollection();
            if (add_empty)
            {
                SC.Add("");
            }
            foreach (string s in PC)
            {
                SC.Add(s);
            }
            return SC;
        }

        public StringCollection get_phase_aggregate_collection()
        {
            StringCollection SC = new StringCollection();
            get_phase_object_aggregates().get_active_phase_collections(SC);
            return SC;
        }

        public StringCollection get_phase_and_phase_aggregate_collection()
        {
            StringCollection SC = new StringCollection();
            get_phase_objects().get_active_phase_object_collections(SC);
            get_phase_object_aggregates().get_active_phase_collections(SC);
            return SC;
        }

        public StringCollection get_active_shift_and_phase_object_collections(bool add_empty)
        {
            StringCollection SC = new StringCollection();
            if (add_empty)
            {
                SC.Add("");
            }
            get_shift_objects().get_active_shift_collections(SC);
            get_shift_aggregates().get_active_shift_collections(SC);
            get_phase_objects().get_active_phase_object_collections(SC);
            get_phase_object_aggregates().get_active_phase_collections(SC);
            return SC;
        }

        public StringCollection get_active_shift_collections(bool add_empty)
        {
            StringCollection SC = new StringCollection();
            if (add_empty)
            {
                SC.Add("");
            }
            get_shift_objects().get_active_shift_collections(SC);
            get_shift_aggregates().get_active_shift_collections(SC);

            return SC;
        }

        /// <summary>
        /// Levels "1" to "7" as strings, the same range the two level-color methods color.
        /// </summary>
        public StringCollection get_soft_constraint_level_collection(bool add_empty)
        {
            StringCollection SC = new StringCollection();
            if (add_empty)
            {
                SC.Add("");
            }
            for (int i = 1; i <= 7; i++)
            {
                SC.Add(i.ToString());
            }
            return SC;
        }


        public StringCollection get_active_group_members_collections(bool add_empty)
        {
            StringCollection SC = new StringCollection();
            if (add_empty)
            {
                SC.Add("");
            }

            get_group_properties().get_active_group_members_collections(SC);

            get_group_aggregates().get_active_group_members_collections(SC);

            return SC;

        }

        /// <summary>
        /// Group member names first, with the optional blank, then each active person appended
        /// after them.
        /// </summary>
        public StringCollection get_active_members_and_persons_collections(bool add_empty)
        {
            List<string> PL = get_staff_properties().get_active_persons_list();
            StringCollection SC = get_active_group_members_collections(add_empty);
            foreach (string s in PL)
            {
                SC.Add(s);
            }
            return SC;
        }
        public StringCollection get_active_members()
        {
            List<string> PL = get_staff_properties().get_active_persons_list();
            StringCollection SC = new StringCollection();

            foreach (string s in PL)
            {
                SC.Add(s);
            }
            return SC;
        }

        public void get_saved_column_constraints(StringCollection SC)
        {
            get_solutions().get_saved_column_constraints(SC);
        }
        public void get_saved_row_constraints(StringCollection SC)
        {
            get_solutions().get_saved_row_constraints(SC);

        }
        public int get_active_staffs()
        {
            return get_staff_properties().get_active_staffs();
        }

        public int get_active_days()
        {
            return get_date_objects().get_active_days();
        }
        /// <summary>
        /// Number of day-phase slots, for example 30 days times 3 phases gives 90; it is 0 when no
        /// phases are defined.
        /// </summary>
        public int get_active_day_phases()
        {
            int num_phases = get_shift_phases_per_day();
            return get_active_days() * num_phases;
        }
        /// <summary>
        /// Column count for a schedule grid: day phases when phases exist, otherwise plain days, so
        /// 30 days with 0 phases gives 30 columns.
        /// </summary>
        public int get_active_columns()
        {
            int days = get_active_day_phases();
            if (days == 0) { return get_active_days(); }
            return days;
        }

        public int get_previous_month_days()
        {
            return get_date_objects().get_previous_month_days();
        }
        /// <summary>
        /// Days of the current month, for example 37 active days minus 7 carried over from the
        /// previous month gives 30.
        /// </summary>
        public int get_this_month_days()
        {
            return get_active_days() - get_previous_month_days();
        }

        public int convert_to_shift_idx(string primitive_shift)
        {
            return get_shift_objects().convert_to_shift_idx(primitive_shift);
        }

        public int get_shift_num_cnt(string primitive_shift)
        {
            return get_shift_objects().get_shift_num_cnt(primitive_shift);
        }

        /// <summary>
        /// Resolves a date name to a set of dates. An empty name means every day; otherwise date
        /// objects are tried, then date aggregates. The result can be null if the aggregates return
        /// null.
        /// </summary>
        public SortedSet<DateTime> get_property_datetime(string s)
        {
            SortedSet<DateTime> ss;
            if (s == "")
            {
                List<DateTime> alldays = get_alldays_list();
                SortedSet<DateTime> SL = new SortedSet<DateTime>();
                foreach (DateTime d in alldays)
                {
                    SL.Add(d);
                }
                return SL;
            }

            ss = get_date_objects().get_property_datetime(s);
            if (ss != null)
            {

                return ss;
            }

            ss = get_date_aggregates().get_property_datetime(this, s);

            return ss;

        }

        /// <summary>
        /// Turns a date name into zero-based positions in the full day list. For example, with days
        /// [1st, 2nd, 3rd] and a name matching only the 2nd, the result is {1}. An empty name gives
        /// every position, and an unresolved name gives null.
        /// </summary>
        public SortedSet<int> get_property_days(string d)
        {
            List<DateTime> alldays = get_alldays_list();
            if (d == "")
            {
                SortedSet<int> SI = new SortedSet<int>();
                int num = 0;
                foreach (DateTime dd in alldays)
                {
                    SI.Add(num);
                    num += 1;
                }

                return SI;
            }

            SortedSet<DateTime> sdd = get_property_datetime(d);

            if (sdd == null) { return null; }

            SortedSet<int> SI2 = new SortedSet<int>();
            int num2 = 0;
            foreach (DateTime p in alldays)
            {
                if (sdd.Contains(p))
                {
                    SI2.Add(num2);
                }
                num2 += 1;
            }
            return SI2;
        }

        /// <summary>
        /// Computes one result row for column constraints. It uses the column constraints if they
        /// return any non-empty string, otherwise the pair constraints, otherwise the solutions of
        /// the SingleA argument. For a pair result, barray is rebuilt with 1 for each "NG" entry
        /// and 0 for every other entry, and covered_ranges_required is set. For example, ["OK",
        /// "NG"] gives barray [0, 1].
        /// </summary>
        public StringCollection calc_result_column(singleA SingleA, string target_cmd, string option_cmd, List<List<ShiftLevel>> rarray, List<List<ShiftLevel>> sarray, ref List<int> barray, int page_no, ref bool covered_ranges_required)
        {
            StringCollection SC = get_column_constraints().calc_result(target_cmd, option_cmd, rarray, sarray, ref barray, this, ref covered_ranges_required);
            foreach (string s in SC)
            {
                if (s != "") { return SC; }
            }

            StringCollection SC2 = get_pair_constraints().calc_result_column(target_cmd, option_cmd, rarray, sarray, this);
            foreach (string s in SC2)
            {
                if (s != "")
                {
                    barray = new List<int>();
                    foreach (string s2 in SC2)
                    {
                        if (s2 == "NG")
                        {

                            barray.Add(1);
                        }
                        else
                        {
                            barray.Add(0);
                        }

                    }
                    covered_ranges_required = true;
                    return SC2;
                }
            }

            return SingleA.get_solutions().calc_result_column(this, target_cmd, option_cmd, ref barray, page_no);
        }
        /// <summary>
        /// Same fallback as calc_result_column without the pair step: row constraints if any entry
        /// is non-empty, otherwise the solutions of the SingleA argument.
        /// </summary>
        public StringCollection calc_result_row(singleA SingleA, string target_cmd, string option_cmd, List<List<ShiftLevel>> rarray, List<List<ShiftLevel>> sarray, ref List<int> barray, int page_no)
        {
            StringCollection SC = get_row_constraints().calc_result_row(target_cmd, option_cmd, rarray, sarray, ref barray, this);
            foreach (string s in SC)
            {
                if (s != "") { return SC; }
            }
            return SingleA.get_solutions().calc_result_row(this, target_cmd, option_cmd, ref barray, page_no);


        }

        public int get_work_hours(string primitive_shift)
        {
            return get_shift_objects().get_work_hours(primitive_shift);
        }
        public List<DateTime> get_alldays_list()
        {
            return get_date_objects().get_alldays_list();
        }

        /// <summary>
        /// Collects the phase time slots of every day in order by letting the phase set append each
        /// day's slots to one list.
        /// </summary>
        public List<DateTime> get_allday_phases_list()
        {
            int num_phases = get_shift_phases_per_day();
            List<DateTime> LD = get_alldays_list();
            List<DateTime> LD2 = new List<DateTime>();
            foreach (DateTime d in LD)
            {
                this.PA.get_allday_phases_list(d, LD2);
            }
            return LD2;
        }
        public List<DateTime> get_holidays_list()
        {
            return get_date_objects().get_holidays_list();
        }
        public List<DateTime> get_sholidays_list()
        {
            return get_date_objects().get_sholidays_list();
        }

        public List<string> get_active_persons_list()
        {
            return get_staff_properties().get_active_persons_list();
        }
        public List<string> get_active_shift_list()
        {
            return get_shift_objects().get_active_shift_list();
        }

        /// <summary>
        /// Resolves a name to a set of person names, trying in order: an empty name gives everyone,
        /// an exact active person gives just that person, then group properties, then group
        /// aggregates. If none match, it returns null.
        /// </summary>
        public SortedSet<string> get_property_persons_list(string s)
        {
            List<string> pl = get_active_persons_list();
            SortedSet<string> ss;
            if (s == "")
            {
                SortedSet<string> ss2 = new SortedSet<string>();
                foreach (string p in pl)
                {
                    ss2.Add(p);
                }
                return ss2;
            }

            foreach (string p in pl)
            {
                if (p == s) { return new SortedSet<string>() { p }; }
            }

            ss = get_group_properties().get_property_persons_list(this, s);
            if (ss != null)
            {

                return ss;
            }

            ss = get_group_aggregates().get_property_persons_list(this, s);
            if (ss != null)
            {

                return ss;
            }




            return null;

        }

        public int get_phase_no(string s)
        {
            return PA.get_phase_no(s);

        }

        public string get_phase_name(int i)
        {
            return PA.get_phase_name(i);
        }

        /// <summary>
        /// Converts the resolved person names to zero-based positions in the active person list;
        /// for persons [P0, P1, P2] and a group holding P2 and P0 the result is {0, 2}. An
        /// unresolved name gives null, unlike get_property_shifts.
        /// </summary>
        public SortedSet<int> get_property_persons(string s)
        {
            List<string> pl = get_active_persons_list();
            SortedSet<int> ss = new SortedSet<int>();
            SortedSet<string> pp = get_property_persons_list(s);

            if (pp != null)
            {
                int cnt = 0;
                foreach (string p in pl)
                {
                    if (pp.Contains(p))
                    {
                        ss.Add(cnt);
                    }
                    cnt += 1;
                }

                return ss;
            }


            return null;


        }

        /// <summary>
        /// Same lookup order as for persons but over shifts and shift aggregates, and with no
        /// exact-name step here; an unresolved name gives an empty set instead of null.
        /// </summary>
        public SortedSet<string> get_property_shift_list(string s)
        {
            List<string> pl = get_active_shift_list();
            SortedSet<string> ss;
            if (s == "")
            {
                SortedSet<string> ss2 = new SortedSet<string>();
                foreach (string p in pl)
                {
                    ss2.Add(p);
                }
                return ss2;
            }


            ss = get_shift_objects().get_property_shift_list(s);
            if (ss != null)
            {

                return ss;
            }

            ss = get_shift_aggregates().get_property_shift_list(this, s);
            if (ss != null)
            {

                return ss;
            }

            return new SortedSet<string>();

        }

        /// <summary>
        /// Task counterpart of get_property_shift_list: all active tasks for an empty name, then
        /// task objects, then task aggregates, and an empty set if neither matches.
        /// </summary>
        public SortedSet<string> get_property_task_list(string s)
        {
            SortedSet<string> pl = get_task_objects().get_active_task_set();
            if (s == "")
            {
                SortedSet<string> ss2 = new SortedSet<string>();
                foreach (string p in pl)
                {
                    ss2.Add(p);
                }
                return ss2;
            }


            SortedSet<string> ss3 = get_task_objects().get_property_task_list(s);
            if (ss3 != null)
            {

                return ss3;
            }

            ss3 = get_task_aggregates().get_property_task_list(this, s);
            if (ss3 != null)
            {

                return ss3;
            }

            return new SortedSet<string>();

        }

        /// <summary>
        /// Forwards the person number to the staff properties, which return that person's task set.
        /// </summary>
        public SortedSet<string> get_property_tasks(int person)
        {
            return get_staff_properties().get_property_tasks(person);

        }


        public bool has_shift(string s)
        {
            return SO.has_shift(s);

        }

        public bool has_phase_object(string s)
        {
            return PO.has_phase_object(s);

        }

        public bool has_phase_object_aggregate(string s)
        {
            return POA.has_phase_object_aggregate(s);

        }

        /// <summary>
        /// Converts shift names to positions in the active shift list; since
        /// get_property_shift_list returns an empty set rather than null, the result here is empty
        /// rather than null for an unknown name.
        /// </summary>
        public SortedSet<int> get_property_shifts(string s)
        {
            List<string> pl = get_active_shift_list();
            SortedSet<int> ss = new SortedSet<int>();
            SortedSet<string> pp = get_property_shift_list(s);

            if (pp != null)
            {
                int cnt = 0;
                foreach (string p in pl)
                {
                    if (pp.Contains(p))
                    {
                        ss.Add(cnt);
                    }
                    cnt += 1;
                }

                return ss;
            }


            return new SortedSet<int>();


        }
        /// <summary>
        /// Only getter that repairs its field: a null macros object is replaced by a new one, which
        /// is not initialized here.
        /// </summary>
        public macros get_macros()
        {
            if (MA == null) { MA = new macros(); }
            return MA;
        }
        /// <summary>
        /// The getters below return the component fields directly, so callers share and change the
        /// same objects held by this project.
        /// </summary>
        public date_objects get_date_objects()
        {
            return DO;
        }

        public date_aggregates get_date_aggregates()
        {
            return DA;
        }
        public shift_objects get_shift_objects()
        {
            return SO;
        }
        public phase_objects get_phase_objects()
        {
            return PO;
        }
        public phase_object_aggregates get_phase_object_aggregates()
        {
            return POA;
        }

        public phases get_phases()
        {
            return PA;
        }
        public task_objects get_task_objects()
        {
            return TO;
        }
        public shift_aggregates get_shift_aggregates()
        {
            return SA;
        }
        public task_aggregates get_task_aggregates()
        {
            return TAA;
        }

        public excel_import_pages get_excel_import_pages()
        {
            return EIP;
        }

        /// <summary>
        /// Shows the wait cursor while the export runs and puts the previous cursor back
        /// afterwards.
        /// </summary>
        public void make_specific_export(Form8 f8, ResourceManager rm)
        {
            System.Windows.Forms.Cursor c = System.Windows.Forms.Cursor.Current;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            EIP.make_specific_export(this, rm);
            System.Windows.Forms.Cursor.Current = c;
        }

        public bool is_specific_customer_export(ResourceManager rm)
        {
            return EIP.is_specific_customer_export(rm);
        }
        /// <summary>
        /// Child windows are closed before the import replaces project data, so they are not left
        /// showing the old contents; the tasks window itself draws its tasks again after it.
        /// </summary>
        public void make_import(Form8 f8, ResourceManager rm)
        {
            f8.close_child_windows();
            EIP.make_import(this, rm);
            f8.draw_tasks();

        }

        public group_properties get_group_properties()
        {
            return GP;
        }

        public group_aggregates get_group_aggregates()
        {
            return GA;
        }

        public staff_properties get_staff_properties()
        {
            return SP;
        }
        public column_constraints get_column_constraints()
        {
            return CC;
        }
        public row_constraints get_row_constraints()
        {
            return RC;
        }

        public solving_parameters get_solving_parameters()
        {
            return SolP;
        }

        public schedules get_schedules()
        {
            return Sch;
        }
        public task_schedules get_task_schedules()
        {
            return TSch;
        }
        public solutions get_solutions()
        {
            return Sol;
        }

        public pair_constraints get_pair_constraints()
        {
            return PIC;
        }
        /// <summary>
        /// Initializes every component with this project and the resource manager, in a fixed order
        /// from dates and shifts through constraints, solutions and schedules to macros. It is
        /// meant for a freshly constructed project, and each call receives this, so components can
        /// reach their siblings through the getters.
        /// </summary>
        public void initialize(ResourceManager rm)
        {
            SO.initialize(this, rm);
            DO.initialize(this, rm);
            DA.initialize(this, rm);
            SA.initialize(this, rm);
            PA.initialize(this, rm);

            TAA.initialize(this, rm);
            EIP.initialize(this, rm);
            TO.initialize(this, rm);
            PO.initialize(this, rm);
            POA.initialize(this, rm);

            GP.initialize(this, rm);
            GA.initialize(this, rm);

            SP.initialize(this, rm);
            CC.initialize(this, rm);
            RC.initialize(this, rm);
            SolP.initialize(this, rm);

            Sol.initialize(this, rm);

            Sch.initialize(this, rm);
            TSch.initialize(this, rm);
            PIC.initialize(this, rm);
            MA.initialize(this, rm);
        }

    }


}
