/*
 * Draws a calendar as a grid with seven columns, Sunday first, headed by the culture's shortest
 * day names. select_dates stores the given dates as day-only values in selected, sizes the grid to
 * whole weeks from start to finish and writes each cell. draw_day then colours the cell from its
 * weekday, the holiday check and membership in selected. Subclasses share selected, the grid and
 * draw_day.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace WindowsFormsApplication1
{
    /// <summary>
    /// Shows a set of dates on a month calendar: one row a week, Sunday first, from the week of
    /// start to finish. Days of the set are filled; Sundays and Japan's holidays are red, Saturdays
    /// blue. A day cell holds its date in Tag; cells before start or after finish are blank.
    /// </summary>
    public class UserControl3 : UserControl
    {
        /// <summary>
        /// Entries are dates without time, because draw_day looks days up here by exact value.
        /// </summary>
        protected SortedSet<DateTime> selected = new SortedSet<DateTime>();
        protected DataGridView dataGridView1;
        private Label label1;

        public UserControl3()
        {
            InitializeComponent();
        }

        public void select_dates(List<DateTime> dates, DateTime start, DateTime finish, string title)
        {
            label1.Text = title;
            // The set is replaced rather than added to, so an earlier selection never carries
            // over. Taking .Date folds several times on one day into a single entry.
            selected = new SortedSet<DateTime>();
            foreach (DateTime d in dates)
            {
                selected.Add(d.Date);
            }
            // Sunday is 0 in DayOfWeek, so this steps back to that week's Sunday; a Wednesday
            // start moves back 3 days.
            DateTime first = start.Date.AddDays(-(int)start.DayOfWeek);
            // This gives whole weeks up to finish. For example, a finish 10 days after that Sunday
            // gives 10 / 7 + 1 = 2 rows.
            dataGridView1.RowCount = (finish.Date - first).Days / 7 + 1;
            for (int r = 0; r < dataGridView1.RowCount; r++)
            {
                for (int c = 0; c < 7; c++)
                {
                    DataGridViewCell cell = dataGridView1[c, r];
                    DateTime day = first.AddDays(r * 7 + c);
                    // This blanks the padding days before start in the first week and after finish
                    // in the last.
                    if (day < start.Date || day > finish.Date)
                    {
                        cell.Tag = null;
                        cell.Value = "";
                        cell.Style.BackColor = cell.Style.SelectionBackColor = SystemColors.Control;
                        continue;
                    }
                    cell.Tag = day;
                    // The first day shown and each 1st carry their month.
                    cell.Value = (day == start.Date || day.Day == 1) ? day.ToString("M/d") : day.Day.ToString();
                    draw_day(cell, day);
                }
            }
        }

        protected void draw_day(DataGridViewCell cell, DateTime day)
        {
            Color fore = Color.Black;
            // Red is tested before blue, so a Saturday that the holiday check reports as other
            // than a weekday shows red.
            if (day.DayOfWeek == DayOfWeek.Sunday || HolidayChecker.Holiday(day).holiday != HolidayChecker.HolidayInfo.HOLIDAY.WEEKDAY)
            {
                fore = Color.Red;
            }
            else if (day.DayOfWeek == DayOfWeek.Saturday)
            {
                fore = Color.Blue;
            }
            cell.Style.ForeColor = cell.Style.SelectionForeColor = fore;
            // The selection colours are set equal to the normal ones, so the grid's selection
            // highlight does not cover these colours.
            cell.Style.BackColor = cell.Style.SelectionBackColor = selected.Contains(day) ? Color.LightSkyBlue : Color.White;
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.dataGridView1 = new DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Dock = DockStyle.Top;
            this.label1.Name = "label1";
            this.label1.Size = new Size(300, 24);
            this.label1.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            this.dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView1.ColumnCount = 7;
            for (int c = 0; c < 7; c++)
            {
                this.dataGridView1.Columns[c].HeaderText = CultureInfo.CurrentCulture.DateTimeFormat.GetShortestDayName((DayOfWeek)c);
                this.dataGridView1.Columns[c].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            this.dataGridView1.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.dataGridView1.Dock = DockStyle.Fill;
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.RowTemplate.Height = 28;
            this.dataGridView1.TabIndex = 0;
            // 
            // UserControl3
            // 
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.label1);
            this.Name = "UserControl3";
            this.Size = new Size(300, 230);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
