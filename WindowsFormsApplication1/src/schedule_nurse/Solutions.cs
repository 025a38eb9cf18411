/*
 * Keeps an ordered list of Solution objects and passes index-based queries on to the one chosen by
 * sol_n or sol. make_class adds one Solution for each Solution child element, and make_xml_string
 * wraps the XML of each solution in one Solutions element, in list order.
 */
using System.Collections.Generic;
using System.Xml;

using System.Drawing.Imaging;
using System.Drawing;

namespace schedule_nurse
{
    public class Solutions
    {
        public List<Solution> solutions = new List<Solution>();
        public Solutions()
        {

        }
        public Solution get_solution(int sol_n)
        {
            return solutions[sol_n];
        }
        /// <summary>
        /// True when at least one solution is held.
        /// </summary>
        public bool has_solution()
        {
            if (this.solutions.Count >= 1)
                return true;
            else return false;
        }
        /// <summary>
        /// Appends without clearing, so parsing the same node twice doubles the list; call clear
        /// first to replace the set.
        /// </summary>
        public void make_class(System.Xml.XmlNode root)
        {

            foreach (System.Xml.XmlNode child in root.ChildNodes)
            {
                if (child.Name == @"Solution")
                {
                    Solution new_sol = new Solution();
                    new_sol.make_class(child);
                    this.solutions.Add(new_sol);
                }

            }

        }
        public string make_xml_string()
        {
            string text = "";
            text += "<Solutions>";
            foreach (Solution item in this.solutions)
            {
                text += item.make_xml_string();
            }
            text += "</Solutions>\r\n";
            return text;
        }
        /// <summary>
        /// The index is not checked against the list; a value outside 0 to count minus 1 makes the
        /// list indexer throw.
        /// </summary>
        public List<string> get_dayofweek_covers_function_values(SchedulingPeriod sp,int sol_n,Dayofweekcover c,string target_comment,string special_skill,string special_group,string option1)
        {
            return solutions[sol_n].get_dayofweek_covers_function_values(sp,c, target_comment, special_skill, special_group,option1);
            
        }
        public List<string> get_pattern_function_values(SchedulingPeriod sp,int sol_n, Match_ p, string option1)
        {
            return solutions[sol_n].get_pattern_function_values(sp,p, option1);
        }
        public void clear()
        {
            this.solutions.Clear();
        }
        /// <summary>
        /// sol picks the solution, then i and j are passed on as row and column.
        /// </summary>
        public string get_solution_data(int sol,int i,int j)
        {
            return solutions[sol].get_solution_data(i, j);
        }
        public Bitmap get_solution_bitmap(SchedulingPeriod sp,int sol, int i, int j)
        {
            return solutions[sol].get_solution_bitmap(sp,i, j);
        }
        public int get_nof_solutions()
        {
            return solutions.Count;
        }
        public void add(Solution s)
        {
            solutions.Add(s);
        }
    }
}
