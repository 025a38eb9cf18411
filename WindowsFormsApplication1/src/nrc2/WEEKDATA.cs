/*
 * Holds one week's staffing input: cover requirements per shift and skill, and the nurses' shift
 * requests. Each Requirement keeps one minimum/optimum pair per day of the week in optmin, indexed
 * by day 0 for Monday through 6 for Sunday. The week-level sums add these figures across all
 * requirements, either over the whole week or for a single day. Requests hold day names as text,
 * and these are turned into day numbers on demand.
 */
using System.Collections.Generic;

namespace nrc2
{
    public class WEEKDATA
    {
        public string identifier;
        public List<Requirement> requirements = new List<Requirement>();
        public class Requirement
        {
            public string shift; public string skill;
            public List<OptMin> optmin = new List<OptMin>();
            /// <summary>
            /// One day's cover target, with a hard minimum and a preferred optimum number of staff.
            /// </summary>
            public class OptMin
            {
                public int minimum; public int optimum;
            }
            const int optimal_weight = 30;
            public int get_opt_sum()
            {
                int sum = 0;
                for (int i = 0; i < optmin.Count; i++)
                {
                    sum += optmin[i].optimum;
                }
                return sum;
            }
            public int get_min_sum()
            {
                int sum = 0;
                for (int i = 0; i < optmin.Count; i++)
                {
                    sum += optmin[i].minimum;
                }
                return sum;
            }
            /// <summary>
            /// Takes a position in optmin, not a day name. Optmin entries must already exist up to
            /// that day, or the indexer throws.
            /// </summary>
            public int get_opt_sum(int day)
            {
                return optmin[day].optimum;
            }
            public int get_min_sum(int day)
            {
                return optmin[day].minimum;
            }
            public void add(OptMin o)
            {
                optmin.Add(o);
            }
        }

        public List<Request> requests = new List<Request>();

        public struct Request
        {
            public string name;
            public string shift;
            public string day;
            const int weight = 10;
            /// <summary>
            /// Gives an absolute day number across the horizon, counting from 0 with Monday first.
            /// For week 2 and "Wed" this is 2*7 + 2 = 16. Any text other than the seven exact
            /// abbreviations gives -1.
            /// </summary>
            public int get_day_fm_string(int week)
            {
                if (day == "Mon") return week * 7 + 0;
                if (day == "Tue") return week * 7 + 1;
                if (day == "Wed") return week * 7 + 2;
                if (day == "Thu") return week * 7 + 3;
                if (day == "Fri") return week * 7 + 4;
                if (day == "Sat") return week * 7 + 5;
                if (day == "Sun") return week * 7 + 6;
                else return -1;
            }
            /// <summary>
            /// Takes a day within the week, 0 to 6, not an absolute day. It returns 1 only when the
            /// request falls on that day, so summing it over requests counts the requests for that
            /// day.
            /// </summary>
            public int get_request_sum(int d)
            {
                if (day == "Mon" && d == 0) return 1;
                else if (day == "Tue" && d == 1) return 1;
                else if (day == "Wed" && d == 2) return 1;
                else if (day == "Thu" && d == 3) return 1;
                else if (day == "Fri" && d == 4) return 1;
                else if (day == "Sat" && d == 5) return 1;
                else if (day == "Sun" && d == 6) return 1;
                else return 0;
            }
        };
        public void add(Requirement R)
        {
            requirements.Add(R);
        }
        public void add(Request R)
        {
            requests.Add(R);
        }
        /// <summary>
        /// The total optimum staffing for the week, adding every requirement over every day it
        /// lists.
        /// </summary>
        public int get_opt_sum()
        {
            int sum = 0;
            for (int i = 0; i < requirements.Count; i++)
            {
                sum += requirements[i].get_opt_sum();
            }
            return sum;
        }
        /// <summary>
        /// Sums the figure for one day across all requirements. Every requirement must hold an
        /// entry for that day.
        /// </summary>
        public int get_opt_sum(int day)
        {
            int sum = 0;
            for (int i = 0; i < requirements.Count; i++)
            {
                sum += requirements[i].get_opt_sum(day);
            }
            return sum;
        }
        public int get_min_sum()
        {
            int sum = 0;
            for (int i = 0; i < requirements.Count; i++)
            {
                sum += requirements[i].get_min_sum();
            }
            return sum;
        }
        public int get_min_sum(int day)
        {
            int sum = 0;
            for (int i = 0; i < requirements.Count; i++)
            {
                sum += requirements[i].get_min_sum(day);
            }
            return sum;
        }
        /// <summary>
        /// Each request counts as one, so this is simply how many requests the week holds.
        /// </summary>
        public int get_request_sum()
        {
            return requests.Count;
        }
        /// <summary>
        /// Counts the requests whose day name matches the weekday d. Requests with an unrecognised
        /// day name are never counted.
        /// </summary>
        int get_request_sum(int day)
        {
            int sum = 0;
            for (int i = 0; i < requests.Count; i++)
            {
                sum += requests[i].get_request_sum(day);
            }
            return sum;
        }
    }
}
