/*
 * Holds one solved roster as a grid of ShiftLevel cells, with one row per active staff member and
 * one cell per day phase. It also keeps two keyed lists of text-and-colour entries read from JSON,
 * and turns all of this into history records and Excel sheets. initialize sizes the grid from
 * singleA's counts. save_as_history, send_to_input and compare_history move that grid into a
 * History and on to the schedules. set_python_gui_json fills the dictionaries that
 * calc_result_column, calc_result_row and the get_python_gui_seq_error_items methods read. The
 * Excel writers index members by the order of the active persons list and the all-day-phases list,
 * so the grid must be built in that same order.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;

using Syncfusion.XlsIO;
using Newtonsoft.Json;

namespace WindowsFormsApplication1
{
	[System.Serializable()]
	public class task_solution
	{
		/// <summary>
		/// Caches refreshed from SingleA at the start of save_as_history and of each export. Their
		/// order fixes which members row and cell each staff name and date is paired with.
		/// </summary>
		List<string> allstaffs;
		List<DateTime> allday_phases;

		/// <summary>
		/// members[p][d] is staff p's cell for day phase d. A shift of "" marks an empty slot,
		/// which is skipped by history and exports. "NoTaskVar" is skipped by exports only.
		/// </summary>
		public List<List<ShiftLevel>> members = new List<List<ShiftLevel>>();   // solution
		/// <summary>
		/// Rebuilt by save_as_history, handed on by send_to_input and compared by compare_history.
		/// Until save_as_history runs, it is an empty History.
		/// </summary>
		History history = new History();                                        // solution

		/// <summary>
		/// Keyed by each JSON entry's key. In each string2, first is display text and second is a
		/// colour, and a non-empty colour becomes a 1 flag in the calc_result methods.
		/// </summary>
		public Dictionary<string, List<string2>> python_seq_error_person = new Dictionary<string, List<string2>>();
		public Dictionary<string, List<string2>> python_seq_error_day = new Dictionary<string, List<string2>>();

		public task_solution()
		{
        }

        /// <summary>
        /// Re-creates either error dictionary when it is null, so the calc_result and key-listing
        /// methods can enumerate them afterwards. The argument is not used here.
        /// </summary>
        public void maintenance(singleA SingleA)
        {
            if (this.python_seq_error_person == null) {
                this.python_seq_error_person = new Dictionary<string, List<string2>>();
            }
            if (this.python_seq_error_day == null) {
                this.python_seq_error_day = new Dictionary<string, List<string2>>();
            }
        }

        /// <summary>
        /// Looks up the per-day list stored under target_cmd and returns its texts in order, with
        /// barray set to 1 for each entry that has a colour and 0 for each that does not. The
        /// result is padded or replaced to match the active column count.
        /// </summary>
        public StringCollection calc_result_column(singleA SingleA, string target_cmd, string option_cmd, ref List<int> barray)
        {
            StringCollection SC = new StringCollection();
            // barray is replaced rather than appended to, so whatever list the caller passed in is
            // dropped.
            barray = new List<int>();

            // Dictionary keys are unique, so this loop matches at most one key; an absent
            // target_cmd leaves SC empty.
            foreach (var key in this.python_seq_error_day.Keys)
            {
                if (key == target_cmd)
                {
                    foreach ( string2 S2 in this.python_seq_error_day[key] )
                    {
                        SC.Add(S2.first);
                        if (S2.second != "")
                        {
                            barray.Add(1);
                        }
                        else
                        {
                            barray.Add(0);
                        }
                    }
                }
            }

            // A missing key (count 0) and a list of the wrong length both fall back to an
            // all-blank column, so the result has exactly get_active_columns() entries. Example: 3
            // stored entries against 5 active columns gives five "" values and five 0 flags.
            if ( SC.Count != SingleA.get_active_columns() )
            {
                SC = new StringCollection();
                barray = new List<int>();

                for (int i = 0; i < SingleA.get_active_columns(); ++i)
                {
                    SC.Add( "" );
                    barray.Add(0);
                }
            }
            return SC;
        }

        /// <summary>
        /// Same lookup as calc_result_column, but over the per-person lists, and sized to the
        /// active staff count instead of the column count.
        /// </summary>
        public StringCollection calc_result_row(singleA SingleA, string target_cmd, string option_cmd, ref List<int> barray)
        {
            StringCollection SC = new StringCollection();
            barray = new List<int>();

            foreach (var key in this.python_seq_error_person.Keys)
            {
                if (key == target_cmd)
                {
                    foreach (string2 S2 in this.python_seq_error_person[key])
                    {
                        SC.Add(S2.first);
                        if (S2.second != "")
                        {
                            barray.Add(1);
                        }
                        else
                        {
                            barray.Add(0);
                        }
                    }
                }
            }

            // Example: with 8 active staff, a stored list of 8 entries is returned as is; any
            // other length becomes eight "" values with eight 0 flags.
            if (SC.Count != SingleA.get_active_staffs())
            {
                SC = new StringCollection();
                barray = new List<int>();

                for (int i = 0; i < SingleA.get_active_staffs(); ++i)
                {
                    SC.Add("");
                    barray.Add(0);
                }
            }
            return SC;
        }

        /// <summary>
        /// Appends every per-day key to the caller's collection without clearing it first, in
        /// dictionary enumeration order.
        /// </summary>
        public void get_python_gui_seq_error_items_day(System.Collections.Specialized.StringCollection SC)
        {
            foreach ( var key in this.python_seq_error_day.Keys )
            {
                SC.Add(key);
            }
        }

        /// <summary>
        /// Mirror of the per-day version, appending the per-person keys.
        /// </summary>
        public void get_python_gui_seq_error_items_person(System.Collections.Specialized.StringCollection SC)
        {
            foreach (var key in this.python_seq_error_person.Keys)
            {
                SC.Add(key);
            }
        }

        /// <summary>
        /// Parses JSON whose value0.person and value0.day arrays hold nested containers. Three
        /// levels of enumeration reach tokens with a key and a value array, and each element of
        /// that array supplies value (stored as first) and color (stored as second).
        /// </summary>
        public void set_python_gui_json(string Json)
        {
            try
            {
                // The dynamic result defers member lookups to runtime, so a missing value0,
                // person, day, key or color field throws inside this try.
                dynamic e = JsonConvert.DeserializeObject(Json);
                // Clearing happens only after DeserializeObject succeeds, so malformed JSON keeps
                // the old contents. A failure later in the loops leaves the dictionaries partly
                // refilled.
                this.python_seq_error_person.Clear();
                this.python_seq_error_day.Clear();

                foreach (var j_person in e.value0.person)
                {
                    foreach (var j_person1 in j_person)
                    {
                        foreach (var j_person2 in j_person1)
                        {
                            string key = j_person2.key;
                            // Each key gets a fresh list, so a key that appears again later in the
                            // JSON replaces the earlier entries instead of adding to them.
                            this.python_seq_error_person[key] = new List<string2>();

                            foreach ( var j_person3 in j_person2.value )
                            {
                                string first = j_person3.value;
                                string second = j_person3.color;
                                string2 S2 = new string2(first, second);
                                this.python_seq_error_person[key].Add(S2);
                            }
                        }
                    }
                }

                // Same three-level walk as the person section, filling the per-day dictionary.
                foreach (var j_day in e.value0.day)
                {
                    foreach (var j_day1 in j_day)
                    {
                        foreach (var j_day2 in j_day1)
                        {
                            string key = j_day2.key;
                            this.python_seq_error_day[key] = new List<string2>();

                            foreach (var j_day3 in j_day2.value)
                            {
                                string first = j_day3.value;
                                string second = j_day3.color;
                                string2 S2 = new string2(first, second);
                                this.python_seq_error_day[key].Add(S2);
                            }
                        }
                    }
                }
            }
            catch 
            {
                // Any exception, whether from parsing or from field access, ends here as a message
                // box; the caller gets no error.
                MessageBox.Show("Can't convert json in python seq error\n");
            }
        }

        public void send_to_input(singleA SingleA)
        {
            // Passes the History last built by save_as_history (or the empty initial one) to the
            // task schedules together with SingleA.
            SingleA.get_task_schedules().receive_from_solution(SingleA, this.history);
        }

        public History compare_history(singleA SingleA)
        {
            // Compares this solution's history with the one held by SingleA's schedules; the
            // result comes from History.compare_history.
            return this.history.compare_history(SingleA, SingleA.get_schedules().get_history());
        }

        /// <summary>
        /// Rebuilds the history from scratch, keeping only non-empty shifts. members must have at
        /// least as many rows as active persons, in the same order; day phases beyond a row's length
        /// are skipped.
        /// </summary>
        public void save_as_history(singleA SingleA)
        {
            // Starting from a new History means cells emptied since the last save leave no stale
            // records behind.
            this.history = new History();

            this.allday_phases = SingleA.get_allday_phases_list();
            this.allstaffs = SingleA.get_active_persons_list();

            int p = 0;
            foreach (string staff in this.allstaffs)
            {
                int d = 0;
                foreach (DateTime date in this.allday_phases)
                {
                    if ( d < this.members[p].Count && this.members[p][d].shift != "" )
                    {
                        this.history.set_history(staff, date, this.members[p][d]);
                    }
                    ++d;
                }
                ++p;
            }
        }

        /// <summary>
        /// Appends one row per active staff member, each filled with empty ShiftLevel cells. The
        /// row length is the active day-phase count, falling back to the active day count when that
        /// is zero. Example: 4 staff, 0 phases and 30 days give 4 rows of 30 cells. Existing rows
        /// are kept, so a second call adds rows after them.
        /// </summary>
        public void initialize(singleA SingleA, System.Resources.ResourceManager rm)
        {
            int days = SingleA.get_active_day_phases();
            if (days == 0)
            {
                days = SingleA.get_active_days();
            }

            int staffs = SingleA.get_active_staffs();

            for (int i = 0; i < staffs; ++i)
            {
                List<ShiftLevel> dayphases = new List<ShiftLevel>();
                for (int j = 0; j < days; ++j)
                {
                    dayphases.Add(new ShiftLevel());
                }

                members.Add( dayphases );
            }
        }


        /// <summary>
        /// The plain layout: the day phases across row 1, one staff member a row from row 2 with the
        /// name in column 1, and each task's label in its colour. Empty slots and NoTaskVar stay blank.
        /// </summary>
        public void make_excel_export_normal(excel_export_page eep, IWorksheet ws, singleA SingleA, System.Resources.ResourceManager rm)
        {
            this.allday_phases = SingleA.get_allday_phases_list();
            this.allstaffs = SingleA.get_active_persons_list();

            // A single MigrantRange is moved with ResetRowColumn and reused for every write. Each
            // property set applies to the cell it currently points at, so the move must come
            // before the writes.
            IMigrantRange mr1 = ws.MigrantRange;
            int phase_index = 0;
            // Dates start in column 2 because column 1 holds the staff names.
            foreach (DateTime da in this.allday_phases)
            {
                mr1.ResetRowColumn(1, 2 + phase_index);
                mr1.DateTime = da;
                // "d" is the short date number format.
                mr1.NumberFormat = "d";
                mr1.CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                ++phase_index;
            }

            int staff_index = 0;
            foreach (string name in this.allstaffs)
            {
                mr1.ResetRowColumn(2 + staff_index, 1);
                mr1.Value = name;
                phase_index = 0;
                foreach (DateTime date in this.allday_phases)
                {
                    // Each row is indexed for every day phase without a bound check, so a row
                    // shorter than allday_phases throws here.
                    ShiftLevel SL = this.members[staff_index][phase_index];
                    if (SL.shift != "" && SL.shift != "NoTaskVar")
                    {
                        string color_label = "";
                        // get_color_and_label returns a colour name and fills color_label;
                        // gloval.get_color turns that name into the cell colour.
                        string color = SingleA.get_task_objects().get_color_and_label(SL, ref color_label);
                        mr1.ResetRowColumn(2 + staff_index, 2 + phase_index);
                        mr1.Value = color_label;
                        mr1.CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                        mr1.CellStyle.Color = gloval.get_color(color);
                    }
                    ++phase_index;
                }
                ++staff_index;
            }
        }

        /// <summary>
        /// The page type selects the layout: anything other than the excel_export_msmmbc resource
        /// string uses make_excel_export_normal. The other layout puts merged day headers in rows 1
        /// to 3, property headers in row 4 and staff rows from row 5, with phase cells from column
        /// D. After the last phase come one count column per fixed label and a total column;
        /// summary rows follow below the staff.
        /// </summary>
        public void make_excel_export(excel_export_page eep, IWorksheet ws, singleA SingleA, System.Resources.ResourceManager rm)
        {
            if (eep.page_type != rm.GetString("excel_export_msmmbc") )
            {
                this.make_excel_export_normal( eep, ws, SingleA, rm);
                return;
            }

            // With this set to false, the summary counts below are worked out here and written as
            // plain numbers.
            bool calc_by_formula = false;

            this.allday_phases = SingleA.get_allday_phases_list();
            this.allstaffs = SingleA.get_active_persons_list();

            int phase_per_day = SingleA.get_shift_phases_per_day();
            StringCollection shift_collection = SingleA.get_phases().get_shift_collection();
            // Integer division gives each shift an equal band of phase columns. Example: 6 phases
            // and 3 shifts give bands of 2; 7 phases and 3 shifts also give 2, leaving the 7th
            // column without a band. An empty shift collection throws DivideByZeroException here.
            int span_width = phase_per_day / shift_collection.Count;
            int num_of_shift_col = shift_collection.Count;

            // Row 1 holds the dates and column 1 holds the staff names.
            int row = 1;
            int first_column = 1;

            // 日付　行（１）列（depend）
            int date_column_index = first_column + 1;
            // Fixed labels, each given a column after the last phase. Each label is also passed to
            // SingleA.calc_result_row as the target when those columns are filled.
            List<string> task_names = new List<string>();
            List<int> task_names_column = new List<int>();
            List<string> staff_properties = new List<string>();

            task_names.Add("1早回数");
            task_names.Add("2早回数");
            task_names.Add("3早回数");

            task_names.Add("1残回数");
            task_names.Add("2残回数");
            task_names.Add("3残回数");

            staff_properties.Add("工程");
            staff_properties.Add("班");

            // Phase columns start after the name column and one column per staff property: 1 + 1 +
            // 2 = 4, column D, which is why panes are frozen at D5 with staff beginning at row 5.
            date_column_index += staff_properties.Count;

            // 行固定
            ws.Range["D5"].FreezePanes();

            int index_of_dates = 0;
            // Each phase gets its date in row 1 and centred alignment in row 2; the per-day merges
            // further down collapse these into one cell per day.
            foreach (DateTime da in this.allday_phases)
            {
                IMigrantRange mr1 = ws.MigrantRange;
                mr1.ResetRowColumn(row, date_column_index + index_of_dates);
                mr1.DateTime = da;
                mr1.NumberFormat = "d";
                mr1.CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                mr1.CellStyle.VerticalAlignment = ExcelVAlign.VAlignCenter;

                mr1.ResetRowColumn(row + 1, date_column_index + index_of_dates);
                mr1.CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                mr1.CellStyle.VerticalAlignment = ExcelVAlign.VAlignCenter;

                ++index_of_dates;
            }

            // index_of_dates carries on past the phases, so the label columns directly follow the
            // last phase column. Example: 42 phases starting at column 4 put the first label at
            // column 46.
            foreach (string task_name in task_names)
            {
                task_names_column.Add(date_column_index + index_of_dates);
                ++index_of_dates;
            }

            // header_style shades the summary rows whose first constraint has use set.
            IStyle header_style = ws.Workbook.Styles.Add("style1");
            header_style.FillPattern = ExcelPattern.Percent125;
            header_style.PatternColor = System.Drawing.Color.Gray;

            IStyle header_style2 = ws.Workbook.Styles.Add("style2");
            header_style2.FillPattern = ExcelPattern.ForwardDiagonal;

            // Counts whole days; integer division drops a trailing partial day from the merges and
            // borders. Example: 45 phases at 6 per day give 7 day blocks.
            int phase_cycle = (allday_phases.Count / phase_per_day);

            for (int i = 0; i < phase_cycle; ++i)
            {
                IMigrantRange mmr = ws.MigrantRange;
                mmr.ResetRowColumn(1, date_column_index + i * phase_per_day);
                // Address of the day's first date cell, which the weekday formula in row 2 refers
                // to.
                string address1 = mmr.Address;

                // date header merge セルマージ
                ws.Range[1, date_column_index + i * phase_per_day,
                    1, date_column_index + (i+1) * phase_per_day - 1].Merge();

                ws.Range[2, date_column_index + i * phase_per_day,
                    2, date_column_index + (i+1) * phase_per_day - 1].Merge();

                IMigrantRange mr1 = ws.MigrantRange;
                mr1.ResetRowColumn(2, date_column_index + i * phase_per_day);
                // Row 2 shows the same date through Excel's TEXT function with the format code
                // aaa, in the merged cell under the date.
                mr1.Formula = "Text(" + address1 + ",\"aaa\")";

                int shift_index = 0;
                // phase header
                for (int j = 0; j < num_of_shift_col; ++j)
                {
                    IMigrantRange mr2 = ws.MigrantRange;
                    // Shift j's band starts j * span_width columns into the day and is merged
                    // across span_width cells in row 3, coloured by the matching entry of
                    // shift_collection.
                    mr2.ResetRowColumn(3, date_column_index + i * phase_per_day + j * span_width);
                    ws.Range[3, date_column_index + i * phase_per_day + j * span_width, 3,
                        date_column_index + i * phase_per_day + (j + 1) * span_width - 1].Merge();

                    string color = SingleA.get_shift_color(shift_collection[shift_index]);
                    mr2.CellStyle.Color = gloval.get_color(color);

                    ++shift_index;
                }
            }

            // Despite its name this counts columns: the property headers go into row 4, columns 2
            // and 3.
            int staff_start_row = 1;
            foreach (string staff_prop in staff_properties)
            {
                IMigrantRange mr1 = ws.MigrantRange;
                mr1.ResetRowColumn(4, staff_start_row + 1);
                mr1.Value = staff_prop;
                ++staff_start_row;
            }

            // Staff rows start at row 5 in active-person order, which has to match the row order
            // of members.
            int staff_row = 5;
            int staff_index = 0;
            foreach (string name in this.allstaffs)
            {
                IMigrantRange mr1 = ws.MigrantRange;
                mr1.ResetRowColumn(staff_row + staff_index, 1);
                mr1.Value = name;

                int staff_data_index = 2;
                // A failing property lookup shows the message and still advances staff_index, so
                // the next person is written on its own row.
                try
                {
                    foreach (string staff_prop in staff_properties)
                    {
                        string value = SingleA.get_staff_properties().get_key_value(name, staff_prop);
                        mr1.ResetRowColumn(staff_row + staff_index, staff_data_index);
                        mr1.Value = value;
                        ++staff_data_index;
                    }

                    ++staff_index;
                }
                catch (Exception ex )
                {
                    MessageBox.Show(ex.Message.ToString() + " " + name);
                    ++staff_index;
                }
            }

            {
                // e_data ends as the property count (1 + 2 - 1 = 2), so the filter spans columns 2
                // to 3, from header row 4 to the last staff row.
                int e_data = 1;
                foreach (string staff_prop in staff_properties)
                {
                    ++e_data;
                }
                --e_data;

                // オートフィルタ
                ws.AutoFilters.FilterRange = ws.Range[4, 2, staff_row + this.allstaffs.Count - 1, 1 + e_data];

                // Writes each non-empty, non-NoTaskVar cell's label in its colour. A cell is
                // addressed by staff row and date_column_index plus the phase index.
                staff_index = 0;
                foreach (string staff in this.allstaffs)
                {
                    int phase_index = 0;
                    foreach (DateTime date in this.allday_phases)
                    {
                        if (this.members[staff_index][phase_index].shift != "")
                        {
                            if (this.members[staff_index][phase_index].shift != "NoTaskVar")
                            {
                                IMigrantRange mr1 = ws.MigrantRange;
                                mr1.ResetRowColumn(staff_row + staff_index, date_column_index + phase_index);
                                mr1.CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                                mr1.CellStyle.VerticalAlignment = ExcelVAlign.VAlignCenter;

                                string color_label = "";
                                string color = SingleA.get_task_objects().get_color_and_label(this.members[staff_index][phase_index], ref color_label);

                                if (this.members[staff_index][phase_index].shift.Length >= 3)
                                {
                                    mr1.ResetRowColumn(staff_row + staff_index, date_column_index + phase_index);
                                    mr1.Value = color_label;
                                }
                                else
                                {
                                    mr1.ResetRowColumn(staff_row + staff_index, date_column_index + phase_index);
                                    mr1.Value = color_label;
                                }

                                mr1.CellStyle.Color = gloval.get_color(color);
                            }
                        }

                        ++phase_index;
                    }
                    ++staff_index;
                }

                // Cells come from the first solution held by SingleA rather than from this object.
                // This pass runs after the label pass, so its colours override the ones set there.
                List<List<ShiftLevel>> data = SingleA.get_solutions().members[0].members;

                // sr and sss keep the first staff row (5) after staff_row is moved below the
                // staff. sr is the top of the counted range, and sss anchors the label columns.
                int base_staff_row = staff_row;
                int sr = staff_row;
                int sss = staff_row;
                foreach (List<ShiftLevel> data2 in data)
                {
                    int yy = 0;
                    foreach (ShiftLevel data3 in data2)
                    {
                        // The cell index yy is treated as a day: a shift that is not a phase
                        // colours that day's whole block. Example: yy = 2 with 6 phases per day
                        // colours columns 16 to 21 (4 + 12 onward) in this staff row.
                        int column_index = date_column_index + yy * phase_per_day;
                        if (SingleA.has_phase(data3.shift) == false)
                        {
                            string color = SingleA.get_shift_color(data3);
                            for (int slot = 0; slot < phase_per_day; ++slot)
                            {
                                {
                                    IMigrantRange mr1 = ws.MigrantRange;
                                    mr1.ResetRowColumn(base_staff_row, column_index);
                                    mr1.CellStyle.Color = gloval.get_color(color);
                                }
                                ++column_index;
                            }
                        }

                        ++yy;
                    }

                    ++base_staff_row;
                }
                
                // staff_index now equals the number of staff written, so summary rows start one
                // blank row below them. Example: 10 staff in rows 5 to 14 put the first summary
                // row at 16.
                staff_row = staff_row + staff_index + 1;

                {
                    // One summary row is written per key of the task soft constraints, in
                    // dictionary order.
                    Dictionary<string, List<column_constraint>> task_soft_constraints = new Dictionary<string, List<column_constraint>>();
                    SingleA.get_column_constraints().get_task_soft_constraints(task_soft_constraints, SingleA);

                    int page_index = 0;

                    foreach (var key in task_soft_constraints.Keys)
                    {
                        // Only the first constraint in the list decides which days count as
                        // primary and whether the row is shaded.
                        SortedSet<int> primary_day_types = null;
                        SortedSet<int> days = SingleA.get_property_days("");
                        bool row_fix = false;
                        foreach (column_constraint cc in task_soft_constraints[key])
                        {
                            primary_day_types = SingleA.get_property_days(cc.primary_day_type);
                            row_fix = cc.use;
                            break;
                        }

                        IMigrantRange mr1 = ws.MigrantRange;
                        mr1.ResetRowColumn(staff_row + page_index, 1);
                        mr1.Value = key;

                        if (row_fix == true)
                        {
                            ws.SetDefaultRowStyle(staff_row + page_index, staff_row + page_index, header_style);
                        }

                        // Read from get_phases(), separately from phase_per_day above; the column
                        // offsets below use this value.
                        int phase_per_day1 = SingleA.get_phases().get_phases_per_day();

                        int previous_month_shift_days = SingleA.get_previous_month_days();

                        // Maps a phase number from get_phase_no to its min and max. A later
                        // constraint on the same phase overwrites the earlier one.
                        Dictionary<int, min_max> min_max_store = new Dictionary<int, min_max>();
                        foreach ( var cc in task_soft_constraints[key] )
                        {
                            int shift_no = SingleA.get_phases().get_phase_no(cc.shift_type);
                            min_max mm = new min_max(cc.min_value, cc.max_value);
                            min_max_store[shift_no] = mm;
                        }

                        foreach (int day in days)
                        {
                            // Days before the previous-month day count are skipped, so their
                            // summary cells stay blank.
                            if (day >= previous_month_shift_days)
                            {
                                for (int day_phase = 0; day_phase < phase_per_day1; day_phase++)
                                {

                                    // Offset of this phase from the first phase column. Example:
                                    // day 3, 6 phases per day, phase 2 gives 20, so the cell is
                                    // column 24.
                                    int column = (day * phase_per_day1) + day_phase;

                                    // calc
                                    string letter = "";
                                    // letter is the label this key produces; counting compares it
                                    // with the labels written into the staff cells.
                                    string color = SingleA.get_task_objects().get_color_and_label(key, ref letter);
                                    if ( calc_by_formula )
                                    {
                                        // 集計 countif
                                        IMigrantRange mr2 = ws.MigrantRange;
                                        mr2.ResetRowColumn(sr, date_column_index + column);
                                        string address1 = mr2.Address;

                                        mr2.ResetRowColumn(sr + staff_index - 1, date_column_index + column);
                                        string address2 = mr2.Address;

                                        IMigrantRange mr3 = ws.MigrantRange;
                                        mr3.ResetRowColumn(staff_row + page_index, date_column_index + column);
                                        string countif = "countif(" + address1 + ":" + address2 + ",\"" + letter + "\")";
                                        mr3.Formula = countif;
                                    }
                                    else
                                    {
                                        // Counts the staff rows from sr through sr + staff_index -
                                        // 1 whose cell text equals the label, then writes the
                                        // count as text in the summary row.
                                        int temp_count = 0;
                                        for (int jj = sr; jj <= sr + staff_index - 1; ++jj)
                                        {
                                            IMigrantRange mr2 = ws.MigrantRange;
                                            mr2.ResetRowColumn(jj, date_column_index + column);
                                            string letter2 = mr2.Value.ToString();
                                            if (letter == letter2)
                                            {
                                                ++temp_count;
                                            }
                                        }

                                        IMigrantRange mr3 = ws.MigrantRange;
                                        mr3.ResetRowColumn(staff_row + page_index, date_column_index + column);
                                        mr3.Value = temp_count.ToString();
                                    }
                                }

                                // Colours the counts just written by reading them back. On primary
                                // days, a phase with bounds shows red below min and yellow above
                                // min, and stays uncoloured at exactly min. Example: min 2 gives 1
                                // red, 2 none, 3 yellow. Lookups use day_phase as the key, so they
                                // match only when phase numbers equal in-day positions.
                                if ( primary_day_types.Contains(day) == true )
                                {
                                    for (int day_phase = 0; day_phase < phase_per_day1; day_phase++)
                                    {

                                        int column = (day * phase_per_day1) + day_phase;

                                        IMigrantRange mr3 = ws.MigrantRange;
                                        mr3.ResetRowColumn(staff_row + page_index, date_column_index + column);
                                        int result;
                                        if ( int.TryParse(mr3.Value.ToString(), out result ))
                                        {
                                            if (min_max_store.ContainsKey(day_phase))
                                            {
                                                if (result < min_max_store[day_phase].min)
                                                {
                                                    mr3.CellStyle.Color = System.Drawing.Color.Red;
                                                }
                                                else if (result > min_max_store[day_phase].min)
                                                {
                                                    mr3.CellStyle.Color = System.Drawing.Color.Yellow;
                                                }
                                            }
                                            else if (result > 0)
                                            {
                                                mr3.CellStyle.Color = System.Drawing.Color.Yellow;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // On days that are not primary, any positive count is shaded
                                    // orange.
                                    for (int day_phase = 0; day_phase < phase_per_day1; day_phase++)
                                    {

                                        int column = (day * phase_per_day1) + day_phase;

                                        IMigrantRange mr3 = ws.MigrantRange;
                                        mr3.ResetRowColumn(staff_row + page_index, date_column_index + column);
                                        int result;
                                        if (int.TryParse(mr3.Value.ToString(), out result))
                                        {
                                            if (result > 0)
                                            {
                                                mr3.CellStyle.Color = System.Drawing.Color.Orange;
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        ++page_index;
                    }

                    int page_index2 = 0;

                    // Each fixed label's per-staff results from SingleA.calc_result_row are
                    // written down its column from row sss, with the label itself in row sss - 1
                    // (row 4). The failed list is not read.
                    foreach (string task_name in task_names)
                    {
                        List<int> failed = null;
                        StringCollection SC = SingleA.calc_result_row( SingleA, task_name, "", members, data, ref failed, 0 );

                        int count = 0;

                        int column = task_names_column[page_index2++];

                        IMigrantRange mr1 = ws.MigrantRange;
                        mr1.ResetRowColumn(sss - 1, column);
                        mr1.Value = task_name;
                        foreach (string data1 in SC)
                        {
                            mr1.ResetRowColumn(sss + count, column);
                            mr1.Value = data1;
                            ++count;
                        }
                    }

                    // Adds a total column just after the last label column. Each active person's
                    // row gets a SUM across the label columns. Example: label columns 46 to 51 put
                    // sum(AT5:AY5) in column 52 for the first person.
                    if ( task_names_column.Count >= 1 )
                    {
                        int start_column = task_names_column[0];
                        int end_column = task_names_column[task_names_column.Count - 1];

                        IMigrantRange mr1 = ws.MigrantRange;
                        mr1.ResetRowColumn(sss - 1, end_column + 1);
                        mr1.Value = "合計";

                        List<string> tmp = SingleA.get_active_persons_list();
                        int count = 0;
                        foreach ( string dum in tmp) 
                        {
                            IMigrantRange mr2 = ws.MigrantRange;
                            mr2.ResetRowColumn(sss + count, start_column);
                            string address_start1 = mr2.Address.ToString();
                            mr2.ResetRowColumn(sss + count, end_column);
                            string address_start2= mr2.Address.ToString();

                            string sum = "sum(" + address_start1 + ":" + address_start2 + ")";

                            mr2.ResetRowColumn(sss + count, end_column + 1);
                            mr2.Formula = sum;

                            ++count;
                        }
                    }

                    // Draws a border around each day block from row 1 down to the last summary
                    // row.
                    for (int hj = 0; hj < phase_cycle; hj++)
                    {
                        ws.Range[1, date_column_index + hj * phase_per_day, staff_row + page_index - 1, date_column_index + (hj + 1) * phase_per_day - 1].BorderAround();
                    }
                }
            }

            // Autofit runs last so widths and heights reflect every value and merge written above.
            ws.UsedRange.AutofitColumns();
            ws.UsedRange.AutofitRows();
        }
    }
}
