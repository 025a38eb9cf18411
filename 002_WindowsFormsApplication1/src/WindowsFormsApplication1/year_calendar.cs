using System;
using System.Collections.Generic;
using System.Resources;
using System.Windows.Forms;

namespace WindowsFormsApplication1
{
    // The calendar on which a user picks the days of a day set.
    public class year_calendar : UserControl
    {
        public void initialize_calendars(singleA SingleA, ResourceManager rm, UserControl7 owner)
        {
        }
        public void select_dates(List<DateTime> dates, DateTime start, string title, int index)
        {
        }
    }
}
