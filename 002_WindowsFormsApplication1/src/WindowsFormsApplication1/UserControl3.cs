using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace WindowsFormsApplication1
{
    // Shows a set of dates on a calendar.
    public class UserControl3 : UserControl
    {
        public void select_dates(List<DateTime> dates, DateTime start, DateTime finish, string title)
        {
        }
    }
}
