/*
 * Shows a one-column list of date-set names beside a date picker (userControl31) and turns a
 * chosen name into dates. update_date_objects builds one list for the start-to-finish range, one
 * for the display-start-to-finish range, and seven per-weekday lists from it. calc_Set maps a row
 * label to one of those lists. initialize_data_gridview reads its nine labels from rm, so
 * set_datagridview_from_singleA must have stored rm first; that method also fills the rows with
 * predefined date-object names. Clicking a row asks SingleA for that name's dates and shows them
 * in the picker.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using System.Windows.Forms;

namespace WindowsFormsApplication1 {
    public partial class UserControl4: UserControl {
        private ResourceManager rm;
        /// <summary>
        /// Days from StartDate to FinishDate. alldays holds the days from StartDisplayDate to
        /// FinishDate, and the seven weekday lists split alldays by DayOfWeek.
        /// </summary>
        private List<DateTime> this_month = new List<DateTime> { };
        private List<DateTime> sun = new List<DateTime> { };
        private List<DateTime> mon = new List<DateTime> { };
        private List<DateTime> tue = new List<DateTime> { };
        private List<DateTime> wed = new List<DateTime> { };
        private List<DateTime> thu = new List<DateTime> { };
        private List<DateTime> fri = new List<DateTime> { };
        private List<DateTime> sat = new List<DateTime> { };
        private List<DateTime> alldays = new List<DateTime> { };
        private DateTime StartDate;
        private DateTime FinishDate;
        private DateTime StartDisplayDate;
        private singleA SingleA;

        public UserControl4() {
            InitializeComponent();
        }

        /// <summary>
        /// Compares s with the text of rows 0 to 8 in turn and copies the first matching list into
        /// a sorted set, so duplicate labels resolve to the lower row. If nothing matches, the set
        /// comes back empty. Every row checked before a match must exist and hold a value.
        /// </summary>
        public SortedSet<DateTime> calc_Set(string s) {
            SortedSet<DateTime> set = new SortedSet<DateTime>();
            if(s == dataGridView1[0, 0].Value.ToString()) {
                foreach(DateTime item in this_month) {
                    set.Add(item);
                }
                return set;
            } else if(s == dataGridView1[0, 1].Value.ToString()) {
                foreach(DateTime item in sun) {
                    set.Add(item);
                }
                return set;
            } else if(s == dataGridView1[0, 2].Value.ToString()) {
                foreach(DateTime item in mon) {
                    set.Add(item);
                }
                return set;
            } else if(s == dataGridView1[0, 3].Value.ToString()) {
                foreach(DateTime item in tue) {
                    set.Add(item);
                }
                return set;
            } else if(s == dataGridView1[0, 4].Value.ToString()) {
                foreach(DateTime item in wed) {
                    set.Add(item);
                }
                return set;
            } else if(s == dataGridView1[0, 5].Value.ToString()) {
                foreach(DateTime item in thu) {
                    set.Add(item);
                }
                return set;
            } else if(s == dataGridView1[0, 6].Value.ToString()) {
                foreach(DateTime item in fri) {
                    set.Add(item);
                }
                return set;
            } else if(s == dataGridView1[0, 7].Value.ToString()) {
                foreach(DateTime item in sat) {
                    set.Add(item);
                }
                return set;
            } else if(s == dataGridView1[0, 8].Value.ToString()) {
                foreach(DateTime item in alldays) {
                    set.Add(item);
                }
                return set;
            } else {
                return set;
            }
        }


        /// <summary>
        /// All lists are cleared before refilling, so repeated calls replace the old days instead
        /// of adding to them. For example, a ten-day display range starting on a Monday gives two
        /// Mondays, two Tuesdays and two Wednesdays, and one of each other weekday.
        /// </summary>
        public void update_date_objects(DateTime SD, DateTime FD, DateTime SDD) {
            StartDate = SD;
            FinishDate = FD;
            StartDisplayDate = SDD;

            this_month.Clear();
            sun.Clear();
            mon.Clear();
            tue.Clear();
            wed.Clear();
            thu.Clear();
            fri.Clear();
            sat.Clear();
            alldays.Clear();

            // The bound is inclusive and compares full DateTime values. If FD's time of day is
            // earlier than SD's, the last calendar day is left out, and when SD is later than FD
            // the list stays empty.
            for(DateTime sd = SD; sd <= FD; sd = sd.AddDays(1)) {
                this_month.Add(sd);
            }
            for(DateTime sddt = SDD; sddt <= FD; sddt = sddt.AddDays(1)) {
                alldays.Add(sddt);
                if(sddt >= SDD && sddt <= FD)
                    switch(sddt.DayOfWeek) {
                        case DayOfWeek.Sunday:
                            sun.Add(sddt);
                            break;
                        case DayOfWeek.Monday:
                            mon.Add(sddt);
                            break;
                        case DayOfWeek.Tuesday:
                            tue.Add(sddt);
                            break;
                        case DayOfWeek.Wednesday:
                            wed.Add(sddt);
                            break;
                        case DayOfWeek.Thursday:
                            thu.Add(sddt);
                            break;
                        case DayOfWeek.Friday:
                            fri.Add(sddt);
                            break;
                        case DayOfWeek.Saturday:
                            sat.Add(sddt);
                            break;
                    }
            }

        }

        /// <summary>
        /// Appends the labels of rows 0 to 7 (this month and the seven weekdays, not the all-days
        /// row) after whatever ids already holds.
        /// </summary>
        public void get_ids(ref List<string> ids) {
            ids.Add(dataGridView1[0, 0].Value.ToString());
            ids.Add(dataGridView1[0, 1].Value.ToString());
            ids.Add(dataGridView1[0, 2].Value.ToString());
            ids.Add(dataGridView1[0, 3].Value.ToString());
            ids.Add(dataGridView1[0, 4].Value.ToString());
            ids.Add(dataGridView1[0, 5].Value.ToString());
            ids.Add(dataGridView1[0, 6].Value.ToString());
            ids.Add(dataGridView1[0, 7].Value.ToString());
        }

        /// <summary>
        /// Nine rows match the indices that calc_Set reads. rm must already be assigned, or the
        /// GetString calls cannot run.
        /// </summary>
        public void initialize_data_gridview() {
            dataGridView1.RowCount = 9;
            dataGridView1.Columns[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridView1[0, 0].Value = rm.GetString("String1thismonth");
            dataGridView1[0, 1].Value = rm.GetString("String1Sun");
            dataGridView1[0, 2].Value = rm.GetString("String1Mon");
            dataGridView1[0, 3].Value = rm.GetString("String1Tue");
            dataGridView1[0, 4].Value = rm.GetString("String1Wed");
            dataGridView1[0, 5].Value = rm.GetString("String1Thu");
            dataGridView1[0, 6].Value = rm.GetString("String1Fri");
            dataGridView1[0, 7].Value = rm.GetString("String1Sat");
            dataGridView1[0, 8].Value = rm.GetString("alldays");
        }

        /// <summary>
        /// Keeps rm and SingleA for initialize_data_gridview and the click handler. Otherwise the
        /// grid gets one row per predefined date object, named in list order.
        /// </summary>
        public void set_datagridview_from_singleA(singleA SingleA_, ResourceManager rm_) {
            rm = rm_;
            SingleA = SingleA_;
            List<date_object> date_objects = SingleA.get_date_objects().get_predefined_date_objects();

            // With no predefined objects, one blank row is left. The click handler's null-value
            // check then ignores clicks on it.
            if(date_objects.Count == 0) {
                dataGridView1.RowCount = 1;
                return;
            }

            dataGridView1.RowCount = date_objects.Count;

            int i = 0;
            foreach(date_object date_object in date_objects) {
                dataGridView1[0, i++].Value = date_object.def_name;
            }
        }

        /// <summary>
        /// Header clicks arrive with RowIndex -1 and are skipped. StartDisplayDate and FinishDate
        /// are re-read from SingleA on each click, so the picker always gets the current bounds,
        /// and the fields are overwritten with them.
        /// </summary>
        private void dataGridView1_CellClick(object sender, DataGridViewCellEventArgs e) {
            if(e.RowIndex < 0) {
                return;
            }
            if(dataGridView1[e.ColumnIndex, e.RowIndex].Value == null) {
                return;
            }
            string searched_def_name = dataGridView1[e.ColumnIndex, e.RowIndex].Value.ToString();

            StartDisplayDate = SingleA.get_date_objects().get_datetime("StartDisplayDate");
            FinishDate = SingleA.get_date_objects().get_datetime("FinishDate");

            date_object date_object = SingleA.get_date_objects().get_date_object_by_only_def_name(searched_def_name);
            // The picker is made visible, then given the named object's dates, the display start,
            // the finish date and the name.
            userControl31.Visible = true;
            userControl31.select_dates(date_object.dates, StartDisplayDate, FinishDate, searched_def_name);
        }
    }
}
