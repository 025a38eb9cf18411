using System;
using System.Collections.Generic;
using System.Resources;
using System.Windows.Forms;

namespace WindowsFormsApplication1
{
    /// <summary>
    /// The calendar on which a user picks the days of a day set: the days from the given start to
    /// the project's FinishDate. A click on a day adds or removes it and hands the set to the owner.
    /// </summary>
    public class year_calendar : UserControl3
    {
        private singleA SingleA;
        private UserControl7 owner;
        private int index;

        public year_calendar()
        {
            dataGridView1.CellClick += new DataGridViewCellEventHandler(dataGridView1_CellClick);
        }

        public void initialize_calendars(singleA SingleA_, ResourceManager rm, UserControl7 owner_)
        {
            SingleA = SingleA_;
            owner = owner_;
        }

        public void select_dates(List<DateTime> dates, DateTime start, string title, int index_)
        {
            index = index_;
            select_dates(dates, start, SingleA.get_date_objects().get_datetime("FinishDate"), title);
        }

        private void dataGridView1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Headers and blank cells hold no day.
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || dataGridView1[e.ColumnIndex, e.RowIndex].Tag == null)
            {
                return;
            }
            DataGridViewCell cell = dataGridView1[e.ColumnIndex, e.RowIndex];
            DateTime day = (DateTime)cell.Tag;
            if (!selected.Remove(day))
            {
                selected.Add(day);
            }
            draw_day(cell, day);
            owner.select_days(new List<DateTime>(selected), index);
        }
    }
}
