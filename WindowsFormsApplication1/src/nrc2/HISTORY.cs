using System.Collections.Generic;

namespace nrc2
{
    /// <summary>
    /// History file: week number, scenario identifier and one record per nurse.
    /// </summary>
    class HISTORY
    {
        public int num;
        public string identifier;
        public List<History> histories = new List<History>();
        public class History
        {
            public string name;
            public int worked_assignments;
            public int worked_weekends;
            /// <summary>"None" when the last day was off.</summary>
            public string last_shift_type;
            public int nbr_of_con_last_shift_type;
            public int nbr_of_con_work_days;
            public int nbr_of_con_off_days;
        }
    }
}
