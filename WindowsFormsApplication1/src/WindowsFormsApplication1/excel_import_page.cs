/*
 * Imports one worksheet of an Excel workbook, read through Syncfusion XlsIO, into the scheduling
 * model held by singleA, and for one sheet kind writes that model's shift schedule back into the
 * workbook. Each excel_import_page names a sheet (page_name) and a page kind (page_type, a
 * resource string), and make_import maps the kind through get_page_type to the matching reader.
 * Most readers scan the worksheets for the one whose name equals page_name and throw when none
 * matches. A reader finds its table by searching for header text with get_cell, walks fixed row
 * and column offsets from that cell, and only then passes what it collected to singleA's task,
 * shift, phase, date, property or history objects. File-path overloads such as
 * make_staff_property_by_syncfusion(string, ...) open the file, call the workbook overload and
 * turn any exception into a message box, while the members list of string3 entries carries
 * per-page options matched against resource strings.
 */
using System;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using System.Text.RegularExpressions;
using System.Resources;
using System.Drawing;
using System.Globalization;
using Syncfusion.XlsIO;
using Newtonsoft.Json;

namespace WindowsFormsApplication1 {
    /// <summary>
    /// Serializable puts every field of this class, including members and the two string2 fields,
    /// into its serialized state.
    /// </summary>
    [Serializable]
    public class excel_import_page {
        /// <summary>
        /// Each value maps to one resource string in get_column_type_string, and
        /// get_column_type_string_collection lists them in this declaration order.
        /// </summary>
        public enum ColumnType {STAFF_NAME, STAFF_NAME_NUM, PROCESS_NAME_LIST, WORKING_DAYS_NAME};
        /// <summary>
        /// get_sub_type_string maps these to the ReadProcessStaffsOnly and draw_dot_only resources,
        /// the texts that make_process_requirement and make_actual_schedule_by_syncfusion look for
        /// in the first field of members entries.
        /// </summary>
        public enum SubType {GEN_PROCESS_STAFFS_ONLY, DRAW_DOT_ONLY_SOLRINIA};
        /// <summary>
        /// When false, make_import, get_group_key_words and file-path readers such as
        /// macro_by_syncfusion(string, ...) return at once; the workbook overloads do not check it.
        /// The list-taking constructor forces it false for a null or empty page_name.
        /// </summary>
        public bool use;
        public string name = "ExcelImportPageDef";
        /// <summary>
        /// Compared with IWorksheet.Name using ordinary string equality, so case, spacing and width
        /// must match the sheet tab exactly.
        /// </summary>
        public string page_name = "";
        /// <summary>
        /// Assigned only in the constructors; none of the readers shown read it.
        /// </summary>
        public string2 row_type = new string2("", "");
        /// <summary>
        /// Several readers overwrite this with fixed header pairs before reading.
        /// make_staff_process_list_valnovo and make_actual_schedule_by_syncfusion compare its first
        /// field with the staffname_num resource to decide whether staff keys get the staff prefix.
        /// </summary>
        public string2 column_type = new string2("", "");
        /// <summary>
        /// get_page_type maps page_type onto these values. NONE_PAGE has no resource string, so
        /// get_page_type_string returns an empty string for it.
        /// </summary>
        public enum PageType { PROCESS_NAME_LIST_SOLRINIA, STAFF_PROCESS_LIST_SOLRINIA, STAFF_SCHEDULED_PROCESS_SOLRINIA, STAFF_GROUP_PROPERTY_SOLRINIA, WORKING_DAYS_SOLRINIA, WORKING_DAYS,STAFF_SCHEDULE_BY109, STAFF_PROPERTY, STAFF_TASK_PROPERTY,PROCESS_REQUIREMENT, ACTUAL_SCHEDULE_SOLRINIA, MACRO,NONE_PAGE }
        /// <summary>
        /// Holds resource text, not the enum name. get_page_type compares it with rm.GetString
        /// results, so it has to equal one of those resource entries exactly to select a reader.
        /// </summary>
        public string page_type;
        /// <summary>
        /// Mapped to resource strings by get_row_type_string; get_row_type_string_collection lists
        /// them in this order.
        /// </summary>
        public enum RowType {PROCESS_NAME_LIST, STAFF_NAME, STAFF_NAME_NUM};
        // 任意入力　スタッフリストやタスクリスト
        public List<string3> members;
        // 令和元年を2019年に変更する。
        public int convert_fm_reiwa_year(int s, string reiwa) {
            // With era text 令和 the number is shifted by 2018, so 5 becomes 2023. Any other era
            // text returns s unchanged, so a header that does not read exactly 令和 yields the raw
            // number as the year.
            if (reiwa == "令和") {
                return 2018 + s;
            }
            return s;
        }
        /// <summary>
        /// Squared Euclidean distance over R, G and B, ignoring alpha. No square root is needed
        /// because callers only compare distances. Example: (255,0,0) against (250,10,0) gives 25 +
        /// 100 + 0 = 125.
        /// </summary>
        private int color_distance(Color x, Color r) {
            return (x.R - r.R) * (x.R - r.R) + (x.G - r.G) * (x.G - r.G) + (x.B - r.B) * (x.B - r.B);
        }
        /// <summary>
        /// Maps a font colour to the level 0 to 7 whose colour from SingleA.Get_level_color lies
        /// nearest by color_distance. The comparison is strict, so on a tie the lower level is
        /// kept. make_schedule_109_by_syncfusion uses the result as the shift level of a cell.
        /// </summary>
        private int get_near_color_level(singleA SingleA, IWorkbook book, IFont font) {
            Color c = font. RGBColor;
            // int.MaxValue is larger than any possible distance (at most 3 × 255²), so level 0's
            // distance always replaces it on the first pass.
            int d = int.MaxValue;
            int level = 0;
            for (int t = 0; t <= 7; t++) {
                Color e = SingleA.Get_level_color(t);
                int v = color_distance(c, e);
                if (v < d) {
                    level = t;
                    d = v;
                }
            }
            return level;
        }
        // white RGB( 255, 255, 255)
        private bool is_white(IFont font) {
            // Returns true when the font colour is at least as far from black as from white, since
            // c.R² + c.G² + c.B² is its squared distance to black. Example: grey (128,128,128) is
            // 49152 from black and 48387 from white, so it counts as white; (127,127,127) is 48387
            // from black and 49152 from white, so it does not.
            Color w = Color.White;
            Color c = font.RGBColor;
            int d = color_distance(c, w);
            if (c.R * c.R + c.G * c.G + c.B * c.B < d) {
                return false;
            }
            return true;
        }

        // Task def from Excel
        private void make_staff_process_list_valnovo(IWorkbook workbook, singleA SingleA, ResourceManager rm) {
            // Reads a staff-by-task grid. The header row holds 氏名コード with attribute and task
            // headers beside it, and each staff row marks a task with any non-empty cell. The
            // collected task sets and attribute pairs go to the staff properties only after every
            // row is read, and the method throws when no sheet is named page_name.
            foreach (IWorksheet wk in workbook.Worksheets) {
                if (wk.Name == page_name) {
                    List<int> col_nums = new List<int>();
                    List<string> task_name = new List<string>();
                    // Fixed header pairs for this page kind. column_type.first is compared with
                    // the staffname_num resource below to decide whether keys get the staff
                    // prefix.
                    column_type = new string2("スタッフ名Num", "氏名");
                    row_type = new string2("工程名リスト", "工程名");
                    // The table's anchor: its row is the header row, and staff codes sit in its
                    // column, one per row below it.
                    IMigrantRange mr = get_cell(wk, "氏名コード");
                    int start_col = mr.Column;
                    int start_row = mr.Row;

                    // find tasknames in the same row with column name;

                    for (int i = 1; i <= start_col + 50; i++) {
                        if (i == start_col) {
                            continue;
                        }
                        mr.ResetRowColumn(start_row, i);
                        string tn = mr.Value.ToString().Trim();
                        if (tn.Length >= 1) {
                            col_nums.Add(i);
                            if (i >= start_col + 4) {
                                task_name.Add(tn);
                            }
                        }
                    }
                    // Staff rows are read for 1000 rows below the header. Blank code cells are
                    // skipped rather than treated as an end marker, so gaps in the list are
                    // allowed.
                    int row_start = start_row;
                    var last_row = row_start + 1000;
                    // dic maps a staff key to the tasks it may do, prop collects every value seen
                    // for each attribute, and stproperty holds per-staff (attribute, value) pairs.
                    // comment gives every staff read an empty comment.
                    Dictionary<string, SortedSet<string>> dic = new Dictionary<string, SortedSet<string>>();
                    Dictionary<string, SortedSet<string>> prop = new Dictionary<string, SortedSet<string>>();
                    Dictionary<string, SortedSet<string2>> stproperty = new Dictionary<string, SortedSet<string2>>();
                    Dictionary<string, String> comment = new Dictionary<string, string>();
                    // row_start +1 is the top row for data
                    // loop for staff names
                    for (int row = row_start + 1; row <= last_row; row++) {
                        mr.ResetRowColumn(row, start_col);
                        string sn = mr.Value.ToString().Trim();

                        if (sn.Length >= 1) {
                            string key = sn;
                            // The prefix is applied when the staffname_num resource equals
                            // column_type.first, which was set to スタッフ名Num above. For example, a
                            // prefix P and code 12 give the key P12.
                            if (column_type.first == rm.GetString("staffname_num")) {
                                key = rm.GetString("staff") + sn;                              
                            }
                            comment[key] = "";
                            // A new set is created on every row, so a staff code that repeats
                            // further down replaces the earlier task set. stproperty entries for
                            // that key accumulate instead, because that set is only created when
                            // missing.
                            dic[key] = new SortedSet<string>();
                            // cols_ind is a position in col_nums, not a sheet column. Positions 0
                            // to 3 are attribute columns, and position 4 onward indexes task_name
                            // at cols_ind - 4. The two line up only when exactly four non-empty
                            // headers lie in columns 1 to start_col + 3, not counting the anchor.
                            var cols_ind = 0;
                            foreach (var i in col_nums) {
                                mr.ResetRowColumn(row, i);
                                string tn = mr.Value.ToString().Trim();

                                if (cols_ind < 4) {
                                    string tmp = "工程名";

                                    if (cols_ind == 1) {
                                        tmp = "班";
                                    }
                                    // ここでは、属性をとりだしている。
                                    if (cols_ind == 2) {
                                        tmp = "早残回数Max";
                                    }
                                    if (cols_ind == 3) {
                                        tmp = "早残固定";
                                    }
                                   
                                    if (tn.Length >= 1) {
                                        // Positions 0 and 1 are given names but nothing is stored
                                        // for them. Only 早残回数Max and 早残固定 (positions 2 and 3)
                                        // reach prop and stproperty, and only when their cell is
                                        // non-empty.
                                        if (cols_ind >= 2) {
                                            if (!prop.ContainsKey(tmp)) {
                                                prop[tmp] = new SortedSet<string>();
                                            }
                                            prop[tmp].Add(tn);

                                            if (!stproperty.ContainsKey(key)) {
                                                stproperty[key] = new SortedSet<string2>();
                                            }
                                            stproperty[key].Add(new string2(tmp, tn));
                                        }
                                    }
                                }
                                else {
                                    // A task is granted by any non-empty text in its column. The
                                    // header order recorded earlier decides which task name is
                                    // added.
                                    if (tn.Length >= 1) {
                                        dic[key].Add(task_name[cols_ind - 4]);
                                    }
                                }
                                cols_ind++;
                            }
                            // Every staff row also grants その他 and NoTaskVar, whatever the row
                            // marks, so these two tasks are allowed for every imported staff.
                            dic[key].Add("その他");
                            dic[key].Add("NoTaskVar");
                        }
                    }
                    // The results are applied only once, after all rows. The return skips the
                    // not-found throw, so only the first sheet named page_name is read.
                    SingleA.get_staff_properties().replace_task_table(dic, SingleA, rm);
                    SingleA.get_staff_properties().add_staff_property(comment, stproperty);
                    return;
                }
            }
            // Reached only when no worksheet name equals page_name.
            throw (new Exception("Can not find " + page_name + "\n"));
        }
        private void make_staff_process_list_valnovo(string file, singleA SingleA, ResourceManager rm) {
            if (!use) {
                return;
            }
            // Opens the file for reading while sharing read-write access, so the open can succeed
            // while another process has the file open for writing. The workbook reader runs inside
            // a nested try, and any exception it throws is shown in a message box rather than
            // passed to the caller. The input stream is closed on both paths.
            try {
                ExcelEngine excelEngine = new ExcelEngine();
                // Read Excel File.
                FileStream inputStream = new FileStream(file, FileMode.Open, System.IO.FileAccess.Read, FileShare.ReadWrite);
                IWorkbook workbook = excelEngine.Excel.Workbooks.Open(inputStream);
                try {
                    make_staff_process_list_valnovo(workbook, SingleA, rm);
                }
                catch (Exception ex) {
                    inputStream.Close();
                    MessageBox.Show(ex.Message);
                }
                inputStream.Close();
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message);
            }
        }
        // find cell by cell name. If the size is one, then it finds 1.
        private IMigrantRange get_cell(IWorksheet worksheet, string s) {
            // Searches the sheet for s and fails with an exception when nothing is found. A single
            // hit is returned without checking its text. With several hits, the first whose
            // trimmed text equals s exactly is chosen, and none equal throws. The returned range
            // is moved by later ResetRowColumn calls, so callers read its Row and Column first.
            var rngFound = worksheet.FindAll(s, ExcelFindType.Text);
            IMigrantRange mr = worksheet.MigrantRange;
            if (rngFound == null) {
                throw (new Exception("can not find " + s + " " + worksheet.Name));
            }
            else {
                // With one hit the exact-text check below is skipped, so that cell is used even
                // when its text only partly matches s.
                if (rngFound.Length == 1) {
                    var row = rngFound[0].Row;
                    var column = rngFound[0].Column;
                    mr.ResetRowColumn(row, column);
                    return mr;
                }
                else if (rngFound.Length > 1) {
                    for (int i = 0; i < rngFound.Length; i++) {
                        var row = rngFound[i].Row;
                        var column = rngFound[i].Column;
                        mr.ResetRowColumn(row, column);
                        if (mr.Text.ToString().Trim() == s) { 
                            return mr;
                        }
                    }
                    throw (new Exception("can not find " + s + " " + worksheet.Name));

                }
                else {
                    throw (new Exception("can not find " + s + " " + worksheet.Name));
                }
            }
        }
        /// <summary>
        /// Builds phases_per_day phase units named ph0, ph1 and so on, with time strings 0:0, 1:0
        /// and so on, and grey shades that darken to Black at index 7 and lighten again. Indices
        /// past 13 fall back to White. It passes the list to set_dayphase_list. make_phase_class
        /// later reads these units by index, so this must run before any make_Nphase_shift.
        /// </summary>
        private void make_phases(int phases_per_day, singleA SingleA, ResourceManager rm) {
            List<phase_unit> dayphases = new List<phase_unit>();
            for (int j = 0; j < phases_per_day; j++) {
                phase_unit d = new phase_unit();
                d.name = "ph" + j.ToString();
                d.time_string = j.ToString() + ":0";
                d.phase_no = j;
                switch (j) {
                    case 0:
                        d.color = "White";
                        break;
                    case 1:
                        d.color = "Gainsboro";
                        break;
                    case 2:
                        d.color = "LightGray";
                        break;
                    case 3:
                        d.color = "Silver";
                        break;
                    case 4:
                        d.color = "DarkGray";
                        break;
                    case 5:
                        d.color = "Gray";
                        break;
                    case 6:
                        d.color = "DimGray";
                        break;
                    case 7:
                        d.color = "Black";
                        break;
                    case 8:
                        d.color = "DimGray";
                        break;
                    case 9:
                        d.color = "Gray";
                        break;
                    case 10:
                        d.color = "DaryGray";
                        break;
                    case 11:
                        d.color = "Silver";
                        break;
                    case 12:
                        d.color = "LightGray";
                        break;
                    case 13:
                        d.color = "Gainsboro";
                        break;
                    default:
                        d.color = "White";
                        break;
                }
                dayphases.Add(d);
            }
            SingleA.get_phases().set_dayphase_list(dayphases);
        }

        /// <summary>
        /// Builds one column constraint for task_name during one phase of the day that lies day
        /// days after StartDate, with min and max stored as text, constraint_type 1 and soft level
        /// 0. The phase index selects the shift type from get_active_phase_defs, so it must be
        /// below that list's length.
        /// </summary>
        private column_constraint make_phase_column_constraint(singleA SingleA, string task_name, int day, int phase, int max, int min, ResourceManager rm) {
            DateTime SD = SingleA.get_date_objects().get_datetime("StartDate");
            TimeSpan ts = new TimeSpan(day, 0, 0, 0);
            DateTime d = SD + ts;
            // The name joins the task, _opt_, the day's D-prefixed long date text and the phase
            // number. For task A on day 2, phase 1, it reads A_opt_D followed by the long date of
            // StartDate + 2 days, then _1.
            string dts = "D" + d.ToLongDateString();

            column_constraint cc = new column_constraint(task_name + "_opt_" + dts + "_" + phase.ToString());
            cc.use = true;
            string pdt = "D" + d.ToLongDateString();
            cc.primary_day_type = pdt;
            // The constraint applies to the group named by the all resource, not to one staff
            // property.
            cc.staff_property_type = rm.GetString("all");
            var sft_li = SingleA.get_active_phase_defs("");
            // Index phase is taken straight into the active phase list, so phase numbering here is
            // 0-based like make_phases.
            cc.shift_type = sft_li[phase];
            cc.task_type = task_name;
            cc.constraint_type = 1;
            cc.soft_constraint_level = 0;
            cc.set_min_value(min.ToString());
            cc.set_max_value(max.ToString());
            return cc;
        }

        /// <summary>
        /// Adds one date object per day from StartDate to FinishDate inclusive, each named D plus
        /// the current culture's long date text. members is appended to, not replaced, so a second
        /// call adds the same names again.
        /// </summary>
        private void make_this_month_daytypes(singleA SingleA, ResourceManager rm) {
            DateTime startdate = SingleA.get_date_objects().get_datetime("StartDate");
            DateTime finishdate = SingleA.get_date_objects().get_datetime("FinishDate");
            for (var d = startdate; d <= finishdate; d = d.AddDays(1)) {
                List<DateTime> list = new List<DateTime>();
                list.Add(d);
                // The same D-prefixed long date text is used as primary_day_type in
                // make_phase_column_constraint, which ties such constraints to these per-day
                // objects.
                string nm = "D" + d.ToLongDateString();
                SingleA.get_date_objects().members.Add(new date_object(nm, list, nm, true));
            }
        }
        /// <summary>
        /// Registers a phase class named after the shift's def_name that lists phase units
        /// start_phase to end_phase inclusive. For example, 0 and 2 give units 0, 1 and 2. Off
        /// shifts are never passed here, so they get no phase class.
        /// </summary>
        private void make_phase_class(shift_object so, singleA SingleA, int start_phase, int end_phase) {
            List<phase_unit> pl = new List<phase_unit>();
            for (int i = start_phase; i <= end_phase; i++) {
                pl.Add(SingleA.get_phases().get_phase_unit(i));
            }
            phase_class pc = new phase_class(so.def_name, pl);
            SingleA.get_phases().add(pc);
        }

        /// <summary>
        /// Puts a fresh list into the shift objects and clears the phase classes, then adds Work
        /// over phase 0 and Off. The list is assigned before items are added, so the adds below
        /// land in the shift objects' own list.
        /// </summary>
        private void make_1phase_shift(singleA SingleA, ResourceManager rm) {
            // shifts
            List<shift_object> members = new List<shift_object>();
            SingleA.get_shift_objects().members = members;
            SingleA.get_phases().members.Clear();
            shift_object so;
            // 勤務
            string col;
            col = col = "Orange";
            so = new shift_object(true, "Work", col, "W");
            so.auto_schedule = true;
            // In every make_Nphase_shift, work_hours is 16 times num_cnt, the number of phases
            // covered, so a one-phase Work gets 16.
            so.work_hours = 16; // 計算用　実際の時間ではない。
            so.num_cnt = 1;
            members.Add(so);
            make_phase_class(so, SingleA, 0, 0);

            // 休日
            string col1;
            col1 = col1 = "White";
            // Off covers no phase, so no make_phase_class call follows it and both work_hours and
            // num_cnt are 0.
            so = new shift_object(true, "Off", col1, "Y");
            so.auto_schedule = true;
            so.num_cnt = 0;
            so.work_hours = 0;
            members.Add(so);
        }
        /// <summary>
        /// Makes four shifts: Work over phases 0 and 1, PH1 and PH2 for one phase each, and Off.
        /// Labels use 1-based phase numbers (label 2 is index 1), while make_phase_class takes
        /// 0-based indices.
        /// </summary>
        private void make_2phase_shift(singleA SingleA, ResourceManager rm) {
            // shifts
            List<shift_object> members = new List<shift_object>();
            SingleA.get_shift_objects().members = members;
            SingleA.get_phases().members.Clear();
            shift_object so;
            // 勤務
            string col;
            col = col = "Orange";
            // The full-day shift covers both phases, so num_cnt is 2 and work_hours is 32.
            so = new shift_object(true, "Work", col, "W");
            so.auto_schedule = true;
            so.work_hours = 32; // 計算用　実際の時間ではない。
            so.num_cnt = 2;
            members.Add(so);
            make_phase_class(so, SingleA, 0, 1);

            // モーニング
            string col1;
            col1 = col1 = "GreenYellow";
            so = new shift_object(true, "PH1", col1, "1");
            so.auto_schedule = true;
            so.num_cnt = 1;
            so.work_hours = 16;
            members.Add(so);
            make_phase_class(so, SingleA, 0, 0);
            // イブニング
            string col2;
            col2 = col2 = "PaleGreen";
            so = new shift_object(true, "PH2", col2, "2");
            so.auto_schedule = true;
            so.num_cnt = 1;
            so.work_hours = 16;
            members.Add(so);
            make_phase_class(so, SingleA, 1, 1);
            // 休日
            string col3;
            col3 = col3 = "White";
            so = new shift_object(true, "Off", col3, "Y");
            so.auto_schedule = true;
            so.num_cnt = 0;
            so.work_hours = 0;
            members.Add(so);
        }
        /// <summary>
        /// Makes seven shifts: Work over phases 0 to 2, the two-phase spans PH12 (indices 0–1) and
        /// PH23 (1–2), the single phases PH1 to PH3, and Off.
        /// </summary>
        private void make_3phase_shift(singleA SingleA, ResourceManager rm) {
            // shifts
            List<shift_object> members = new List<shift_object>();
            SingleA.get_shift_objects().members = members;
            SingleA.get_phases().members.Clear();
            shift_object so;
            // 勤務
            string col;
            col = col = "Orange";
            so = new shift_object(true, "Work", col, "W");
            so.auto_schedule = true;
            so.work_hours = 48; // 計算用　実際の時間ではない。
            so.num_cnt = 3;
            members.Add(so);
            make_phase_class(so, SingleA, 0, 2);

            // 2x24
            string colx;
            colx = colx = "Cyan";
            so = new shift_object(true, "PH12", colx, "12");
            so.auto_schedule = true;
            so.work_hours = 32; // 計算用　実際の時間ではない。
            so.num_cnt = 2;
            members.Add(so);
            make_phase_class(so, SingleA, 0, 1);
            // 2x24
            string coly;
            coly = coly = "LightBlue";
            so = new shift_object(true, "PH23", coly, "23");
            so.auto_schedule = true;
            so.work_hours = 32; // 計算用　実際の時間ではない。
            so.num_cnt = 2;
            members.Add(so);
            make_phase_class(so, SingleA, 1, 2);
            // モーニング
            string col1;
            col1 = col1 = "GreenYellow";
            so = new shift_object(true, "PH1", col1, "1");
            so.auto_schedule = true;
            so.num_cnt = 1;
            so.work_hours = 16;
            members.Add(so);
            make_phase_class(so, SingleA, 0, 0);
            // イブニング
            string col2;
            col2 = col2 = "PaleGreen";
            so = new shift_object(true, "PH2", col2, "2");
            so.auto_schedule = true;
            so.num_cnt = 1;
            so.work_hours = 16;
            members.Add(so);
            make_phase_class(so, SingleA, 1, 1);
            string col3;
            col3 = col3 = "LightGreen";
            so = new shift_object(true, "PH3", col3, "3");
            so.auto_schedule = true;
            so.num_cnt = 1;
            so.work_hours = 16;
            members.Add(so);
            make_phase_class(so,SingleA,2, 2);
            // 休日
            string col4;
            col4 = col4 = "White";
            so = new shift_object(true, "Off", col4, "Y");
            so.auto_schedule = true;
            so.num_cnt = 0;
            so.work_hours = 0;
            members.Add(so);
        }
        /// <summary>
        /// Makes seven shifts: Work over all four phases, the three-phase spans PH13 and PH24, the
        /// two-phase spans PH12, PH23 and PH34, and Off. No single-phase shifts are made here.
        /// Label 24 names phases 2 to 4 in 1-based terms, which are indices 1 to 3.
        /// </summary>
        private void make_4phase_shift(singleA SingleA, ResourceManager rm) {
            // shifts
            List<shift_object> members = new List<shift_object>();
            SingleA.get_shift_objects().members = members;
            SingleA.get_phases().members.Clear();
            shift_object so;
            // 勤務
            string col;
            col = col = "Orange";
            so = new shift_object(true, "Work", col, "W");
            so.auto_schedule = true;
            so.work_hours = 64; // 計算用　実際の時間ではなければならない。
            so.num_cnt = 4;
            members.Add(so);
            make_phase_class(so, SingleA, 0, 3);

            // 3x24
            string colx;
            colx = colx = "Cyan";
            so = new shift_object(true, "PH13", colx, "13");
            so.auto_schedule = true;
            so.work_hours = 48; // 計算用　実際の時間ではなければならない。
            so.num_cnt = 3;
            members.Add(so);
            make_phase_class(so, SingleA, 0, 2);
            // 3x24
            string coly;
            coly = coly = "LightBlue";
            so = new shift_object(true, "PH24", coly, "24");
            so.auto_schedule = true;
            so.work_hours = 48; // 計算用　実際の時間ではなければならない。
            so.num_cnt = 3;
            members.Add(so);
            make_phase_class(so, SingleA, 1, 3);
            // 2x24
            string colz;
            colz = colz = "GreenYellow";
            so = new shift_object(true, "PH12", colz, "12");
            so.auto_schedule = true;
            so.num_cnt = 2;
            so.work_hours = 32; // 計算用　実際の時間ではなければならない。
            members.Add(so);
            make_phase_class(so, SingleA, 0, 1);
            // 2x24
            string colp;
            colp = colp = "PaleGreen";
            so = new shift_object(true, "PH23", colp, "23");
            so.auto_schedule = true;
            so.num_cnt = 2;
            so.work_hours = 32; // 計算用　実際の時間ではなければならない。
            members.Add(so);
            make_phase_class(so, SingleA, 1, 2);
            // 2x24
            string colq;
            colq = colq = "LightGreen";
            so = new shift_object(true, "PH34", colq, "34");
            so.auto_schedule = true;
            so.num_cnt = 2;
            so.work_hours = 32; // 計算用　実際の時間ではなければならない。
            members.Add(so);
            make_phase_class(so, SingleA, 2, 3);
            // 休日
            string col4;
            col4 = col4 = "White";
            so = new shift_object(true, "Off", col4, "Y");
            so.auto_schedule = true;
            so.num_cnt = 0;
            so.work_hours = 0;
            members.Add(so);
        }
        /// <summary>
        /// From five phases up there is no shift named Work. The shifts are every window of four,
        /// three and two consecutive phases plus Off: 2 + 3 + 4 + 1 = 10. A window of width w
        /// starting at index i is labelled with the digits i + 1 and i + w, so PH25 covers indices
        /// 1 to 4.
        /// </summary>
        private void make_5phase_shift(singleA SingleA, ResourceManager rm) {
            // shifts
            List<shift_object> members = new List<shift_object>();
            SingleA.get_shift_objects().members = members;
            SingleA.get_phases().members.Clear();
            shift_object so;
            // 勤務
            string col;
            col = col = "Orange";
            // The first shift here is PH14 over indices 0 to 3. It keeps the Orange colour and 64
            // work hours that Work has in the smaller sets.
            so = new shift_object(true, "PH14", col, "14");
            so.auto_schedule = true;
            so.work_hours = 64; // 計算用　実際の時間ではなければならない。
            so.num_cnt = 4;
            members.Add(so);
            make_phase_class(so, SingleA, 0, 3);

            // 4x24
            string colDarkKhaki;
            colDarkKhaki = colDarkKhaki = "DarkKhaki";
            so = new shift_object(true, "PH25", colDarkKhaki, "25");
            so.auto_schedule = true;
            so.work_hours = 64; // 計算用　実際の時間ではなければならない。
            so.num_cnt = 4;
            members.Add(so);
            make_phase_class(so, SingleA, 1, 4);

            // 3x24
            string colx;
            colx = colx = "Cyan";
            so = new shift_object(true, "PH13", colx, "13");
            so.auto_schedule = true;
            so.work_hours = 48; // 計算用　実際の時間ではなければならない。
            so.num_cnt = 3;
            members.Add(so);
            make_phase_class(so, SingleA, 0, 2);
            // 3x24
            string coly;
            coly = coly = "LightBlue";
            so = new shift_object(true, "PH24", coly, "24");
            so.auto_schedule = true;
            so.work_hours = 48; // 計算用　実際の時間ではなければならない。
            so.num_cnt = 3;
            members.Add(so);
            make_phase_class(so, SingleA, 1, 3);
            // 3x24
            string colq;
            colq = colq = "Gold";
            so = new shift_object(true, "PH35", colq, "35");
            so.auto_schedule = true;
            so.work_hours = 48; // 計算用　実際の時間ではなければならない。
            so.num_cnt = 3;
            members.Add(so);
            make_phase_class(so, SingleA, 2, 4);

            // 2x24
            string coloz;
            coloz = coloz = "GreenYellow";
            so = new shift_object(true, "PH12", coloz, "12");
            so.auto_schedule = true;
            so.num_cnt = 2;
            so.work_hours = 32; // 計算用　実際の時間ではなければならない。
            members.Add(so);
            make_phase_class(so, SingleA, 0, 1);
            // 2x24
            string colp;
            colp = colp = "PaleGreen";
            so = new shift_object(true, "PH23", colp, "23");
            so.auto_schedule = true;
            so.num_cnt = 2;
            so.work_hours = 32; // 計算用　実際の時間ではなければならない。
            members.Add(so);
            make_phase_class(so, SingleA, 1, 2);
            // 2x24
            string colr;
            colr = colr = "LightGreen";
            so = new shift_object(true, "PH34", colr, "34");
            so.auto_schedule = true;
            so.num_cnt = 2;
            so.work_hours = 32; // 計算用　実際の時間ではなければならない。
            members.Add(so);
            make_phase_class(so, SingleA, 2, 3);
            // 2x24
            string colqq;
            colqq = colqq = "MediumSpring";
            so = new shift_object(true, "PH45", colqq, "45");
            so.auto_schedule = true;
            so.num_cnt = 2;
            so.work_hours = 32; // 計算用　実際の時間ではなければならない。
            members.Add(so);
            make_phase_class(so, SingleA, 3, 4);
            // 休日
            string col4;
            col4 = col4 = "White";
            so = new shift_object(true, "Off", col4, "Y");
            so.auto_schedule = true;
            so.num_cnt = 0;
            so.work_hours = 0;
            members.Add(so);
        }
        /// <summary>
        /// Uses the same window scheme for six phases: three four-phase shifts (PH14, PH25, PH36),
        /// four three-phase shifts, five two-phase shifts and Off, 13 in all.
        /// </summary>
        private void make_6phase_shift(singleA SingleA, ResourceManager rm) {
            // shifts
            List<shift_object> members = new List<shift_object>();
            SingleA.get_shift_objects().members = members;
            SingleA.get_phases().members.Clear();
            shift_object so;
            string col;
            col = col = "Orange";
            so = new shift_object(true, "PH14", col, "14");
            so.auto_schedule = true;
            so.work_hours = 64; // 計算用　実際の時間ではなければならない。
            so.num_cnt = 4;
            members.Add(so);
            make_phase_class(so, SingleA, 0, 3);

            string colDarkKhaki;
            colDarkKhaki = colDarkKhaki = "DarkKhaki";
            so = new shift_object(true, "PH25", colDarkKhaki, "25");
            so.auto_schedule = true;
            so.work_hours = 64; // 計算用　実際の時間ではなければならない。
            so.num_cnt = 4;
            members.Add(so);
            make_phase_class(so, SingleA, 1, 4);

            string colDDD;
            colDDD = colDDD = "SlateBlue";
            so = new shift_object(true, "PH36", colDDD, "36");
            so.auto_schedule = true;
            so.work_hours = 64; // 計算用　実際の時間ではなければならない。
            so.num_cnt = 4;
            members.Add(so);
            make_phase_class(so, SingleA, 2, 5);

            // 3x24
            string colx;
            colx = colx = "Cyan";
            so = new shift_object(true, "PH13", colx, "13");
            so.auto_schedule = true;
            so.work_hours = 48; // 計算用　実際の時間ではなければならない。
            so.num_cnt = 3;
            members.Add(so);
            make_phase_class(so, SingleA, 0, 2);
            // 3x24
            string coly;
            coly = coly = "LightBlue";
            so = new shift_object(true, "PH24", coly, "24");
            so.auto_schedule = true;
            so.work_hours = 48; // 計算用　実際の時間ではなければならない。
            so.num_cnt = 3;
            members.Add(so);
            make_phase_class(so, SingleA, 1, 3);
            // 3x24
            string cole;
            cole = cole = "Gold";
            so = new shift_object(true, "PH35", cole, "35");
            so.auto_schedule = true;
            so.work_hours = 48; // 計算用　実際の時間ではなければならない。
            so.num_cnt = 3;
            members.Add(so);
            make_phase_class(so, SingleA, 2, 4);

            string colf;
            colf = colf = "Brown";
            so = new shift_object(true, "PH46", colf, "46");
            so.auto_schedule = true;
            so.work_hours = 48; // 計算用　実際の時間ではなければならない。
            so.num_cnt = 3;
            members.Add(so);
            make_phase_class(so, SingleA, 3, 5);

            // 2x24
            string colz;
            colz = colz = "GreenYellow";
            so = new shift_object(true, "PH12", colz, "12");
            so.auto_schedule = true;
            so.num_cnt = 2;
            so.work_hours = 32; // 計算用　実際の時間ではなければならない。
            members.Add(so);
            make_phase_class(so, SingleA, 0, 1);
            // 2x24
            string colp;
            colp = colp = "PaleGreen";
            so = new shift_object(true, "PH23", colp, "23");
            so.auto_schedule = true;
            so.num_cnt = 2;
            so.work_hours = 32; // 計算用　実際の時間ではなければならない。
            members.Add(so);
            make_phase_class(so, SingleA, 1, 2);
            // 2x24
            string colr;
            colr = colr = "LightGreen";
            so = new shift_object(true, "PH34", colr, "34");
            so.auto_schedule = true;
            so.num_cnt = 2;
            so.work_hours = 32; // 計算用　実際の時間ではなければならない。
            members.Add(so);
            make_phase_class(so, SingleA, 2, 3);
            // 2x24
            string colqq;
            colqq = colqq = "MediumSpring";
            so = new shift_object(true, "PH45", colqq, "45");
            so.auto_schedule = true;
            so.num_cnt = 2;
            so.work_hours = 32; // 計算用　実際の時間ではなければならない。
            members.Add(so);
            make_phase_class(so, SingleA, 3, 4);

            string colrr;
            colrr = colrr = "ForestGreen";
            so = new shift_object(true, "PH56", colrr, "56");
            so.auto_schedule = true;
            so.num_cnt = 2;
            so.work_hours = 32; // 計算用　実際の時間ではなければならない。
            members.Add(so);
            make_phase_class(so, SingleA, 4, 5);
            // 休日
            string col4;
            col4 = col4 = "White";
            so = new shift_object(true, "Off", col4, "Y");
            so.auto_schedule = true;
            so.num_cnt = 0;
            so.work_hours = 0;
            members.Add(so);
        }
        /// <summary>
        /// Uses the same window scheme for seven phases: four four-phase, five three-phase and six
        /// two-phase shifts plus Off, 16 in all. The last window of each width ends at index 6, for
        /// example PH47 over 3 to 6.
        /// </summary>
        private void make_7phase_shift(singleA SingleA, ResourceManager rm) {
            // shifts
            List<shift_object> members = new List<shift_object>();
            SingleA.get_shift_objects().members = members;
            SingleA.get_phases().members.Clear();
            shift_object so;
            string col;
            col = col = "Orange";
            so = new shift_object(true, "PH14", col, "14");
            so.auto_schedule = true;
            so.work_hours = 64; // 計算用　実際の時間ではなければならない。
            so.num_cnt = 4;
            members.Add(so);
            make_phase_class(so, SingleA, 0, 3);

            string colDarkKhaki;
            colDarkKhaki = colDarkKhaki = "DarkKhaki";
            so = new shift_object(true, "PH25", colDarkKhaki, "25");
            so.auto_schedule = true;
            so.work_hours = 64; // 計算用　実際の時間ではなければならない。
            so.num_cnt = 4;
            members.Add(so);
            make_phase_class(so, SingleA, 1, 4);

            string colDDD;
            colDDD = colDDD = "SlateBlue";
            so = new shift_object(true, "PH36", colDDD, "36");
            so.auto_schedule = true;
            so.work_hours = 64; // 計算用　実際の時間ではなければならない。
            so.num_cnt = 4;
            members.Add(so);
            make_phase_class(so, SingleA, 2, 5);

            string color;
            color = color = "Pink";
            so = new shift_object(true, "PH47", color, "47");
            so.auto_schedule = true;
            so.work_hours = 64; // 計算用　実際の時間ではなければならない。
            so.num_cnt = 4;
            members.Add(so);
            make_phase_class(so, SingleA, 3, 6);

            // 3x24
            string colx;
            colx = colx = "Cyan";
            so = new shift_object(true, "PH13", colx, "13");
            so.auto_schedule = true;
            so.work_hours = 48; // 計算用　実際の時間ではなければならない。
            so.num_cnt = 3;
            members.Add(so);
            make_phase_class(so, SingleA, 0, 2);
            // 3x24
            string coly;
            coly = coly = "LightBlue";
            so = new shift_object(true, "PH24", coly, "24");
            so.auto_schedule = true;
            so.work_hours = 48; // 計算用　実際の時間ではなければならない。
            so.num_cnt = 3;
            members.Add(so);
            make_phase_class(so, SingleA, 1, 3);
            // 3x24
            string cole;
            cole = cole = "Gold";
            so = new shift_object(true, "PH35", cole, "35");
            so.auto_schedule = true;
            so.work_hours = 48; // 計算用　実際の時間ではなければならない。
            so.num_cnt = 3;
            members.Add(so);
            make_phase_class(so, SingleA, 2, 4);

            string colf;
            colf = colf = "Brown";
            so = new shift_object(true, "PH46", colf, "46");
            so.auto_schedule = true;
            so.work_hours = 48; // 計算用　実際の時間ではなければならない。
            so.num_cnt = 3;
            members.Add(so);
            make_phase_class(so, SingleA, 3, 5);

            string colg;
            colg = colg = "Tomato";
            so = new shift_object(true, "PH57", colg, "57");
            so.auto_schedule = true;
            so.work_hours = 48; // 計算用　実際の時間ではなければならない。
            so.num_cnt = 3;
            members.Add(so);
            make_phase_class(so, SingleA, 4, 6);

            // 2x24
            string colz;
            colz = colz = "GreenYellow";
            so = new shift_object(true, "PH12", colz, "12");
            so.auto_schedule = true;
            so.num_cnt = 2;
            so.work_hours = 32; // 計算用　実際の時間ではなければならない。
            members.Add(so);
            make_phase_class(so, SingleA, 0, 1);
            // 2x24
            string colp;
            colp = colp = "PaleGreen";
            so = new shift_object(true, "PH23", colp, "23");
            so.auto_schedule = true;
            so.num_cnt = 2;
            so.work_hours = 32; // 計算用　実際の時間ではなければならない。
            members.Add(so);
            make_phase_class(so, SingleA, 1, 2);
            // 2x24
            string colr;
            colr = colr = "LightGreen";
            so = new shift_object(true, "PH34", colr, "34");
            so.auto_schedule = true;
            so.num_cnt = 2;
            so.work_hours = 32; // 計算用　実際の時間ではなければならない。
            members.Add(so);
            make_phase_class(so, SingleA, 2, 3);
            // 2x24
            string colqq;
            colqq = colqq = "MediumSpring";
            so = new shift_object(true, "PH45", colqq, "45");
            so.auto_schedule = true;
            so.num_cnt = 2;
            so.work_hours = 32; // 計算用　実際の時間ではなければならない。
            members.Add(so);
            make_phase_class(so, SingleA, 3, 4);

            string colrr;
            colrr = colrr = "ForestGreen";
            so = new shift_object(true, "PH56", colrr, "56");
            so.auto_schedule = true;
            so.num_cnt = 2;
            so.work_hours = 32; // 計算用　実際の時間ではなければならない。
            members.Add(so);
            make_phase_class(so, SingleA, 4, 5);

            string colGreen;
            colGreen = colGreen = "DarkOliveGreen";
            so = new shift_object(true, "PH67", colGreen, "67");
            so.auto_schedule = true;
            so.num_cnt = 2;
            so.work_hours = 32; // 計算用　実際の時間ではなければならない。
            members.Add(so);
            make_phase_class(so, SingleA, 5, 6);

            // 休日
            string col4;
            col4 = col4 = "White";
            so = new shift_object(true, "Off", col4, "Y");
            so.auto_schedule = true;
            so.num_cnt = 0;
            so.work_hours = 0;
            members.Add(so);
        }
        /// <summary>
        /// Uses the same window scheme for eight phases: five four-phase, six three-phase and seven
        /// two-phase shifts plus Off, 19 in all. PH58 covers indices 4 to 7 and PH78 covers 6 and
        /// 7.
        /// </summary>
        private void make_8phase_shift(singleA SingleA, ResourceManager rm) {
            // shifts
            List<shift_object> members = new List<shift_object>();
            SingleA.get_shift_objects().members = members;
            SingleA.get_phases().members.Clear();
            shift_object so;
            // 勤務
            string col;
            col = col = "Orange";
            so = new shift_object(true, "PH14", col, "14");
            so.auto_schedule = true;
            so.work_hours = 64; // 計算用　実際の時間ではなければならない。
            so.num_cnt = 4;
            members.Add(so);
            make_phase_class(so, SingleA, 0, 3);

            string colDarkKhaki;
            colDarkKhaki = colDarkKhaki = "DarkKhaki";
            so = new shift_object(true, "PH25", colDarkKhaki, "25");
            so.auto_schedule = true;
            so.work_hours = 64; // 計算用　実際の時間ではなければならない。
            so.num_cnt = 4;
            members.Add(so);
            make_phase_class(so, SingleA, 1, 4);

            string colDDD;
            colDDD = colDDD = "SlateBlue";
            so = new shift_object(true, "PH36", colDDD, "36");
            so.auto_schedule = true;
            so.work_hours = 64; // 計算用　実際の時間ではなければならない。
            so.num_cnt = 4;
            members.Add(so);
            make_phase_class(so, SingleA, 2, 5);

            string colEEE;
            colEEE = colEEE = "Pink";
            so = new shift_object(true, "PH47", colEEE, "47");
            so.auto_schedule = true;
            so.work_hours = 64; // 計算用　実際の時間ではなければならない。
            so.num_cnt = 4;
            members.Add(so);
            make_phase_class(so, SingleA, 3, 6);

            string colFFF;
            colFFF = colFFF = "BurlyWood";
            so = new shift_object(true, "PH58", colFFF, "58");
            so.auto_schedule = true;
            so.work_hours = 64; // 計算用　実際の時間ではなければならない。
            so.num_cnt = 4;
            members.Add(so);
            make_phase_class(so, SingleA, 4, 7);

            // 3x24
            string colx;
            colx = colx = "Cyan";
            so = new shift_object(true, "PH13", colx, "13");
            so.auto_schedule = true;
            so.work_hours = 48; // 計算用　実際の時間ではなければならない。
            so.num_cnt = 3;
            members.Add(so);
            make_phase_class(so, SingleA, 0, 2);
            // 3x24
            string coly;
            coly = coly = "LightBlue";
            so = new shift_object(true, "PH24", coly, "24");
            so.auto_schedule = true;
            so.work_hours = 48; // 計算用　実際の時間ではなければならない。
            so.num_cnt = 3;
            members.Add(so);
            make_phase_class(so, SingleA, 1, 3);
            // 3x24
            string cole;
            cole = cole = "Gold";
            so = new shift_object(true, "PH35", cole, "35");
            so.auto_schedule = true;
            so.work_hours = 48; // 計算用　実際の時間ではなければならない。
            so.num_cnt = 3;
            members.Add(so);
            make_phase_class(so, SingleA, 2, 4);

            string colf;
            colf = colf = "Brown";
            so = new shift_object(true, "PH46", colf, "46");
            so.auto_schedule = true;
            so.work_hours = 48; // 計算用　実際の時間ではなければならない。
            so.num_cnt = 3;
            members.Add(so);
            make_phase_class(so, SingleA, 3, 5);

            string colg;
            colg = colg = "Tomato";
            so = new shift_object(true, "PH57", colg, "57");
            so.auto_schedule = true;
            so.work_hours = 48; // 計算用　実際の時間ではなければならない。
            so.num_cnt = 3;
            members.Add(so);
            make_phase_class(so, SingleA, 4, 6);

            string colgg;
            colgg = colgg = "CadetBlue";
            so = new shift_object(true, "PH68", colgg, "68");
            so.auto_schedule = true;
            so.work_hours = 48; // 計算用　実際の時間ではなければならない。
            so.num_cnt = 3;
            members.Add(so);
            make_phase_class(so, SingleA, 5, 7);

            // 2x24
            string colz;
            colz = colz = "GreenYellow";
            so = new shift_object(true, "PH12", colz, "12");
            so.auto_schedule = true;
            so.num_cnt = 2;
            so.work_hours = 32; // 計算用　実際の時間ではなければならない。
            members.Add(so);
            make_phase_class(so, SingleA, 0, 1);
            // 2x24
            string colp;
            colp = colp = "PaleGreen";
            so = new shift_object(true, "PH23", colp, "23");
            so.auto_schedule = true;
            so.num_cnt = 2;
            so.work_hours = 32; // 計算用　実際の時間ではなければならない。
            members.Add(so);
            make_phase_class(so, SingleA, 1, 2);
            // 2x24
            string colr;
            colr = colr = "LightGreen";
            so = new shift_object(true, "PH34", colr, "34");
            so.auto_schedule = true;
            so.num_cnt = 2;
            so.work_hours = 32; // 計算用　実際の時間ではなければならない。
            members.Add(so);
            make_phase_class(so, SingleA, 2, 3);
            // 2x24
            string colqq;
            colqq = colqq = "MediumSpring";
            so = new shift_object(true, "PH45", colqq, "45");
            so.auto_schedule = true;
            so.num_cnt = 2;
            so.work_hours = 32; // 計算用　実際の時間ではなければならない。
            members.Add(so);
            make_phase_class(so, SingleA, 3, 4);

            string colrr;
            colrr = colrr = "ForestGreen";
            so = new shift_object(true, "PH56", colrr, "56");
            so.auto_schedule = true;
            so.num_cnt = 2;
            so.work_hours = 32; // 計算用　実際の時間ではなければならない。
            members.Add(so);
            make_phase_class(so, SingleA, 4, 5);

            string colGreen;
            colGreen = colGreen = "DarkOliveGreen";
            so = new shift_object(true, "PH67", colGreen, "67");
            so.auto_schedule = true;
            so.num_cnt = 2;
            so.work_hours = 32; // 計算用　実際の時間ではなければならない。
            members.Add(so);
            make_phase_class(so, SingleA, 5, 6);

            string colp2;
            colp2 = colp2 = "LightGray";
            so = new shift_object(true, "PH78", colp2, "78");
            so.auto_schedule = true;
            so.num_cnt = 2;
            so.work_hours = 32; // 計算用　実際の時間ではなければならない。
            members.Add(so);
            make_phase_class(so, SingleA, 6, 7);
            // 休日
            string col4;
            col4 = col4 = "White";
            so = new shift_object(true, "Off", col4, "Y");
            so.auto_schedule = true;
            so.num_cnt = 0;
            so.work_hours = 0;
            members.Add(so);
        }

        /// <summary>
        /// Gives every active person the full set of active tasks by passing one shared sorted set
        /// to replace_tasks for each name from get_active_persons_list. The SortedSet also
        /// collapses duplicate task names. make_process_requirement calls this at its end.
        /// </summary>
        private void enable_all_tasks_per_staff(singleA SingleA, ResourceManager rm) {
            var tasks = SingleA.get_active_task_collections(false);
            SortedSet<string>  ss = new SortedSet<string>();
            foreach (string t in tasks) {
                ss.Add(t);
            }
            var persons = SingleA.get_active_staffs();
            foreach (string p in SingleA.get_staff_properties().get_active_persons_list()) {
                SingleA.get_staff_properties().replace_tasks(p, ss);
            }
        }
        /// <summary>
        /// Does the same for shifts: collects the active shift names into a sorted set and passes
        /// it to replace_shifts for every active person.
        /// </summary>
        private void enable_all_shifts_per_staff(singleA SingleA, ResourceManager rm) {
            StringCollection shifts = new StringCollection();
            SingleA.get_shift_objects().get_active_shift_collections(shifts);
            SortedSet <string > ss = new SortedSet<string>();
            foreach (string s in shifts) {
                ss.Add(s);
            }
            var persons = SingleA.get_active_staffs();
            foreach (string p in SingleA.get_staff_properties().get_active_persons_list()) {
                SingleA.get_staff_properties().replace_shifts(p, ss);
            }
        }
        // Half size
        public static string  ZenToHanNum(string s)  {
	        // Replaces each full-width digit ０ to ９ with its ASCII digit by offsetting its code
	        // from '０', leaving all other characters as they are. For example, "１２" becomes "12",
	        // which int.TryParse can then read.
	        return Regex.Replace(s,"[０-９]", p => ((char)(p.Value[0] - '０' + '0')).ToString());
	    }
        /// <summary>
        /// Reads a requirement sheet: the number of phases per day, then a pair of rows per task
        /// holding one value per day and phase in each row. Without the ReadProcessStaffsOnly
        /// option it first rebuilds phases, shifts and the constraint group. With the option it
        /// checks that the phase count matches the project and refills the existing excel_gen
        /// group. Nothing is raised when no sheet matches page_name.
        /// </summary>
        private void make_process_requirement(IWorkbook workbook, singleA SingleA, ResourceManager rm) {
            foreach (IWorksheet worksheet in workbook.Worksheets) {
                if (worksheet.Name == page_name) {
                    int phases_per_day = 0;
                    bool restore_read = false;
                    // Any members entry whose first field equals the ReadProcessStaffsOnly
                    // resource turns on restore mode.
                    foreach (var m in members) {
                        if (m.first == rm.GetString("ReadProcessStaffsOnly")) {
                            restore_read = true;
                            break;
                        }
                    }
                    // Readout phases
                    {
                        // The phases label holds its value in the cell just to its right. That
                        // value must parse as an integer, otherwise the import throws.
                        IMigrantRange mr = get_cell(worksheet, rm.GetString("phases"));
                        IMigrantRange mr1 = worksheet.MigrantRange;
                        mr1.ResetRowColumn(mr.Row, mr.Column + 1);
                        string p = mr1.Value.ToString().Trim();
                        if (!int.TryParse(p, out phases_per_day)) {
                            throw (new Exception("can not phases per Day\n"));
                        }
                        if (!restore_read) {
                            make_phases(phases_per_day, SingleA, rm);
                            // Only 1 to 8 phases have shift sets. Any other count throws here,
                            // after make_phases has already replaced the day-phase list.
                            switch (phases_per_day) {
                                case 1:
                                    make_1phase_shift(SingleA, rm);
                                    break;
                                case 2:
                                    make_2phase_shift(SingleA, rm);
                                    break;
                                case 3:
                                    make_3phase_shift(SingleA, rm);
                                    break;
                                case 4:
                                    make_4phase_shift(SingleA, rm);
                                    break;
                                case 5:
                                    make_5phase_shift(SingleA, rm);
                                    break;
                                case 6:
                                    make_6phase_shift(SingleA, rm);
                                    break;
                                case 7:
                                    make_7phase_shift(SingleA, rm);
                                    break;
                                case 8:
                                    make_8phase_shift(SingleA, rm);
                                    break;
                                default:
                                    throw (new Exception("Unsupported Phases\n"));
                            }
                        }
                        else {
                            // In restore mode a phase count that differs from the project shows a
                            // message and returns before any row is read.
                            if (SingleA.get_phases_per_day() != phases_per_day) {
                                MessageBox.Show("Read phases does not match the phases in the project.");
                                return;
                            }
                        }
                    }
                    // Task names sit in the processname column and day/phase values start three
                    // columns to its right. Data starts in the row below that header and runs to
                    // header row + 99 in steps of two, because each task takes two rows.
                    IMigrantRange mr2 = get_cell(worksheet, rm.GetString("processname"));
                    var process_name_col = mr2.Column;
                    var process_col = mr2.Column + 3;
                    var process_day_step = phases_per_day;
                    var process_row = mr2.Row - 1;
                    var satrt_row = mr2.Row + 1;
                    var attribute_col = get_cell(worksheet, rm.GetString("attribute")).Column;
                    var end_row = process_row + 100;
                    // days fixes how many day blocks are read per row. previous_days fixes the
                    // padding placed before them.
                    var days = SingleA.get_this_month_days();
                    var previous_days = SingleA.get_previous_month_days();
                    List<string_string2_list> list_of_task_names = new List<string_string2_list>();
                    column_constraints_group cg = null;
                    if (!restore_read) {
                        // Fresh mode starts a new constraint group through
                        // clear_and_add_constraint_group_with_phase_mode and empties
                        // SingleA.TO.members before any row is read.
                        cg = SingleA.get_column_constraints().clear_and_add_constraint_group_with_phase_mode(
                        rm);
                        SingleA.TO.members.Clear();
                    }
                    else {
                        // Restore mode reuses the group named excel_gen and empties it, so
                        // constraints from an earlier import are not kept.
                        cg = SingleA.get_column_constraints().get_group("excel_gen");
                        cg.members.Clear();
                    }
                    for (int row1 = satrt_row; row1 <= end_row; row1 += 2) {
                        // Task Name
                        IMigrantRange mr = worksheet.MigrantRange;
                        mr.ResetRowColumn(row1, process_name_col);
                        string task_name = mr.Value.ToString().Trim();
                        mr.ResetRowColumn(row1, attribute_col);
                        string attribute = mr.Value.ToString().Trim();
                        // A non-empty attribute must already exist as a group property. Otherwise
                        // the import stops with a message, and the constraints and task objects
                        // added for earlier rows stay in place.
                        if (attribute.Length >= 1) {
                            if (!SingleA.get_group_properties().has_member(attribute)) {
                                MessageBox.Show(attribute + " " + rm.GetString("attribute_name_tobe_specified"));
                                return;
                            }
                        }
                        if (task_name.Length >= 1 || attribute.Length >= 1) {
                            // A blank task name next to an attribute continues the task of the
                            // previous row pair, which lets one task carry requirements for
                            // several attributes. The first data row cannot be such a
                            // continuation.
                            if (task_name.Length == 0) {
                                if (list_of_task_names.Count == 0) {
                                    MessageBox.Show(rm.GetString("taskname") + "should be specified.\n");
                                    return;
                                }
                                task_name = list_of_task_names[list_of_task_names.Count - 1].task_name;
                            }
                            // Without an attribute the requirement applies to the group named by
                            // the all resource.
                            if (attribute.Length == 0) {
                                attribute = rm.GetString("all");
                            }
                            var collo = "LightBlue";
                            // The colour depends on how many task objects already exist: 1 gives
                            // Cyan, 2 Blue, 3 Green, 4 LightGreen, 5 Grey, and 0 or 6 and above
                            // Yellow. The LightBlue starting value is overwritten on every branch.
                            int indx = SingleA.TO.get_nbr_of_task_objects();
                            if (indx == 1) {
                                collo = "Cyan";
                            }
                            else if (indx == 2) {
                                collo = "Blue";
                            }
                            else if (indx == 3) {
                                collo = "Green";
                            }
                            else if (indx == 4) {
                                collo = "LightGreen";
                            }
                            else if (indx == 5) {
                                collo = "Grey";
                            }
                            else {
                                collo = "Yellow";
                            }
                            // The list starts with one empty pair per phase of each previous-month
                            // day, so this month's day k, phase p sits at index (previous_days +
                            // k) × phases + p. For example, 3 previous days and 2 phases put six
                            // empty pairs before day 0.
                            List<string2> list = new List<string2>();
                            for (int c = 0; c < previous_days * phases_per_day; c++) {
                                list.Add(new string2("", ""));

                            }
                            for (int day = 0; day < days; day++) {
                                for (int ph = 0; ph < phases_per_day; ph++) {
                                    // Each day takes phases_per_day columns. With 3 phases and
                                    // values starting at column 10, day 2 phase 1 is column 10 + 6
                                    // + 1 = 17.
                                    var col = ph + day * phases_per_day + process_col;
                                    mr.ResetRowColumn(row1, col);
                                    // Upper row: a number after full-width conversion, else empty.
                                    // -1 is the not-read marker, so a typed -1 is also stored as
                                    // empty.
                                    string val_str = ZenToHanNum(mr.Value.ToString().Trim());
                                    int val2 = -1;
                                    if (!int.TryParse(val_str, out val2)) {
                                        val2 = -1;
                                    }
                                    string val_str2 = "";
                                    if (val2 != -1) {
                                        val_str2 = val2.ToString();
                                    }
                                    mr.ResetRowColumn(row1 + 1, col);
                                    // Lower row: read the same way, but 0 is the marker here, so a
                                    // typed 0 is stored as empty.
                                    var r = ZenToHanNum(mr.Value.ToString().Trim());
                                    int v2 = 0;
                                    if (!int.TryParse(r, out v2)) {
                                        v2 = 0;
                                    }
                                    string r2_str = "";
                                    if (v2 != 0) {
                                        r2_str = v2.ToString();
                                    }
                                    list.Add(new string2(val_str2, r2_str));
                                }
                            }
                            // A repeated task name overwrites the list stored under that
                            // attribute, so the later row pair wins. A new name gets a task object
                            // (in fresh mode only) numbered one above the current count, then a
                            // fresh attribute dictionary.
                            bool finded = false;
                            foreach (var c in list_of_task_names) {
                                if (c.task_name == task_name) {
                                    finded = true;
                                    c.Dic[attribute] = list;
                                }
                            }
                            if (!finded) {
                                if (!restore_read) {
                                    // task name color
                                    task_object tobj = new task_object(
                                        true, task_name, collo,
                                        (SingleA.TO.get_nbr_of_task_objects() + 1).ToString(), true);
                                    SingleA.TO.add_member(tobj);
                                }

                                Dictionary<string, List<string2>> dic = new Dictionary<string, List<string2>>();
                                dic[attribute] = list;
                                string_string2_list cc = new string_string2_list(task_name, dic);
                                list_of_task_names.Add(cc);
                            }
                            // if column write and add constraints
                            if (cg != null) {
                                // One call per row pair, so a task named on several row pairs gets
                                // one constraint call for each pair.
                                cg.add_column_task_constraint_daystaffs(
                                    SingleA, task_name, attribute, rm);
                            }
                        }
                    }
                    // add constraints
                    SingleA.TSch.set_days_property(list_of_task_names);
                    // set_days_property receives every task with its attribute lists in both
                    // modes. Every active staff is then given every active task and shift.
                    if (cg != null) {
                        enable_all_tasks_per_staff(SingleA, rm);
                        enable_all_shifts_per_staff(SingleA, rm);
                    }
                }
            }
        }
        // SOLRINIA
        private void make_process_name_list_valnovo(IWorkbook workbook, singleA SingleA,ResourceManager rm) {
            // Reads a task definition sheet. Each row under the 工程名 header defines a task whose
            // colour is the name cell's fill, and the columns to its right give per-shift minimum
            // staff, soft level, working-day name, enable flag and label. It clears the task
            // objects and starts a fresh constraint group, then restores only the existing その他
            // task object and adds NoTaskVar.
            bool found = false;
            foreach (IWorksheet worksheet in workbook.Worksheets) {
                if (worksheet.Name == page_name) {
                    column_type = new string2("工程名リスト", "工程名");
                    // Overwrites members with a fixed column layout. When this page came from the
                    // list-taking constructor, that list object belongs to the caller as well.
                    members.Clear();
                    members.Add(new string3("シフト名Min", "勤務１", "勤務１"));
                    members.Add(new string3("シフト名Min", "勤務２", "勤務２"));
                    members.Add(new string3("シフト名Min", "勤務３", "勤務３"));
                    members.Add(new string3("コメント", "", ""));
                    members.Add(new string3("ソフトレベル", "", ""));
                    members.Add(new string3("稼働日", "", ""));
                    members.Add(new string3("適用", "", ""));
                    members.Add(new string3("ラベル", "", ""));
                    // column_type.second is 工程名, so the header cell reading 工程名 anchors the table.
                    IMigrantRange mr = get_cell(worksheet, column_type.second);
                    var name_col = mr.Column;
                    // -1 marks an optional column that is missing. get_cell throws for a missing
                    // header, and the empty catch keeps -1.
                    int enable_col = -1;
                    int label_col = -1;
                    try {
                        enable_col = get_cell(worksheet, rm.GetString("enable")).Column;
                    }
                    catch {

                    }
                    try {
                        label_col = get_cell(worksheet, rm.GetString("label")).Column;
                    }
                    catch {
                    }
                    // last_row is row 100 of the sheet, not an offset from the header.
                    var last_row = 100;
                    // row_start +1 is the top row for data
                    var start_row = mr.Row;
                    // Saved before clear_members so it can be added back after the rows are read.
                    // It is null when no such task exists.
                    task_object others_task = SingleA.get_task_objects().get_task_object("その他");
                    SingleA.get_task_objects().clear_members();
                    column_constraints_group cg = SingleA.get_column_constraints().clear_and_add_constraint_group_with_phase_mode(
                        rm);
                    for (int row = start_row + 1; row <= last_row; row++) {
                        // Task Name
                        mr.ResetRowColumn(row,name_col);
                        string task_name = mr.Value.ToString().Trim();
                        // The task colour is the name cell's fill, converted to text with
                        // ColorTranslator.ToHtml.
                        string color = ColorTranslator.ToHtml(mr.CellStyle.Color);
                        // Shift names and corresponding minimul requirements
                        if (task_name.Length >= 1) {
                            // col_width is the sheet column for the current members entry. The
                            // first entry reads name_col + 2, and each entry moves one column
                            // right whether it is read or not. With the layout above, the shift
                            // minimums come from name_col + 2 to + 4, the soft level from + 6 and
                            // the working days from + 7, as long as the resource strings equal
                            // those first fields.
                            int col_width = name_col + 2;
                            int working_days = 0;
                            string working_days_string = "";
                            bool enable = true;
                            string label = "";

                            List<string2> list = new List<string2>();
                            foreach (var general_member in members) {
                                if (general_member.first == rm.GetString("shiftname_min")) {
                                    mr.ResetRowColumn(row, col_width);
                                    string shift_name = mr.Value.ToString().Trim();
                                    int min;
                                    // Only numeric cells become requirements. The pair stores the
                                    // shift name from the entry's third field and the number as
                                    // text.
                                    if (int.TryParse(shift_name, out min)) {
                                        string c = general_member.third;
                                        string c2 = shift_name;
                                        list.Add(new string2(c, c2));
                                    }
                                }
                                else if (general_member.first == rm.GetString("comment")) {
                                }
                                else if (general_member.first == rm.GetString("workingdays")) {
                                    mr.ResetRowColumn(row, col_width);
                                    working_days_string = mr.Value.ToString().Trim();
                                }
                                else if (general_member.first == rm.GetString("softlevel")) {
                                    mr.ResetRowColumn(row, col_width);
                                    int softlevel;
                                    if (int.TryParse(mr.Value.ToString().Trim(), out softlevel)) {
                                        // The soft level is kept in working_days, which is passed
                                        // as the seventh argument of add_column_task_constraint.
                                        // working_days_string carries the working-day name.
                                        working_days = softlevel;
                                    }
                                }

                                col_width++;
                            }
                            // The enable column is optional. When present, an empty cell disables
                            // the task's constraints; when absent, enable stays true.
                            if (enable_col >= 1) {
                                mr.ResetRowColumn(row, enable_col);
                                if (mr.Value.ToString().Trim().Length >= 1) {
                                    enable = true;
                                }
                                else {
                                    enable = false;
                                }
                            }
                            if (label_col >=1) {
                                mr.ResetRowColumn(row, label_col);
                                label = mr.Value.ToString().Trim();
                            }
                            bool set_constraint = false;
                            // プロセスに対する制約
                            foreach (string2 l in list) {
                                // Each numeric shift minimum adds one constraint with min equal to
                                // max. For example, 勤務１ = 3 passes 3 as both bounds for that
                                // shift.
                                string task = l.first;
                                int.TryParse(l.second, out int min);
                                int max = min;
                                set_constraint = true;
                                cg.add_column_task_constraint(SingleA, enable,task_name, task, min, max, working_days, 1, working_days_string, rm);
                            }
                            // Tasks with at least one requirement are added with true and the rest
                            // with false. The label is passed in both cases.
                            if (set_constraint) {
                                SingleA.add_task_variable(task_name, color, label, true);
                            }
                            else {
                                SingleA.add_task_variable(task_name, color, label, false);
                            }
                        }
                    }
                    // Puts the saved その他 object back after the loop, because clear_members removed
                    // it.
                    if (others_task  != null) {
                        SingleA.get_task_objects().add_member(others_task);
                    }
                    SingleA.add_task_variable("NoTaskVar", "LightGreen","", true);
                    found = true;
                }
            }
            // Reached only when no sheet name equals page_name. The file-path overload shows this
            // message in a dialog.
            if (!found) {
                throw (new Exception(page_name + "が見つかりませんでした。\n"));
            }
        }
        private void make_process_requirement(string file, singleA SingleA, ResourceManager rm) {

        }
        /// <summary>
        /// Opens the file and runs the workbook reader the same way as the other file-path
        /// overloads, with read access shared for read-write. Any failure is shown in a message
        /// box, and the stream is closed before returning.
        /// </summary>
        private void make_process_name_list_valnovo(string file, singleA SingleA, ResourceManager rm) {
            if (!use) {
                return;
            }
            try {
                ExcelEngine excelEngine = new ExcelEngine();
                // Read Excel File.
                FileStream inputStream = new FileStream(file, FileMode.Open, System.IO.FileAccess.Read, FileShare.ReadWrite);
                IWorkbook workbook = excelEngine.Excel.Workbooks.Open(inputStream);
                try {
                    make_process_name_list_valnovo(workbook, SingleA, rm);
                }
                catch (Exception ex) {
                    inputStream.Close();
                    MessageBox.Show(ex.Message);
                    return;
                }
                inputStream.Close();
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message);
            }
        }

        // 職員工程による印刷の処理
        public string process_conversion(string s1, Dictionary<string, string> process_table) {
            // Normalises a process text. Parentheses are removed, the sheet's conversion table is
            // tried first, and then fixed aliases are compared ignoring case and character width,
            // so full-width ＡＰ or lower-case ap both give AP1. Text that matches nothing comes
            // back without its parentheses, so (X9) gives X9.
            string s = s1.Replace("(", "").Replace(")", "");
            if (process_table.ContainsKey(s)) {
                return process_table[s];
            }
            // The table lookup is exact and comes first, so a table key takes priority over the
            // built-in aliases below.
            CompareInfo comp = CultureInfo.CurrentCulture.CompareInfo;
            if (comp.Compare(s, "AP", CompareOptions.IgnoreCase | CompareOptions.IgnoreWidth) == 0) {
                return "AP1";
            }
            if (comp.Compare(s, "AP炉内", CompareOptions.IgnoreCase | CompareOptions.IgnoreWidth) == 0) {
                return "AP1";
            }

            if (comp.Compare(s, "R", CompareOptions.IgnoreCase | CompareOptions.IgnoreWidth) == 0) {
                return "R1";
            }
            if (comp.Compare(s, "S2", CompareOptions.IgnoreCase | CompareOptions.IgnoreWidth) == 0) {
                return "S12";
            }
            if (comp.Compare(s, "H2", CompareOptions.IgnoreCase | CompareOptions.IgnoreWidth) == 0) {
                return "S12";
            }

            if (comp.Compare(s, "P", CompareOptions.IgnoreCase | CompareOptions.IgnoreWidth) == 0) {
                return "P1";
            }
            if (comp.Compare(s, "P3物流", CompareOptions.IgnoreCase | CompareOptions.IgnoreWidth) == 0) {
                return "P3";
            }

            if (comp.Compare(s, "S4", CompareOptions.IgnoreCase | CompareOptions.IgnoreWidth) == 0) {
                return "S410";
            }

            if (comp.Compare(s, "S6", CompareOptions.IgnoreCase | CompareOptions.IgnoreWidth) == 0) {
                return "S67";
            }
            if (comp.Compare(s, "TL", CompareOptions.IgnoreCase | CompareOptions.IgnoreWidth) == 0) {
                return "S67";
            }

            if (comp.Compare(s, "G", CompareOptions.IgnoreCase | CompareOptions.IgnoreWidth) == 0) {
                return "G";
            }
            if (comp.Compare(s, "G1", CompareOptions.IgnoreCase | CompareOptions.IgnoreWidth) == 0) {
                return "G";
            }
            if (comp.Compare(s, "G2", CompareOptions.IgnoreCase | CompareOptions.IgnoreWidth) == 0) {
                return "G";
            }
            if (comp.Compare(s, "G3", CompareOptions.IgnoreCase | CompareOptions.IgnoreWidth) == 0) {
                return "G";
            }

            if (comp.Compare(s, "F", CompareOptions.IgnoreCase | CompareOptions.IgnoreWidth) == 0) {
                return "F";
            }

            if (comp.Compare(s, "ST", CompareOptions.IgnoreCase | CompareOptions.IgnoreWidth) == 0) {
                return "STT1";
            }
            if (comp.Compare(s, "PL", CompareOptions.IgnoreCase | CompareOptions.IgnoreWidth) == 0) {
                return "PL1";
            }
            if (comp.Compare(s, "湯入", CompareOptions.IgnoreCase | CompareOptions.IgnoreWidth) == 0) {
                return "HC";
            }

            return s;
        }
        // 欠とか年休とか
        public bool known_items(string s, List<string> known_items_list) {
            // Exact, case-sensitive membership test. An empty list always gives false.
            foreach (string i in known_items_list) {
                if (s == i) {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Has the same exact membership test as known_items, over the processes list.
        /// </summary>
        public bool known_process(string s, List<string> known_items_list) {
            foreach (string i in known_items_list) {
                if (s == i) {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Recognises 1人 written with an ASCII or a full-width 1. set_cell_data gives such a
        /// process cell the default task.
        /// </summary>
        public bool known_abbreviation_items(string s) {
                if (s == "1人") {
                    return true;
                }
                if (s == "１人") { // "１人" 全角の1
                    return true;
                }
                if (s == "１人") { // "１人"全角の１
                    return true;
                }
            return false;
        }
        // 行の処理
        public void set_cell_data(ref string error_string, Dictionary<string, string> process_table, List<string> known_items_list, List<string> known_processes, singleA SingleA, History HTask, History H, DateTime DT, IMigrantRange name_cell, string person, string default_task_string, int day, int r, int d, bool load_shift_and_dot_only) {
            // actual schedule
            name_cell.ResetRowColumn(r, d);
            // Interprets one day of one staff in the actual-schedule grid. Cell (r, d) holds the
            // shift, (r, d-1) the process, (r-1, d-1) the early or leave note and (r+1, d-1) the
            // late note. The shift goes to H.set_history; for working shifts, tasks go to
            // set_planned_task for the shift and for the phases just before and after it. Unknown
            // shifts or processes throw and stop the whole sheet, while unskilled notes are only
            // appended to error_string.
            string sc = name_cell.Value.ToString().Trim();
            // A label lookup comes first. An empty result means sc is not a label and is then
            // checked as a shift name.
            string sc1 = SingleA.get_shift_objects().get_shift_fm_label(sc);
            if (sc1.Length == 0) {
                if (SingleA.get_shift_objects().has_shift(sc)) {
                    // For 年休, the note above-left picks out 特別 and 積立 leave, each recorded with
                    // its own level and ending the day. A missing level throws.
                    if (sc == "年休") {
                        name_cell.ResetRowColumn(r - 1, d - 1);
                        string sc2 = name_cell.Value.ToString().Trim();
                        if (sc2 == "特別") {
                            var level = SingleA.get_shift_objects().get_shift_level("特",0);
                            if (level == null) {
                                throw (new Exception("特別年休がGUIで設定されていません。"));
                            }
                            H.set_history(person, DT,level);
                            return;
                        }
                        if (sc2 == "積立") {
                            var level = SingleA.get_shift_objects().get_shift_level("積", 0);
                            if (level == null) {
                                throw (new Exception("積立年休がGUIで設定されていません。"));
                            }
                            H.set_history(person, DT, level);
                            return;
                        }
                    }
                    // Any other shift name is recorded with a default ShiftLevel carrying that
                    // name.
                    sc1 = sc;
                    ShiftLevel level2 = new ShiftLevel();
                    level2.shift = sc1;
                    H.set_history(person, DT, level2);
                }
                else {
                    throw (new Exception("row=" + r.ToString() + "column=" + d.ToString() + "において[" + sc + "]がGUIで定義されていません。\n"));
                }
            }
            else {
                // 組欠を処理する
                name_cell.ResetRowColumn(r - 1, d - 1);
                // 組欠 above-left replaces the labelled shift with level 組 and ends the day.
                if (name_cell.Value.ToString().Trim() == "組欠") {
                    var level3 = SingleA.get_shift_objects().get_shift_level("組", 0);
                    if (level3  == null) {
                        throw (new Exception("特別年休がGUIで設定されていません。"));
                    }
                    H.set_history(person, DT, level3);
                    return;
                }
                ShiftLevel level = new ShiftLevel();
                level.shift = sc1;
                H.set_history(person, DT, level);
            }
            // ○ and 年休 days need no task assignment, so the day ends once the shift is recorded.
            if (sc == "○" || sc == "年休") { // both weekday/ holiday/ ...
                return;
            }
            // is_white reads the font of the cell that name_cell was last moved to: (r - 1, d - 1)
            // when sc matched a label, and (r, d) when it matched a shift name directly.
            bool kk = is_white(name_cell.CellStyle.Font);
            name_cell.ResetRowColumn(r, d - 1);
            var process_s = name_cell.Value.ToString().Trim();
            int base_phase = 0;
            int o_phase = 0;
            int y_phase = 0;
            DateTime t_DateTime = DT;
            DateTime bt_DateTime = DT;
            // Shift codes map onto day phases 0 to 5. An early note without 早 lands on base_phase,
            // a late note without 残 on base_phase + 1, and the 早 and 残 slots on the phase before
            // and after. Codes 1 and 4 start at 0, so early is phase 5 of the previous day. Code 3
            // starts at 4, so late is phase 0 of the next day. Code 2 keeps phases 1, 2, 3 and 4
            // on DT.
            if (sc == "1" || sc == "4") { // 夜 後
                o_phase = 5;
                t_DateTime -= new TimeSpan(1, 0, 0, 0);
                y_phase = 2;
                base_phase = 0;
            }
            else if (sc == "2") { // 明
                base_phase = 2;
                o_phase = 1;
                y_phase = 4;
            }
            else if (sc == "3") { // 夜
                base_phase = 4;
                o_phase = 3;
                y_phase = 0;
                bt_DateTime += new TimeSpan(1, 0, 0, 0);
            }
            else {
                // Any other shift code that reaches this point throws, which ends the sheet
                // import.
                throw (new Exception("prime_phase_exception"));
            }
            // A font judged white marks 講習: the day's task becomes the 講習 level, both adjacent
            // phases get NoTaskVar, and the process and notes are not read.
            if (kk) { // 講習
                var level = SingleA.get_task_objects().get_shift_level("講習", 0);
                if (level == null) {
                    throw (new Exception("講習が見つかまりません."));
                }
                SingleA.get_phases().set_planned_task(person, DT, sc1, HTask, level);
                SingleA.get_phases().set_planned_task(person, t_DateTime, o_phase, HTask, "NoTaskVar");
                SingleA.get_phases().set_planned_task(person, bt_DateTime, y_phase, HTask, "NoTaskVar");
                return;
            }
            // The raw cell text sc, not the label result sc1, must have a shift level, otherwise
            // the import stops with the staff, date and text.
            if (SingleA.get_shift_objects().get_shift_level(sc, 0) == null) {
                string s2 = person + " " + DT.ToString("d") + " " + sc;
                string s3 = page_name + s2 + "は、不明です。\n";
                throw (new Exception(s3));
            }
            // An empty process cell gets default_task_string, which is the staff's own 工程 value
            // from the caller. In dot-only mode nothing is planned.
            if (process_s.Length < 1) {
                if (!load_shift_and_dot_only) {
                    SingleA.get_phases().set_planned_task(person, DT, sc1, HTask, new ShiftLevel(default_task_string));
                }
            }
            else {
                string process_name = process_conversion(process_s, process_table);

                // Converted process text is planned only if the staff has that task. 欠 is passed
                // to H.set_history with the 欠 level instead, and 1人 assigns the default task even
                // in dot-only mode. Anything else throws.
                if (SingleA.get_staff_properties().get_property_tasks(person).Contains(process_name)) {
                    if (!load_shift_and_dot_only) {
                        SingleA.get_phases().set_planned_task(person, DT, sc1, HTask, new ShiftLevel(process_name));
                    }
                }
                else if (process_name == "欠") {
                    var level = SingleA.get_shift_objects().get_shift_level("欠", 0);
                    H.set_history(person, DT, level);
                }
                else if (known_abbreviation_items(process_name)) {
                    SingleA.get_phases().set_planned_task(person, DT, sc1, HTask, new ShiftLevel(default_task_string));
                }
                else {
                    string s2 = person + " " + DT.ToString("d") + " " + process_name;
                    string s3 = page_name + s2 + "は、不明な工程名です。スキル登録忘れではありませんか？\n";
                    throw (new Exception(s3));
                }
            }
            // Early condition
            {
                // Early note: 早 is stripped before conversion, so with no table entry 早P becomes
                // P1. Both the raw note and the converted name are checked against known items,
                // and ・ or a known item blocks the early slot with NoTaskVar.
                name_cell.ResetRowColumn(r - 1, d - 1);
                string process_s2 = name_cell.Value.ToString().Trim();
                string process_name2 = process_conversion(process_s2.Replace("早", ""), process_table);
                // Late note: handled like the early note, with 残 stripped, 後休 blocking base_phase
                // + 1 and the late slot, and the phase after the shift as the target.
                name_cell.ResetRowColumn(r + 1, d - 1);
                string process_s3 = name_cell.Value.ToString().Trim();
                string process_name3 = process_conversion(process_s3.Replace("残", ""), process_table);
                // 留守、褐色字
                if (process_s2 == "・" || known_items(process_s2, known_items_list) || known_items(process_name2, known_items_list)) {
                    SingleA.get_phases().set_planned_task(person, t_DateTime, o_phase, HTask, "NoTaskVar");
                }
                else if (process_s2 == "前休") {
                    SingleA.get_phases().set_planned_task(person, DT, base_phase, HTask, "NoTaskVar");
                    SingleA.get_phases().set_planned_task(person, t_DateTime, o_phase, HTask, "NoTaskVar");
                }
                else if (process_s2 == "早") {
                    if (!load_shift_and_dot_only) {
                        SingleA.get_phases().set_planned_task(person, t_DateTime, o_phase, HTask, default_task_string);
                    }
                }
                else if (process_s2.Contains("早") && process_name2.Length >= 1) {
                    // When 早 comes with a process, the task goes on the early slot if the staff
                    // has it. Otherwise the miss is added to error_string and the slot is left
                    // unset.
                    if (SingleA.get_staff_properties().get_property_tasks(person).Contains(process_name2)) {
                        if (!load_shift_and_dot_only) {
                            SingleA.get_phases().set_planned_task(person, t_DateTime, o_phase, HTask, process_name2);
                        }
                    }
                    else {
                        // 工程表から持ってくるときは、過去があるので注意
                        process_conversion(process_name2, process_table);
                        string s2 = person + " " + DT.ToString("d") + "で" + process_name2;
                        error_string += s2 + "スキル登録されていません。\n";
                    }
                }
                else {
                    // A note without 早 is taken as the task for base_phase when the staff has it.
                    // Non-empty text that is neither a skill nor a known item is reported.
                    if (SingleA.get_staff_properties().get_property_tasks(person).Contains(process_name2)) {
                        if (!load_shift_and_dot_only) {
                            SingleA.get_phases().set_planned_task(person, DT, base_phase, HTask, process_name2);
                        }
                    }
                    else {
                        if (process_name2.Length >= 1) {
                            if (!known_items(process_name2, known_items_list)) {
                                // 工程表から持ってくるときは、過去があるので注意
                                process_conversion(process_name2, process_table);
                                string s2 = person + " " + DT.ToString("d") + "で" + process_name2;
                                error_string += s2 + "スキル登録されていません。\n";
                            }
                        }
                    }
                }
                // 残
                if (process_s3 == "・" || known_items(process_s3, known_items_list) || known_items(process_name3, known_items_list)) {
                    SingleA.get_phases().set_planned_task(person, bt_DateTime, y_phase, HTask, "NoTaskVar");
                }
                else if (process_s3 == "後休") {
                    // 後休 blocks the second shift phase and the late slot.
                    SingleA.get_phases().set_planned_task(person, DT, base_phase + 1, HTask, "NoTaskVar");
                    SingleA.get_phases().set_planned_task(person, bt_DateTime, y_phase, HTask, "NoTaskVar");
                }
                else if (process_s3 == "残") {
                    if (!load_shift_and_dot_only) {
                        SingleA.get_phases().set_planned_task(person, bt_DateTime, y_phase, HTask, default_task_string);
                    }
                }
                else if (process_s3.Contains("残") && process_name3.Length >= 1) {
                    if (SingleA.get_staff_properties().get_property_tasks(person).Contains(process_name3)) {
                        if (!load_shift_and_dot_only) {
                            SingleA.get_phases().set_planned_task(person, bt_DateTime, y_phase, HTask, process_name3);
                        }
                    }
                    else {
                        // 工程表から持ってくるときは、過去があるので注意
                        process_conversion(process_name3, process_table);
                        string s2 = person + " " + DT.ToString("d") + "で残指定されていますが" + process_name3;
                        error_string += s2 + "はスキル登録されていません。\n";
                        SingleA.get_phases().set_planned_task(person, bt_DateTime, y_phase, HTask, "NoTaskVar");
                    }
                }
                else {
                    // A note without 残 sets base_phase + 1. As with the early note, text the staff
                    // lacks is only reported.
                    if (SingleA.get_staff_properties().get_property_tasks(person).Contains(process_name3)) {
                        if (!load_shift_and_dot_only) {
                            SingleA.get_phases().set_planned_task(person, DT, base_phase + 1, HTask, process_name3);
                        }
                    }
                    else {
                        if (process_name3.Length >= 1) {
                            if (!known_items(process_name3, known_items_list)) {
                                string s2 = person + " " + DT.ToString("d") + "で" + process_name3;
                                error_string += s2 + "スキル登録されていません。\n";
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Parses the cell's formula result as an integer. A non-numeric result throws with the
        /// cell address, which get_days_and_start_day catches to try its fallback.
        /// </summary>
        public int get_calculated_value(IMigrantRange R) {
            var str = R.CalculatedValue;
            int d;
            if (!int.TryParse(str, out d)) {
                throw new Exception("can not read cell" + R.Address.ToString());
            }
            return d;
        }
        /// <summary>
        /// Reads three lists on the sheet named conversion, each under its header:
        /// process_conversion (key with the value one column right), known_items and known_process.
        /// Each list ends at its first empty cell, so a blank row hides everything below it. A
        /// repeated key keeps the later value, and the lists are appended to, not cleared. A
        /// missing sheet throws, and a missing header throws from get_cell.
        /// </summary>
        public void read_conversion_table(IWorkbook workbook, Dictionary<string, string> Dic   , List <string> known_items, List <string> known_processes) {
            bool found = false;
            foreach (IWorksheet worksheet in workbook.Worksheets) {
                if (worksheet.Name == "conversion") {
                    IMigrantRange mr1 = get_cell(worksheet, "process_conversion");
                    var row = mr1.Row + 1;
                    var column = mr1.Column;
                    while (true) {
                        mr1.ResetRowColumn(row, column);
                        string key = mr1.Value.ToString().Trim();
                        mr1.ResetRowColumn(row, column + 1);
                        string value = mr1.Value.ToString().Trim();
                        if (key.Length == 0 || value.Length == 0) {
                            break;
                        }
                        Dic[key] = value;
                        row++;
                    }
                    // mr1 is anchored afresh for each list, so the three lists can sit anywhere on
                    // the sheet.
                    mr1 = get_cell(worksheet, "known_items");
                    row = mr1.Row + 1;
                    column = mr1.Column;
                    while (true) {
                        mr1.ResetRowColumn(row, column);
                        string key = mr1.Value.ToString().Trim();
                        if (key.Length == 0) {
                            break;
                        }
                        known_items.Add(key);
                        row++;
                    }
                    mr1 = get_cell(worksheet, "known_process");
                    row = mr1.Row + 1;
                    column = mr1.Column;
                    while (true) {
                        mr1.ResetRowColumn(row, column);
                        string key = mr1.Value.ToString().Trim();
                        if (key.Length == 0) {
                            break;
                        }
                        known_processes.Add(key);
                        row++;
                    }
                    found = true;
                }
            }
            if (!found) {
                throw (new Exception("Excel シート conversionが見つかりません。"));
            }
        }
        // 絶対必要スケジュール(New)
        public void make_actual_schedule_by_syncfusion(IWorkbook workbook, singleA SingleA, ResourceManager rm) {
            // Imports the actual schedule. Each staff takes three rows, starting three rows below
            // the コード header, and the 工程 column gives the staff's process, followed by two columns
            // per day. Each staff is checked for registration and process skill, has its 班 and 工程
            // recorded, and has every day passed to set_cell_data. The gathered shift and phase
            // histories then go into the task and shift schedules.
            bool found = false;
            foreach (IWorksheet worksheet in workbook.Worksheets) {
                if (worksheet.Name == page_name) {
                    // target table
                    Dictionary<string, string> process_table = new Dictionary<string, string>();
                    List<string> known_items_list = new List<string>();
                    List<string> known_processes = new List<string>();
                    // The conversion sheet must be in the same workbook. Without it the import
                    // throws before any row is read.
                    read_conversion_table(workbook, process_table, known_items_list, known_processes);
                    column_type = new string2("スタッフ名Num", "氏名");
               
                    IMigrantRange mr = get_cell(worksheet, "コード");
                    int col_start = mr.Column;
                    int row_start = mr.Row;
                    IMigrantRange mr1 = get_cell(worksheet, "工程");
                    var col_start_prop = mr1.Column;
                    // Day pairs start two columns right of 工程. With 工程 at column 5, day 0 passes d
                    // = 7, so the shift is read from column 7 and the process from column 6.
                    var col_start_schedule = col_start_prop + 2;
                    int days = SingleA.get_this_month_days();
                    bool restore_read = false;
                    // draw_dot_only in any members entry switches on the dot-only mode that
                    // set_cell_data receives as load_shift_and_dot_only. Null entries are skipped.
                    foreach (var m in members) {
                        if (m != null) {
                            if (m.first == rm.GetString("draw_dot_only")) {
                                restore_read = true;
                                break;
                            }
                        }
                    }
                    Dictionary<string, SortedSet<string>> dic =
                    new Dictionary<string, SortedSet<string>>();
                    Dictionary<string, SortedSet<string2>> stproperty =
                    new Dictionary<string, SortedSet<string2>>();
                    Dictionary<string, string> comment = new Dictionary<string, string>();
                    History phaseH = new History();
                    History History = new History();
                    string error_string = "";
                    // Every staff is first marked unused; only staff found on this sheet are
                    // marked used again below.
                    SingleA.get_staff_properties().clear_use_for_all_staffs();
                    // Rows run from row_start + 3 in steps of three up to sheet row 599, and blank
                    // code cells are skipped.
                    for (int row = row_start + 3; row < 600; row += 3) {
                        // Staff code
                        mr1.ResetRowColumn(row, col_start);
                        string key = mr1.Value.ToString().Trim();
                        if (key.Length >= 1) {
                            string key2 = key;
                            if (column_type.first == rm.GetString("staffname_num")) {
                                key2 = rm.GetString("staff") + key;
                            }
                            bool neg_not = true;
                            // Unregistered staff are gathered in error_string and skipped instead
                            // of stopping the import.
                            if (!SingleA.get_staff_properties().has_person(key2, neg_not)) {
                                string address = mr1.Address.ToString();
                                string mess = page_name + address + "," + key2 + "は、登録されていないスタッフです。\n";
                                error_string += mess;
                                continue;
                            }
                            SingleA.get_staff_properties().set_use(true, key2);
                            mr1.ResetRowColumn(row, col_start_prop);
                            string attr = mr1.Value.ToString().Trim();
                            // - and ・ are stripped, so a process cell holding only those
                            // characters counts as empty and that staff's days are not read.
                            attr = attr.Replace("-", "");
                            attr = attr.Replace("・", "");
                            if (attr == "") {

                            }
                            else {
                                mr1.ResetRowColumn(row, col_start_prop - 1);
                                // The 班 value sits one column left of 工程.
                                string attr1 = mr1.Value.ToString().Trim(); // 班の属性
                                if (!dic.ContainsKey("班")) {
                                    dic["班"] = new SortedSet<string>();
                                }
                                dic["班"].Add(attr1);
                                // Fixed aliases rename some sheet processes to task names; for
                                // example, G123 becomes G and 溶解 becomes F.
                                if (attr == "G123") {
                                    attr = "G";
                                }
                                if (attr == "FC123") {
                                    attr = "FC";
                                }
                                if (attr == "R3") {
                                    attr = "R6";
                                }
                                if (attr == "溶解") {
                                    attr = "F";
                                }
                                if (attr == "引き出し 面削") {
                                    attr = "HC";
                                }

                                if (!dic.ContainsKey("工程")) {
                                    dic["工程"] = new SortedSet<string>();
                                }
                                dic["工程"].Add(attr);
                                mr1.ResetRowColumn(row, col_start_prop);

                                // Set up staff property
                                if (!stproperty.ContainsKey(key2)) {
                                    stproperty[key2] = new SortedSet<string2>();
                                }
                                stproperty[key2].Add(new string2("班", attr1));
                                stproperty[key2].Add(new string2("工程", attr));
                                comment[key2] = "";
                                DateTime SD = SingleA.get_date_objects().get_datetime("StartDate");
                                // The staff must already be able to do the aliased process,
                                // otherwise the whole import throws with the cell address.
                                if (!SingleA.get_staff_properties().get_property_tasks(key2).Contains(attr)) {
                                    string address = mr1.Address.ToString();
                                    string mess = page_name + address + "," + attr + " is unknown task  for the person.\n";
                                    throw (new Exception(mess));
                                }
                                var phases = SingleA.get_phases().get_phases_per_day();
                                int day = 0;

                                // d moves two columns per day while day counts from StartDate, so
                                // day k uses column col_start_schedule + 2k for its shift.
                                for (int d = col_start_schedule; d < col_start_schedule + days * 2; d += 2) {
                                    TimeSpan t_span = new TimeSpan(day, 0, 0, 0);
                                    DateTime date = SD + t_span;
                                    set_cell_data(ref error_string, process_table, known_items_list, known_processes, SingleA, phaseH, History, date, mr1, key2, attr, day, row, d, restore_read);
                                    day++;
                                }
                            }
                        }
                    }
                    // Problems that did not stop the import are shown together once, and the
                    // results are still applied.
                    if (error_string.Length >= 1) {
                        MessageBox.Show(error_string);
                    }
                    // add previous day calculated
                    {
                        DateTime SD = SingleA.get_date_objects().get_datetime("StartDate");
                        // The previous-month window given to set_previous_month runs from three
                        // days before StartDate up to StartDate.
                        TimeSpan d = new TimeSpan(3, 0, 0, 0);
                        DateTime p = SD - d;
                        SingleA.get_task_schedules().get_history().set_previous_month(p, SD, phaseH);
                        SingleA.get_group_properties().replace(dic, SingleA, rm,false);
                        SingleA.get_staff_properties().add_staff_property(comment, stproperty);
                        // used for clear()
                        SingleA.get_task_schedules().initialize(SingleA,rm);
                        // Each schedule is initialized before its history is set and updated after
                        // it, in that order, for both the task schedule and the shift schedule.
                        SingleA.get_task_schedules().set_history(phaseH);
                        // display
                        SingleA.get_task_schedules().update(SingleA);
                        // Human
                        SingleA.get_schedules().initialize(SingleA, rm);
                        SingleA.get_schedules().set_history(History);
                        SingleA.get_schedules().update(SingleA);
                        found = true;
                    }
                }
            }
            if (!found) {
                throw (new Exception(page_name + rm.GetString("isnotdetected")));
            }
        }
        /// <summary>
        /// Opens the file with read access, shared for read-write, and runs the workbook import.
        /// Any exception is shown in a message box, and the stream is closed before returning.
        /// </summary>
        public void make_actual_schedule_by_syncfusion(string file, singleA SingleA, ResourceManager rm) {
            if (!use) {
                return;
            }
            try {
                ExcelEngine excelEngine = new ExcelEngine();
                // Read Excel File.
                FileStream inputStream = new FileStream(file, FileMode.Open, System.IO.FileAccess.Read, FileShare.ReadWrite);
                IWorkbook workbook = excelEngine.Excel.Workbooks.Open(inputStream);
                try {
                    make_actual_schedule_by_syncfusion(workbook, SingleA, rm);
                }
                catch (Exception ex) {
                    inputStream.Close();
                    MessageBox.Show(ex.Message);
                    return;
                }
                inputStream.Close();
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Returns the first of ten columns, starting at col_start, whose formula result is an
        /// integer or parses as a date in 2020 or later, and -1 when none qualifies. The integer
        /// test comes first, so a plain day number such as 1 is accepted as well.
        /// </summary>
        public int get_number_cell(IWorksheet worksheet, int row, int col_start) {
            IMigrantRange d = worksheet.MigrantRange;
            for (int i = 0; i < 10; i++) {
                d.ResetRowColumn(row, col_start + i);
                string cell_text = d.CalculatedValue.Trim();
                try {
                    // int.Parse throws on non-numeric text, and the catch then moves on to the
                    // date test.
                    int a = int.Parse(cell_text);
                    return col_start + i;
                }
                catch (Exception ex) {
                    ex.ToString();
                }
                try {
                    DateTime dt = get_caclucated_datetime(d);
                    if (dt.Year >= 2020) {
                        return col_start + i;
                    }
                }
                catch (Exception ex) {
                    ex.ToString();
                }
            }
            return -1;
        }
        /// <summary>
        /// Finds the month shown on a schedule sheet and the column where its days start. It first
        /// tries the 令和 header, with the year one cell right and the month two cells right, so 令和 |
        /// 6 | 4 gives year 2024, month 4, 30 days and the 1st as DStart1. start_col comes from
        /// get_number_cell on the row above the name header.
        /// </summary>
        public int get_days_and_start_day(IWorksheet worksheet, ref int Days, ref DateTime DStart1, int row_line, int name_col) {
            int start_col;
            try {
                // Setting Days to 0 before the try marks failure. Any exception on the header
                // route leaves it at 0 and selects the fallback below.
                Days = 0;
                IMigrantRange mr = get_cell(worksheet, "令和"); // 令和xx年 目次
                // str holds the era text from the header cell itself, which convert_fm_reiwa_year
                // checks.
                var str = mr.CalculatedValue;
                IMigrantRange mr1 = worksheet.MigrantRange;
                mr1.ResetRowColumn(mr.Row, mr.Column + 1);
                int year = 0;
                year = get_calculated_value(mr1);
                mr.ResetRowColumn(mr.Row, mr.Column + 2);
                var month = get_calculated_value(mr);
                int year_fm_reiwa = convert_fm_reiwa_year(year, str);
                Days = DateTime.DaysInMonth(year_fm_reiwa, month);
                DStart1 = new DateTime(year_fm_reiwa, month, 1);
            }
            catch (Exception ex) {
                ex.ToString();
            }
            // When the header is missing, the cell at start_col on that row must hold a date on
            // day 1 in 2020 or later. Its month then gives DStart1 and Days.
            start_col = get_number_cell(worksheet, row_line - 1, name_col + 1);
            // 令和xx年 目次がみつからない。
            if (Days == 0) {
                IMigrantRange mr = worksheet.MigrantRange;
                mr.ResetRowColumn(row_line - 1, start_col);
                try {
                    DateTime dt = get_caclucated_datetime(mr);
                    if (dt.Day == 1 && dt.Year >= 2020) {
                        DStart1 = dt;
                        Days = DateTime.DaysInMonth(DStart1.Year, DStart1.Month);
                        return start_col;
                    }
                    else {
                        throw new Exception("Illegal DayCell in " + mr.Address.ToString() + " " + worksheet.Name);
                    }
                }
                catch (Exception ex) {
                    ex.ToString();
                }
                // Any failure of the fallback, including a date not on day 1, ends here with -1.
                return -1; // fail
            }
            return start_col;
        }
        // かなり古いやつ
        public void make_schedule_109_by_syncfusion(IWorkbook workbook, singleA SingleA, ResourceManager rm, bool export) {
            // Moves shift schedules between a month sheet and the project. In read mode, each
            // named row's day cells become shift levels, with the font colour giving the level,
            // and the result replaces the shift schedule. In export mode, each day cell is
            // overwritten with the project's label and level colour, or blanked when there is no
            // entry. Rows run from below the name header to row 1000.
            bool found = false;
            foreach (IWorksheet worksheet in workbook.Worksheets) {
                if (worksheet.Name == page_name) {
                    // Enables sheet formula calculation so CalculatedValue returns results, caps
                    // recursion at 1000 calls and sets the engine to rethrow library errors.
                    worksheet.EnableSheetCalculations();
                    worksheet.CalcEngine.MaximumRecursiveCalls = 1000;
                    worksheet.CalcEngine.RethrowLibraryComputationExceptions = true;
                    worksheet.CalcEngine.AllowShortCircuitIFs = true;
                    worksheet.CalcEngine.UseFormulaValues = true;
                    worksheet.CalcEngine.CalculatingSuspended = true;
                    // Only days from StartDisplayDate to FinishDate inclusive are read; cells
                    // outside that range are skipped.
                    DateTime dtm11 = SingleA.get_date_objects().get_datetime("StartDisplayDate");
                    DateTime dtm12 = SingleA.get_date_objects().get_datetime("FinishDate");
                    IMigrantRange mr = get_cell(worksheet, rm.GetString("name"));
                    int col_start = mr.Column;
                    int row_start = mr.Row;
                    DateTime dtm2 = new DateTime();
                    int Days = 0;
                    int number_col = get_days_and_start_day(worksheet, ref Days, ref dtm2, row_start, col_start);
                    if (number_col < 0) {
                        MessageBox.Show("Can not find number Date number cell.\n");
                        return;
                    }
                    int last_row = 1000;
                    History history = new History();
                    // Get Sceduled data
                    History H0 = SingleA.get_schedules().get_history();
                    for (int row = row_start + 1; row <= last_row; row++) {
                        IMigrantRange mr2 = worksheet.MigrantRange;
                        mr2.ResetRowColumn(row, col_start);
                        // アルゴルで使うので、計算値を使う
                        string key = mr2.CalculatedValue.ToString().Trim();
                        // The key is the name cell's formula result with every space and tab
                        // removed by trim, so names match however the sheet spaces them.
                        key = trim(key);
                        if (key.Length >= 1) {
                            // Every named row gets a blank history entry even if none of its cells
                            // are read.
                            history.set_blank_history(key);
                            for (int d = number_col; d < number_col + Days; d++) {
                                IMigrantRange job = worksheet.MigrantRange;
                                job.ResetRowColumn(row, d);
                                if (export) { // write
                                    try {
                                        TimeSpan t_span = new TimeSpan(d - number_col, 0, 0, 0);
                                        DateTime dtm = dtm2 + t_span;
                                        // An empty result from has_entry means no entry, so the
                                        // cell is cleared and its font set to black.
                                        if (H0.has_entry(key, dtm).Length == 0) {
                                            job.Value = "";
                                            job.CellStyle.Font.Color = ExcelKnownColors.Black;
                                            continue;
                                        }
                                        var data = H0.get_data(key, dtm);
                                        var sft = SingleA.get_label(data);
                                        job.Value = sft;
                                        job.CellStyle.Font.Color = SingleA.get_level_color(data.level);
                                    }
                                    catch (Exception ex) {
                                        MessageBox.Show(ex.Message + " in " + page_name + " row:" + row.ToString() + " " + key);
                                        return;
                                    }
                                }
                                else {
                                    string source = "";
                                    try {
                                        source = job.CalculatedValue.Trim();

                                    }
                                    catch (Exception ex) {
                                        MessageBox.Show(ex.ToString() + " in " + page_name + " row:" + row.ToString() + " " + key);
                                        return;
                                    }
                                    int level = 0;
                                    if (source.Length >= 1) {
                                        try {
                                            // The level comes from the font colour nearest to the
                                            // eight level colours, so the sheet's colours need to
                                            // be close to those defined in the project.
                                            level = get_near_color_level(
                                                SingleA,
                                                workbook,
                                                job.CellStyle.Font);
                                        }
                                        catch (Exception ex) {
                                            ex.ToString();
                                            MessageBox.Show("can not read color cell " + source + "\n");
                                            return;
                                        }
                                        TimeSpan t_span = new TimeSpan(d - number_col, 0, 0, 0);
                                        DateTime dtm = dtm2 + t_span;
                                        if (dtm >= dtm11 && dtm <= dtm12) {
                                            // Shift objects are tried first, then shift
                                            // aggregates. Text that matches neither throws and
                                            // ends the import of the sheet.
                                            ShiftLevel level1 = SingleA.get_shift_objects().get_shift_level(source, level);
                                            if (level1 == null) {
                                                level1 = SingleA.get_shift_aggregates().get_shift_level(source, level);
                                            }
                                            if (level1 == null) {
                                                throw (new Exception(source + "is not defined in GUI.\n"));
                                            }
                                            history.set_history(key, dtm, level1);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Do not update the previous month
                    {
                        // The sheet's month is clamped to the display window before add_history,
                        // so only days inside it are merged. For example, a 30-day sheet with
                        // FinishDate on day 20 of that month merges days 1 to 20.
                        DateTime Start1 = dtm2;
                        TimeSpan t_span = new TimeSpan(Days - 1, 0, 0, 0);
                        DateTime Finish1 = dtm2 + t_span;

                        if (Start1 < dtm11) {
                            Start1 = dtm11;
                        }
                        if (Finish1 > dtm12) {
                            Finish1 = dtm12;
                        }
                        H0.add_history(Start1, Finish1, history);
                    }
                    //Restore
                    if (!export) {
                        // In read mode the shift schedule is initialized, given the new history
                        // and updated, in that order.
                        SingleA.get_schedules().initialize(SingleA, rm);
                        SingleA.get_schedules().set_history(history);
                        SingleA.get_schedules().update(SingleA);
                    }
                    found = true;
                }
            }
            if (!found) {
                throw (new Exception(page_name + rm.GetString("isnotdetected")));
            }
        }
        /// <summary>
        /// Opens the file, shared for read-write, and reads the sheet with export false. Any
        /// failure is shown in a message box, and the workbook is not saved.
        /// </summary>
        public void make_schedule_109_by_syncfusion(string file, singleA SingleA, ResourceManager rm) {
            if (!use) {
                return;
            }
            try {
                ExcelEngine excelEngine = new ExcelEngine();
                // Read Excel File.
                FileStream inputStream = new FileStream(file, FileMode.Open, System.IO.FileAccess.Read, FileShare.ReadWrite);
                IWorkbook workbook = excelEngine.Excel.Workbooks.Open(inputStream);
                try {
                    make_schedule_109_by_syncfusion(workbook, SingleA, rm,false);
                }
                catch (Exception ex) {
                    inputStream.Close();
                    MessageBox.Show(ex.Message);
                    return;
                }
                inputStream.Close();
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Writes the shift schedule into a sheet whose 令和 header sets the month. Unless
        /// inhibit_terms_of_date_defs is in members, it first sets StartDate, StartDisplayDate and
        /// FinishDate to that month and rebuilds the date objects. Rows below the name header, two
        /// per staff, are then filled until a row's marker cell no longer reads 予定.
        /// </summary>
        public void schedule_shift_to_excel109(IWorkbook workbook, singleA SingleA, ResourceManager rm) {
            bool found = false;
            foreach (IWorksheet worksheet in workbook.Worksheets) {
                if (worksheet.Name == page_name) {
                    worksheet.EnableSheetCalculations();
                    worksheet.CalcEngine.MaximumRecursiveCalls = 1000;
                    worksheet.CalcEngine.RethrowLibraryComputationExceptions = true;
                    worksheet.CalcEngine.AllowShortCircuitIFs = true;
                    worksheet.CalcEngine.UseFormulaValues = true;
                    worksheet.CalcEngine.CalculatingSuspended = true;
                    IMigrantRange mr = get_cell(worksheet, "令和"); // 令和xx年 目次
                    var str = mr.CalculatedValue;
                    IMigrantRange mr1 = worksheet.MigrantRange;
                    mr1.ResetRowColumn(mr.Row, mr.Column + 1);
                    int year = 0;
                    year = get_calculated_value(mr1);
                    mr.ResetRowColumn(mr.Row, mr.Column + 2);
                    var month = get_calculated_value(mr);

                    var year_fm_reiwa = convert_fm_reiwa_year(year, str);
                    var days = DateTime.DaysInMonth(year_fm_reiwa, month);

                    // Option flag
                    bool inhibit_terms_of_date_defs = false;
                    // Get parameters
                    foreach (var m in members) {
                        if (m.first == rm.GetString("inhibit_terms_of_date_defs")) {
                            inhibit_terms_of_date_defs = true;
                            break;
                        }
                    }
                    // StartDate becomes the 1st of the sheet's month.
                    if (!inhibit_terms_of_date_defs) {
                        List<DateTime> date_list = new List<DateTime>();
                        DateTime Start1 = new DateTime(year_fm_reiwa, month, 1);
                        date_list.Add(Start1);
                        SingleA.get_date_objects().replace_date_object_by_def_name(
                            SingleA, rm.GetString("StartDate"), date_list, true);
                    }
                    DateTime dtm1 = SingleA.get_date_objects().get_datetime("StartDate");
                    // Start date and Finish date
                    TimeSpan ts_a = new TimeSpan(6, 0, 0, 0);
                    // By default the display starts six days before StartDate.
                    DateTime dtm2s = dtm1 - ts_a;
                    // Overwrite by th fm list
                    foreach (var m in members) {
                        // A StartDisplayDate entry whose third field holds a day number sets the
                        // display start to that day of the previous month. For month 1 of year Y
                        // with third 25, the display start is day 25 of month 12 of year Y - 1. A
                        // non-numeric day throws.
                        if (m.first == rm.GetString("StartDisplayDate") && m.third.Length >= 1) {
                            int a = month - 1;
                            int b = year_fm_reiwa;
                            int c = 0;

                            // Month 1 wraps to month 12 of the previous year.
                            if (a == 0) {
                                a = 12;
                                b = year_fm_reiwa - 1;
                            }
                            if (!int.TryParse(m.third, out c)) {
                                throw (new Exception("can not read StartDisplayDate\n"));
                            }
                            dtm2s = new DateTime(b, a, c);
                            break;
                        }
                    }
                    if (!inhibit_terms_of_date_defs) {
                        List<DateTime> date_list = new List<DateTime>();
                        date_list.Add(dtm2s);
                        SingleA.get_date_objects().replace_date_object_by_def_name(
                            SingleA, rm.GetString("StartDisplayDate"), date_list, true);
                    }
                    // The span is days - 1, so FinishDate is the last day of the month; a 30-day
                    // month gives StartDate + 29 days.
                    TimeSpan d = new TimeSpan(days - 1, 0, 0, 0);
                 
                    if (!inhibit_terms_of_date_defs) {
                        DateTime Finish1 = dtm1 + d;
                        List<DateTime> date_list_1 = new List<DateTime>();
                        date_list_1.Add(Finish1);
                        SingleA.get_date_objects().replace_date_object_by_def_name(
                            SingleA, rm.GetString("FinishDate"), date_list_1, true);
                        // replace setting to date object
                        SingleA.get_date_objects().make_date_objects(
                            SingleA, rm, dtm1, Finish1, dtm2s, true);
                    }
                    else {
                        // With the date definitions locked, dtm1 is still the 1st of the sheet's
                        // month, while the display start comes from the project.
                        dtm2s = SingleA.get_date_objects().get_datetime("StartDisplayDate");
                        dtm1 = new DateTime(year_fm_reiwa, month, 1);
                    }
                    IMigrantRange mr2 = get_cell(worksheet, rm.GetString("name"));
                    int col_start = mr2.Column;
                    int row_start = mr2.Row;
                    // Day 1 is eight columns right of the name column, and the 予定 marker sits six
                    // columns right.
                    int number_col = mr2.Column + 8;
                    int last_row = 1000;
                    // Output data.
                    // Get Sceduled data
                    History H0 = SingleA.get_schedules().get_history();
                    // Only every second row is a staff row, and the first row whose marker is not
                    // 予定 ends the export.
                    for (int row = row_start + 1; row <= last_row; row += 2) {
                        IMigrantRange mr3 = worksheet.MigrantRange;
                        mr3.ResetRowColumn(row,col_start + 6);
                        // map stop
                        if (mr3.CalculatedValue.Trim() != "予定") {
                            break;
                        }
                        mr3.ResetRowColumn(row, col_start);
                        string key = mr3.CalculatedValue.Trim();
                        if (key.Length >= 1) {
                            try {
                                for (int dd = number_col; dd < number_col + days; dd++) {
                                    IMigrantRange job = worksheet.MigrantRange;
                                        job.ResetRowColumn(row, dd);
                                        TimeSpan t_span = new TimeSpan(dd - number_col, 0, 0, 0);
                                        DateTime dtm = dtm1 + t_span;
                                        if (H0.has_entry(key, dtm).Length == 0) {
                                            job.Value = "";
                                            job.CellStyle.Font.Color = ExcelKnownColors.Black;
                                            continue;
                                        }
                                        var data = H0.get_data(key, dtm);
                                        var sft = SingleA.get_label(data);
                                        job.Value = sft;
                                        job.CellStyle.Font.Color = SingleA.get_level_color(data.level);

                                    }
                                }
                            catch (Exception ex) {
                                MessageBox.Show(ex.Message + " in " + page_name + " row:" + row.ToString() + " " + key);
                                return;
                            }
                        }
                    }
                    found = true;
                }
            }
            if (!found) {
                throw (new Exception(page_name + rm.GetString("isnotdetected")));
            }
        }
        /// <summary>
        /// Opens the file for read-write access, runs make_schedule_109_by_syncfusion with export
        /// true, closes the input stream and then saves the workbook to the same path with SaveAs.
        /// A failure inside the export returns before saving, so the file is left unchanged.
        /// </summary>
        public void schedule_shift_to_excel109(string file, singleA SingleA, ResourceManager rm) {
            if (!use) {
                return;
            }
            try {
                ExcelEngine excelEngine = new ExcelEngine();
                // Read Excel File.
                FileStream inputStream = new FileStream(file, FileMode.Open, System.IO.FileAccess.ReadWrite, FileShare.ReadWrite);
                IWorkbook workbook = excelEngine.Excel.Workbooks.Open(inputStream);                
                try {
                    make_schedule_109_by_syncfusion(workbook, SingleA, rm, true);
                }
                catch (Exception ex) {
                    inputStream.Close();
                    MessageBox.Show(ex.Message);
                    return;
                }
                inputStream.Close();
                workbook.SaveAs(file);
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Reads a staff-by-task matrix: task names across the header row next to the staffnamename
        /// cell, labels in the row above, and staff keys down the column. Each task is added with
        /// its label and the label cell's fill colour. Any non-empty cell in a staff row grants
        /// that task, and the per-staff task sets are passed to replace_task_table_only.
        /// </summary>
        public void make_staff_task_property(IWorkbook workbook, singleA SingleA, ResourceManager rm) {
            bool found = false;
            foreach (IWorksheet worksheet in workbook.Worksheets) {
                if (worksheet.Name == page_name) {

                    worksheet.EnableSheetCalculations();
                    worksheet.CalcEngine.MaximumRecursiveCalls = 1000;
                    IMigrantRange mr = get_cell(worksheet, rm.GetString("staffnamename"));
                    int start_col = mr.Column;
                    int start_row = mr.Row;
                    bool comment_task = false;
                    // non-auto two rows above the header turns that row into per-task disable
                    // markers, where any text above a task disables it. start_row must be above 2
                    // for that row to exist.
                    if (start_row > 2) {
                        mr.ResetRowColumn(start_row - 2, start_col);
                        if (mr.CalculatedValue.ToString().Trim() == "non-auto") {
                            comment_task = true;
                        }
                    }
                    var col_start = start_col + 1;
                    var last_row = 200;
                    var last_col = 100;
                    Dictionary<string, SortedSet<string>> dic =
                    new Dictionary<string, SortedSet<string>>();
                    SingleA.get_task_objects().clear_members();
                    for (int col = col_start; col <= last_col; col++) {
                        // Task Name
                        mr.ResetRowColumn(start_row, col);
                        string key = mr.CalculatedValue.ToString().Trim();
                        if (key.Length >= 1) {

                            mr.ResetRowColumn(start_row - 1, col);
                            string key1 = mr.CalculatedValue.ToString().Trim();
                            if (key1.Length >= 1) {
                                // The colour is read from the label cell, since mr points one row
                                // above the header at this point.
                                string key2 = System.Drawing.ColorTranslator.ToHtml(mr.CellStyle.Color);
                                bool enable = true;
                                if (comment_task) {
                                    mr.ResetRowColumn(start_row - 2, col);
                                    if (mr.CalculatedValue.ToString().Trim().Length >= 1) {
                                        enable = false;
                                    }
                                }
                                SingleA.add_task_variable(key, key2, key1, enable);
                            }
                            else {
                                // A task without a label ends the import before any staff row is
                                // read.
                                throw (new Exception(mr.Address.ToString() + " label should be defined.\n"));
                            }
                            dic[key] = new SortedSet<string>();
                        }
                    }
                    Dictionary<string, SortedSet<string>> dic1 =
                    new Dictionary<string, SortedSet<string>>();
                    // Staff rows run to row 200. Keys are trimmed only at the ends here, not
                    // passed through trim().
                    for (int row = start_row + 1; row <= last_row; row++) {
                        // for 109
                        mr.ResetRowColumn(row, start_col);
                        string key = mr.CalculatedValue.ToString().Trim();
                        if (key.Length >= 1) {
                            dic1[key] = new SortedSet<string>();
                            for (int col = col_start; col <= last_col; col++) {
                                mr.ResetRowColumn(row, col);
                                if (mr.CalculatedValue.ToString().Trim().Length >= 1) {
                                    mr.ResetRowColumn(start_row, col);
                                    string nm = mr.CalculatedValue.ToString().Trim();
                                    // dic is filled per task, but only dic1, the per-staff sets,
                                    // is passed on.
                                    dic[nm].Add(key);
                                    dic1[key].Add(nm);
                                }
                            }
                        }
                    }
                    SingleA.get_staff_properties().replace_task_table_only(
                        dic1, SingleA, rm);
                    found = true;
                }
            }
            if (!found) {
                throw (new Exception(page_name + rm.GetString("isnotdetected")));
            }
        }
        public void make_staff_task_property(string file, singleA SingleA, ResourceManager rm) {
            if (!use) {
                return;
            }
            try {
                ExcelEngine excelEngine = new ExcelEngine();
                // Read Excel File.
                FileStream inputStream = new FileStream(file, FileMode.Open, System.IO.FileAccess.Read, FileShare.ReadWrite);
                IWorkbook workbook = excelEngine.Excel.Workbooks.Open(inputStream);
                try {
                    make_staff_task_property(workbook, SingleA, rm);
                }
                catch (Exception ex) {
                    inputStream.Close();
                    MessageBox.Show(ex.Message);
                    return;
                }
                inputStream.Close();
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message);
            }
        }
        private string trim(string person_name) {
            person_name = person_name.Trim();
            person_name = person_name.Replace("　", "");
            person_name = person_name.Replace(" ", "");
            person_name = person_name.Replace("\t", "");
            return person_name;
        }
        // Property
        public void make_staff_property_by_syncfusion(IWorkbook workbook, singleA SingleA, ResourceManager rm) {
            // Reads a staff-by-property matrix: staff keys under staffnamename, comments under
            // comment, and property names across the header row from the column after comment to
            // column 100. Each non-empty cell adds a (property, value) pair for the staff and adds
            // the value to that property's set. Group and staff properties are passed on only
            // after every row is read.
            bool found = false;
            foreach (IWorksheet worksheet in workbook.Worksheets) {
                if (worksheet.Name == page_name) {

                    worksheet.EnableSheetCalculations();
                    // The recursion limit here is 10000, higher than the 1000 used on the other
                    // sheets.
                    worksheet.CalcEngine.MaximumRecursiveCalls = 10000;
                    worksheet.CalcEngine.RethrowLibraryComputationExceptions = true;
                    worksheet.CalcEngine.AllowShortCircuitIFs = true;
                    worksheet.CalcEngine.UseFormulaValues = true;
                    worksheet.CalcEngine.CalculatingSuspended = true;
                    IMigrantRange mr = get_cell(worksheet, rm.GetString("staffnamename"));
                    int start_col = mr.Column;
                    int start_row = mr.Row;
                    int column_name = get_cell(worksheet, rm.GetString("comment")).Column;
                    var col_start = column_name + 1;
                    var last_row = 200;
                    var last_col = 100;
                    Dictionary<string, SortedSet<string>> dic =
                    new Dictionary<string, SortedSet<string>>();
                    for (int col = col_start; col <= last_col; col++) {
                        // Property Name
                        mr.ResetRowColumn(start_row, col);
                        string key = mr.CalculatedValue.ToString().Trim();
                        if (key.Length >= 1) {
                            dic[key] = new SortedSet<string>();
                        }
                    }
                    Dictionary<string, SortedSet<string2>> stproperty =
                    new Dictionary<string, SortedSet<string2>>();
                    Dictionary<string, string> comment = new Dictionary<string, string>();
                    for (int row = start_row + 1; row <= last_row; row++) {
                        // for 109
                        mr.ResetRowColumn(row, start_col);
                        string key = trim(mr.CalculatedValue.ToString().Trim());
                        mr.ResetRowColumn(row, column_name);
                        string com = mr.CalculatedValue.ToString().Trim();
                        if (key.Length >= 1) {
                            // A staff key that appears twice restarts its property set, so the
                            // later row wins.
                            stproperty[key] = new SortedSet<string2>();
                            comment[key] = com;
                            for (int col = col_start; col <= last_col; col++) {
                                try {
                                    mr.ResetRowColumn(row, col);
                                    string val = mr.CalculatedValue.ToString().Trim();
                                    if (val.Length >= 1) {
                                        mr.ResetRowColumn(start_row, col);
                                        string nm = mr.CalculatedValue.ToString().Trim();
                                        // A value under a column with a blank header has no dic
                                        // entry and throws. The catch shows the cell and returns
                                        // before anything is applied.
                                        dic[nm].Add(val);
                                        stproperty[key].Add(new string2(nm, val));
                                    }
                                }
                                catch (Exception ex) {
                                    MessageBox.Show(ex.Message + " in " + page_name + " row:" + row.ToString() + " col:" + col.ToString() + " " + key);
                                    return;
                                }
                            }
                        }
                    }
                    SingleA.get_group_properties().add(dic, SingleA, rm, false);
                    SingleA.get_staff_properties().replace_staff_property(
                        comment, stproperty, SingleA,rm);
                    found = true;
                }
            }
            if (!found) {
                throw (new Exception(page_name + rm.GetString("isnotdetected")));
            }
        }
        public void make_staff_property_by_syncfusion(string file, singleA SingleA, ResourceManager rm) {
            if (!use) {
                return;
            }
            try {
                ExcelEngine excelEngine = new ExcelEngine();
                // Read Excel File.
                FileStream inputStream = new FileStream(file, FileMode.Open, System.IO.FileAccess.Read, FileShare.ReadWrite);
                IWorkbook workbook = excelEngine.Excel.Workbooks.Open(inputStream);
                try {
                    make_staff_property_by_syncfusion(workbook, SingleA, rm);
                }
                catch (Exception ex) {
                    inputStream.Close();
                    MessageBox.Show(ex.Message);
                    return;
                }
                inputStream.Close();
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Reads macro rows under the use header, for up to 100 rows. A row counts only when its
        /// use cell is non-empty, and it then needs a name, a type matching the rowconstraintitem,
        /// columnconstraintitem or pair resource, and an integer value. Any missing or invalid
        /// field shows a message with the row and returns, leaving the existing macros untouched.
        /// </summary>
        public void macro_by_syncfusion(IWorkbook workbook, singleA SingleA, ResourceManager rm) {
            bool found = false;
            foreach (IWorksheet worksheet in workbook.Worksheets) {
                if (worksheet.Name == page_name) {
                    worksheet.EnableSheetCalculations();
                    worksheet.CalcEngine.MaximumRecursiveCalls = 1000;
                    worksheet.CalcEngine.RethrowLibraryComputationExceptions = true;
                    worksheet.CalcEngine.AllowShortCircuitIFs = true;
                    worksheet.CalcEngine.UseFormulaValues = true;
                    worksheet.CalcEngine.CalculatingSuspended = true;
                    IMigrantRange mr = get_cell(worksheet, rm.GetString("use"));
                    var col_start = mr.Column;
                    var row_start = mr.Row + 1;
                    var col_name = get_cell(worksheet, rm.GetString("macro_name")).Column;
                    var col_ctype = get_cell(worksheet, rm.GetString("constraint_type")).Column;
                    var col_value = get_cell(worksheet, rm.GetString("value")).Column;
                    List<macro> macros = new List<macro>();
                    for (int row = row_start; row < row_start + 100; row++) {
                        // enable
                        mr.ResetRowColumn(row, col_start);
                        if (mr.CalculatedValue.ToString().Trim().Length >= 1) {
                            string key = "";
                            try {
                                mr.ResetRowColumn(row, col_name);
                                key = mr.CalculatedValue.ToString().Trim();
                                if (key.Length >= 1) {
                                    mr.ResetRowColumn(row, col_ctype);
                                    string str_type = mr.CalculatedValue.ToString().Trim();
                                    // PYTHON is the default when no resource matches, and it is
                                    // rejected, so the type text must equal one of the three
                                    // resources exactly.
                                    macro.Type mo_type = macro.Type.PYTHON;
                                    if (str_type == rm.GetString("rowconstraintitem")) {
                                        mo_type = macro.Type.ROW;
                                    }
                                    if (str_type == rm.GetString("columnconstraintitem")) {
                                        mo_type = macro.Type.COLUMN;
                                    }
                                    if (str_type == rm.GetString("pair")) {
                                        mo_type = macro.Type.PAIR;
                                    }
                                    if (mo_type == macro.Type.PYTHON) {
                                        throw (new Exception(rm.GetString("invalid") + str_type));
                                    }
                                    if (str_type.Length >= 1) {
                                        mr.ResetRowColumn(row, col_value);
                                        string min_s = mr.CalculatedValue.ToString().Trim();
                                        if (min_s.Length >= 1) {
                                            int value;
                                            if (int.TryParse(min_s, out value)) {
                                                macro m = new macro(true, key, mo_type, value);
                                                macros.Add(m);
                                            }
                                            else {
                                                throw (new Exception(rm.GetString("value") + rm.GetString("is_required")));
                                            }
                                        }
                                        else {
                                            throw (new Exception(rm.GetString("value") + rm.GetString("is_required")));
                                        }
                                    }
                                    else {
                                        throw (new Exception(rm.GetString("constraint_type") + rm.GetString("is_required")));
                                    }
                                }
                                else {
                                    throw (new Exception(rm.GetString("macro_name") + rm.GetString("is_required")));
                                }
                            }
                            catch (Exception ex) {
                                MessageBox.Show(ex.Message + " in " + page_name + " row:" + row.ToString() + " " + key);
                                return;
                            }
                        }
                    }
                    // The new list replaces the macro list as a whole; it is not merged.
                    SingleA.get_macros().members = macros;
                    found = true;
                }
            }
            if (!found) {
                throw (new Exception(page_name + "が見つかりませんでした。\n"));
            }
        }
        /// <summary>
        /// Opens the file, shared for read-write, and runs the macro reader. A failure is shown
        /// with the page name and the stream is closed.
        /// </summary>
        public void macro_by_syncfusion(string file, singleA SingleA, ResourceManager rm) {
            if (!use) {
                return;
            }
            try {
                ExcelEngine excelEngine = new ExcelEngine();
                // Read Excel File.
                FileStream inputStream = new FileStream(file, FileMode.Open, System.IO.FileAccess.Read, FileShare.ReadWrite);
                IWorkbook workbook = excelEngine.Excel.Workbooks.Open(inputStream);
                try {
                    macro_by_syncfusion(workbook, SingleA, rm);
                }
                catch (Exception ex) {
                    MessageBox.Show(ex.Message + " in " + page_name);
                    inputStream.Close();
                    return;
                }
                inputStream.Close();
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// An integer result is read as an OLE Automation day serial, the form Excel stores dates
        /// in. Anything else goes to DateTime.Parse with the current culture and throws if it
        /// cannot be parsed.
        /// </summary>
        private DateTime get_caclucated_datetime(IMigrantRange R) {
            string d = R.CalculatedValue;
            int value;
            // A serial with a fractional time part fails int.TryParse and so falls through to
            // DateTime.Parse.
            if (int.TryParse(d, out value)) {
                return DateTime.FromOADate(value);
            }
            return DateTime.Parse(d);
        }
        /// <summary>
        /// Reads the start, display-start and finish dates from the cells right of their labels and
        /// rebuilds the date objects. Each named row then marks its working days. With solrinia,
        /// columns count from StartDate; otherwise they count from StartDisplayDate.
        /// </summary>
        private void make_working_days_list_by_syncfusion(IWorkbook workbook, singleA SingleA, ResourceManager rm,bool solrinia) {
            bool bFound = false;
            foreach (IWorksheet worksheet in workbook.Worksheets) {
                if (worksheet.Name == page_name) {
                    worksheet.EnableSheetCalculations();
                    worksheet.CalcEngine.MaximumRecursiveCalls = 1000;
                    worksheet.CalcEngine.RethrowLibraryComputationExceptions = true;
                    worksheet.CalcEngine.AllowShortCircuitIFs = true;
                    worksheet.CalcEngine.UseFormulaValues = true;
                    worksheet.CalcEngine.CalculatingSuspended = true;
                    column_type = new string2("稼働日名", "稼働日");
                    // StartDate
                    IMigrantRange mr0 = get_cell(worksheet, rm.GetString("StartDate"));
                    DateTime Start = new DateTime();
                    {
                        List<DateTime> date_list = new List<DateTime>();
                        // Each date is read from the cell just right of its label.
                        mr0.ResetRowColumn(mr0.Row, mr0.Column + 1);
                        DateTime dtt = get_caclucated_datetime(mr0);
                        date_list.Add(dtt);
                        Start = dtt;
                        SingleA.get_date_objects().replace_date_object_by_def_name(
                            SingleA,
                            rm.GetString("StartDate"), date_list, true);
                    }
                    // StartDisplayDate
                    IMigrantRange mr1 = get_cell(worksheet, rm.GetString("StartDisplayDate"));
                    DateTime StartDisplayDate = new DateTime();
                    {
                        List<DateTime> date_list = new List<DateTime>();
                        // mr0 is moved beside the StartDisplayDate label, so after this it no
                        // longer points at StartDate.
                        mr0.ResetRowColumn(mr1.Row, mr1.Column + 1);
                        DateTime dtt = get_caclucated_datetime(mr0);
                        StartDisplayDate = dtt;
                        date_list.Add(dtt);
                        SingleA.get_date_objects().replace_date_object_by_def_name(
                            SingleA,
                            rm.GetString("StartDisplayDate"), date_list, true);
                    }
                    // FinishDate
                    IMigrantRange mr2 = get_cell(worksheet, rm.GetString("FinishDate"));
                    DateTime Finish = new DateTime();
                    {
                        List<DateTime> date_list = new List<DateTime>();
                        mr2.ResetRowColumn(mr2.Row, mr2.Column + 1);
                        DateTime dtt = get_caclucated_datetime(mr2);
                        Finish = dtt;
                        date_list.Add(dtt);
                        SingleA.get_date_objects().replace_date_object_by_def_name(
                            SingleA,
                            rm.GetString("FinishDate"), date_list, true);
                    }
                    // make_date_objects runs after all three named dates are stored.
                    SingleA.get_date_objects().make_date_objects(
                        SingleA, rm,
                        Start, Finish, StartDisplayDate, true);
                    // days is the project's active day count, taken after the date objects are
                    // rebuilt, and it bounds the day columns read.
                    int days = SingleA.get_active_days();
                    IMigrantRange mr = get_cell(worksheet, column_type.first);
                    var col_start = mr.Column;
                    var col_start1 = col_start + 1;
                    var last_row = 1000;
                    var row_start1 = mr.Row;
                    for (int col = col_start1; col < col_start1 + days; col++) {
                        mr.ResetRowColumn(row_start1, col);
                        var d = mr.CalculatedValue;
                    }
                    Dictionary<string, List<DateTime>> d_days = new Dictionary<string, List<DateTime>>();
                    int non_valid_count = 0;
                    // Rows stop after eleven blank keys in a row: non_valid_count reaches 10 only
                    // on the eleventh consecutive blank, which breaks the loop, and a non-blank
                    // key resets it.
                    for (int row = row_start1 + 1; row <= last_row; row++) {
                        mr.ResetRowColumn(row, col_start);
                        // アルゴルで使うので、計算値を使う
                        string key = mr.CalculatedValue.ToString().Trim();
                        if (key.Length >= 1) {
                            non_valid_count = 0;
                            d_days[key] = new List<DateTime>();
                            try {
                                DateTime SD = SingleA.get_date_objects().get_datetime("StartDate");
                                DateTime SSD = SingleA.get_date_objects().get_datetime("StartDisplayDate");
                                for (int col = col_start1; col < col_start1 + days; col++) {
                                    mr.ResetRowColumn(row, col);
                                    if (mr.CalculatedValue.ToString().Trim().Length >= 1) {
                                        // The column offset is the day offset, so the third column
                                        // after the names is the base date + 2 days.
                                        TimeSpan t_span = new TimeSpan(col - col_start1, 0, 0, 0);
                                        if (solrinia) {
                                            DateTime dtm = SD + t_span;
                                            d_days[key].Add(dtm);
                                        }
                                        else {
                                            DateTime dtm = SSD + t_span;
                                            d_days[key].Add(dtm);
                                        }
                                    }
                                }
                            }
                            catch (Exception ex) {
                                MessageBox.Show(ex.Message + " in " + page_name + " row:" + row.ToString() + " " + key);
                                return;
                            }
                        }
                        else {
                            // The post-increment compares the old count, so blanks one to ten pass
                            // and the eleventh stops the loop.
                            if (non_valid_count++ >= 10) {
                                break;
                            }
                        }
                    }
                    // Each named row replaces the date object of the same name; names not on the
                    // sheet keep their old definitions.
                    foreach (var key in d_days.Keys) {
                        SingleA.get_date_objects().replace_date_object_by_def_name(
                            SingleA, 
                            key, d_days[key], true);
                    }
                    bFound = true;
                }
            }
            if (!bFound) {
                throw (new Exception(page_name + "が見つかりませんでした。\n"));
            }
        }
        /// <summary>
        /// Opens the file, shared for read-write, and runs the working-days reader with the given
        /// solrinia flag. A failure is shown with the page name.
        /// </summary>
        private void make_working_days_list_by_syncfusion(string file, singleA SingleA, ResourceManager rm,bool solrinia) {
            if (!use) {
                return;
            }
            try {
                ExcelEngine excelEngine = new ExcelEngine();
                // Read Excel File.
                FileStream inputStream = new FileStream(file, FileMode.Open, System.IO.FileAccess.Read, FileShare.ReadWrite);
                IWorkbook workbook = excelEngine.Excel.Workbooks.Open(inputStream);
                try {
                    make_working_days_list_by_syncfusion(workbook, SingleA, rm, solrinia);
                }
                catch (Exception ex) {
                    MessageBox.Show(ex.Message + " in " + page_name);
                    inputStream.Close();
                    return;
                }
                inputStream.Close();
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Compares page_type with each resource text in turn and returns the first match; text
        /// that matches none gives NONE_PAGE.
        /// </summary>
        public PageType get_page_type(ResourceManager rm) {
            if (page_type == rm.GetString("task_def_SOLRINIA")) {
                return PageType.PROCESS_NAME_LIST_SOLRINIA;
            }
            if (page_type == rm.GetString("taskperperson_SOLRINIA")) {
                return PageType.STAFF_PROCESS_LIST_SOLRINIA;
            }
            if (page_type == rm.GetString("groupproperty_perstaff_SOLRINIA")) {
                return PageType.STAFF_GROUP_PROPERTY_SOLRINIA;
            }
            if (page_type == rm.GetString("scheduled_process_SOLRINIA")) {
                return PageType.STAFF_SCHEDULED_PROCESS_SOLRINIA;
            }
            if (page_type == rm.GetString("workingdays_SOLRINIA")) {
                return PageType.WORKING_DAYS_SOLRINIA;
            }
            if (page_type == rm.GetString("workingdays")) {
                return PageType.WORKING_DAYS;
            }
            if (page_type == rm.GetString("staff_shift_schedule_by109")) {
                return PageType.STAFF_SCHEDULE_BY109;
            }
            if (page_type == rm.GetString("staff_property")) {
                return PageType.STAFF_PROPERTY;
            }
            if (page_type == rm.GetString("actual_schedule_SOLRINIA")) {
                return PageType.ACTUAL_SCHEDULE_SOLRINIA;
            }
            if (page_type == rm.GetString("macro")) {
                return PageType.MACRO;
            }
            if (page_type == rm.GetString("stafftaskproperty")) {
                return PageType.STAFF_TASK_PROPERTY;
            }
            if (page_type == rm.GetString("process_requirement")) {
                return PageType.PROCESS_REQUIREMENT;
            }
            return PageType.NONE_PAGE;
        }
        /// <summary>
        /// Dispatches to the file-path reader for this page's kind.
        /// STAFF_SCHEDULED_PROCESS_SOLRINIA, STAFF_GROUP_PROPERTY_SOLRINIA and NONE_PAGE do
        /// nothing.
        /// </summary>
        public void make_import(string file, singleA SingleA, ResourceManager rm) {
            if (!use) {
                return;
            }
            var ptype = get_page_type(rm);
            switch (ptype) {
                case PageType.PROCESS_NAME_LIST_SOLRINIA:
                    make_process_name_list_valnovo(file, SingleA, rm);
                    break;
                case PageType.STAFF_PROCESS_LIST_SOLRINIA:
                    make_staff_process_list_valnovo(file, SingleA, rm);
                    break;
                case PageType.WORKING_DAYS_SOLRINIA:
                    make_working_days_list_by_syncfusion(file, SingleA, rm,true);
                    break;
                case PageType.WORKING_DAYS:
                    make_working_days_list_by_syncfusion(file, SingleA, rm,false);
                    break;
                case PageType.MACRO:
                    macro_by_syncfusion(file, SingleA, rm);
                    break;
                case PageType.STAFF_SCHEDULE_BY109:
                    make_schedule_109_by_syncfusion(file, SingleA, rm);
                    break;
                case PageType.STAFF_PROPERTY:
                    make_staff_property_by_syncfusion(file, SingleA, rm);
                    break;
                case PageType.STAFF_TASK_PROPERTY:
                    make_staff_task_property(file, SingleA, rm);
                    break;
                case PageType.PROCESS_REQUIREMENT:
                    make_process_requirement(file, SingleA, rm);
                    break;
                case PageType.ACTUAL_SCHEDULE_SOLRINIA:
                    make_actual_schedule_by_syncfusion(file, SingleA, rm);
                    break;
                case PageType.STAFF_SCHEDULED_PROCESS_SOLRINIA:
                case PageType.STAFF_GROUP_PROPERTY_SOLRINIA:
                    // Ignore generator
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Does the same dispatch on an already open workbook. Exceptions thrown by the workbook
        /// readers reach the caller here, and the 109 sheet is read, never exported.
        /// </summary>
        public void make_import(IWorkbook workbook, singleA SingleA, ResourceManager rm) {
            if (!use) {
                return;
            }
            switch (get_page_type(rm)) {
                case PageType.PROCESS_NAME_LIST_SOLRINIA:
                    make_process_name_list_valnovo(workbook, SingleA, rm);
                    break;
                case PageType.STAFF_PROCESS_LIST_SOLRINIA:
                    make_staff_process_list_valnovo(workbook, SingleA, rm);
                    break;
                case PageType.WORKING_DAYS_SOLRINIA:
                    make_working_days_list_by_syncfusion(workbook, SingleA, rm,true);
                    break;
                case PageType.WORKING_DAYS:
                    make_working_days_list_by_syncfusion(workbook, SingleA, rm,false);
                    break;
                case PageType.MACRO:
                    macro_by_syncfusion(workbook, SingleA, rm);
                    break;
                case PageType.STAFF_SCHEDULE_BY109:
                    make_schedule_109_by_syncfusion(workbook, SingleA, rm,false);
                    break;
                case PageType.STAFF_PROPERTY:
                    make_staff_property_by_syncfusion(workbook, SingleA, rm);
                    break;
                case PageType.STAFF_TASK_PROPERTY:
                    make_staff_task_property(workbook, SingleA, rm);
                    break;
                case PageType.PROCESS_REQUIREMENT:
                    make_process_requirement(workbook, SingleA, rm);
                    break;
                case PageType.ACTUAL_SCHEDULE_SOLRINIA:
                    make_actual_schedule_by_syncfusion(workbook, SingleA, rm);
                    break;
                case PageType.STAFF_SCHEDULED_PROCESS_SOLRINIA:
                case PageType.STAFF_GROUP_PROPERTY_SOLRINIA:
                    // Ignore generator
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Adds the second field of each members entry tagged with the groupproperty resource. SC
        /// is appended to, not cleared.
        /// </summary>
        private void get_group_key_words_sub(StringCollection SC, ResourceManager rm) {
            foreach (string3 m in members) {
                if (m.first == rm.GetString("groupproperty")) {
                    SC.Add(m.second);
                }
            }
        }
        /// <summary>
        /// Only STAFF_GROUP_PROPERTY_SOLRINIA pages contribute key words; every other kind leaves
        /// SC unchanged.
        /// </summary>
        public void get_group_key_words(StringCollection SC, ResourceManager rm) {
            if (!use) {
                return;
            }
            switch (get_page_type(rm)) {
                case PageType.PROCESS_NAME_LIST_SOLRINIA:
                case PageType.STAFF_PROCESS_LIST_SOLRINIA:
                case PageType.STAFF_SCHEDULED_PROCESS_SOLRINIA:
                    break;
                case PageType.STAFF_GROUP_PROPERTY_SOLRINIA:
                    get_group_key_words_sub(SC, rm);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Unknown values fall through to an empty string.
        /// </summary>
        public string get_column_type_string(ColumnType t, ResourceManager rm) {
            switch (t) {
                case ColumnType.STAFF_NAME:
                    return rm.GetString("staffname");
                case ColumnType.STAFF_NAME_NUM:
                    return rm.GetString("staffname_num");
                case ColumnType.PROCESS_NAME_LIST:
                    return rm.GetString("processnamelist");
                case ColumnType.WORKING_DAYS_NAME:
                    return rm.GetString("workingdaysname");
            }
            return "";
        }
        /// <summary>
        /// These are the option texts that the readers look for in members' first fields.
        /// </summary>
        public string get_sub_type_string(SubType t, ResourceManager rm) {
            switch (t) {
                case SubType.GEN_PROCESS_STAFFS_ONLY:
                    return rm.GetString("ReadProcessStaffsOnly");
                case SubType.DRAW_DOT_ONLY_SOLRINIA:
                    return rm.GetString("draw_dot_only");
            }
            return "";
        }
        public string get_row_type_string(RowType t, ResourceManager rm) {
            switch (t) {
                case RowType.PROCESS_NAME_LIST:
                    return rm.GetString("processnamelist");
                case RowType.STAFF_NAME:
                    return rm.GetString("staffname");
                case RowType.STAFF_NAME_NUM:
                    return rm.GetString("staffname_num");
            }
            return "";
        }
        public string get_page_type_string(PageType pt, ResourceManager rm) {
            switch (pt) {
                case PageType.PROCESS_NAME_LIST_SOLRINIA:
                    return rm.GetString("task_def_SOLRINIA");
                case PageType.STAFF_PROCESS_LIST_SOLRINIA:
                    return rm.GetString("taskperperson_SOLRINIA");
                case PageType.STAFF_SCHEDULED_PROCESS_SOLRINIA:
                    return rm.GetString("scheduled_process_SOLRINIA");
                case PageType.STAFF_GROUP_PROPERTY_SOLRINIA:
                    return rm.GetString("groupproperty_perstaff_SOLRINIA");
                case PageType.WORKING_DAYS_SOLRINIA:
                    return rm.GetString("workingdays_SOLRINIA");
                case PageType.WORKING_DAYS:
                    return rm.GetString("workingdays");
                case PageType.STAFF_SCHEDULE_BY109:
                    return rm.GetString("staff_shift_schedule_by109");
                case PageType.STAFF_PROPERTY:
                    return rm.GetString("staff_property");
                case PageType.STAFF_TASK_PROPERTY:
                    return rm.GetString("stafftaskproperty");
                case PageType.ACTUAL_SCHEDULE_SOLRINIA:
                    return rm.GetString("actual_schedule_SOLRINIA");
                case PageType.MACRO:
                    return rm.GetString("macro");
                case PageType.PROCESS_REQUIREMENT:
                    return rm.GetString("process_requirement");
            }
            return "";
        }
        /// <summary>
        /// One entry per ColumnType in declaration order, so entry i of the collection is enum
        /// value i.
        /// </summary>
        public StringCollection get_column_type_string_collection(ResourceManager rm) {
            StringCollection SC = new StringCollection();
            foreach (ColumnType v in Enum.GetValues(typeof(ColumnType))) {
                string z = get_column_type_string(v, rm);
                SC.Add(z);
            }
            return SC;
        }
        /// <summary>
        /// Includes NONE_PAGE, which maps to an empty string, as the last entry.
        /// </summary>
        public StringCollection get_page_type_string_collection(ResourceManager rm) {
            StringCollection SC = new StringCollection();
            foreach (PageType v in Enum.GetValues(typeof(PageType))) {
                string z = get_page_type_string(v, rm);
                SC.Add(z);
            }
            return SC;
        }
        /// <summary>
        /// Starts with an empty entry, so entry i + 1 is SubType value i and entry 0 stands for no
        /// sub type.
        /// </summary>
        public StringCollection get_sub_type_string_collection(ResourceManager rm) {
            StringCollection SC = new StringCollection();
            SC.Add("");
            foreach (SubType v in Enum.GetValues(typeof(SubType))) {
                string z = get_sub_type_string(v, rm);
                SC.Add(z);
            }
            return SC;
        }
        public StringCollection get_row_type_string_collection(ResourceManager rm) {
            StringCollection SC = new StringCollection();
            foreach (RowType v in Enum.GetValues(typeof(RowType))) {
                string z = get_row_type_string(v, rm);
                SC.Add(z);
            }
            return SC;
        }
        /// <summary>
        /// With use false and an empty page_type, a default page imports nothing until it is
        /// configured. members starts as a new empty list.
        /// </summary>
        public excel_import_page() {
            use = false;
            name = "ExceImportPageDef";
            page_type = "";
            members = new List<string3>();
            row_type = new string2("", "");
            // Processlist or staff list
            column_type = new string2("", "");
        }
        /// <summary>
        /// use is forced false when page_name is null or empty, whatever use_ says. members keeps
        /// the caller's list object itself, so a later change such as the clear in
        /// make_process_name_list_valnovo shows up in the caller's list too.
        /// </summary>
        public excel_import_page(string page_name_, string page_type_, string2 column_type_, string2 row_type, List<string3> array_, bool use_) {
            page_name = page_name_;
            if (page_name == null || page_name == "") {
                use = false;
            }
            else {
                use = use_;
            }
            name = "ExcelImportPageDef";
            page_type = page_type_;
            members = array_;
            this.row_type = row_type;
            column_type = column_type_;
        }
    }
}
