/*
 * Holds a nurse-rostering scenario: the planning horizon in weeks, the skill names, shift types
 * with their consecutive-assignment limits, contracts, forbidden shift successions and the staff.
 * Lookups turn names into list indices and return -1 when nothing matches, so callers can work
 * with integer positions. Shift indices run from 0 to shift_types.Count, and the extra index Count
 * stands for no shift; get_shift_fm_name and get_shift_name both use it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace nrc2
{
    class SCENARIO
    {
        public string identifier;
        public int weeks;
        public List<string> skills = new List<string>();
        public List<ShiftType> shift_types = new List<ShiftType>();
        public struct ShiftType
        {
            public string type;
            public int cons_min_assigns;
            public int cons_max_assigns;
        }
        /// <summary>
        /// Index shift_types.Count is the no-shift slot and gives "None". Any larger index, or any
        /// negative one, makes the list indexer throw.
        /// </summary>
        public string get_shift_name(int i)
        {
            if (i == shift_types.Count) return "None";
            return shift_types[i].type;
        }
        public List<Contract> contracts = new List<Contract>();
        public struct Contract
        {
            public string contract;
            public int min_working_days;
            public int max_working_days;
            public int min_cons_working_days;
            public int max_cons_working_days;
            public int min_cons_off_days;
            public int max_cons_off_days;
            public int total_working_week_ends;
            public int complete_week_end;
        }
        public List<List<string>> forbidden_shifts = new List<List<string>>();
        public void add_forbidden_shifts(List<string> strings)
        {
            forbidden_shifts.Add(strings);
        }
        //Weights
        private const int total_assignment_weight = 20;
        private const int total_working_week_ends_weight = 30;
        private const int complete_week_ends_weight = 30;
        private const int consecutive_work_weight = 30;
        private const int consecutive_shift_weight = 15;
        private const int consecutive_off_weight = 30;
        private const int week_cover_weight = 30;

        public List<Person> persons = new List<Person>();
        public class Person
        {
            public string name;
            public string contract;
            public List<string> skills = new List<string>();
            /// <summary>
            /// Stays -1 until a caller sets it to the first index of this person's block of skill
            /// variables.
            /// </summary>
            public int skill_variable_start = -1;
            public Person()
            {
                skill_variable_start = -1;
            }
            /// <summary>
            /// Variables are laid out day by day, each day holding one slot per skill the person
            /// has. With 2 skills, start 10, day 3 and skill 1, this gives 2*3 + 11 = 17.
            /// </summary>
            int get_skill_variable(int day, int skill)
            {
                return skills.Count * day + (skill_variable_start + skill);
            }
            /// <summary>
            /// Sets skills_ to the person's skill count whether or not a match is found. Returns
            /// the position of the exact match in this person's list, which may differ from the
            /// scenario-wide skill index, or -1.
            /// </summary>
            public int has_skill(string s, ref int skills_)
            {
                skills_ = skills.Count;
                for (int i = 0; i < skills.Count; i++)
                {
                    if (s == skills[i]) return i;
                }
                return -1;
            }
        }
        public int get_skill_fm_name(string name)
        {
            // Both sides are trimmed, so names that differ only in surrounding whitespace still
            // match.
            for (int i = 0; i < skills.Count; i++) if (skills[i].Trim() == name.Trim()) return i;
            return -1;
        }
        public int get_shift_fm_name(string name)
        {
            for (int i = 0; i < shift_types.Count; i++) if (shift_types[i].type == name.Trim()) return i;
            // "None" and "Any" both map to the no-shift index. A real shift type with either name
            // is found by the loop first.
            if (name == "None" || name == "Any") return shift_types.Count;
            return -1;
        }
        public int get_person_fm_name(string name)
        {
            // Only the query is trimmed, so a stored name must carry no extra whitespace to match.
            for (int i = 0; i < persons.Count; i++) if (persons[i].name == name.Trim()) return i;
            return -1;
        }
        public int has_skill(int person, string skill, ref int skills)
        {
           
            return persons[person].has_skill(skill, ref skills);
        }
        public Contract get_contract(string contract_name)
        {
            for (int i = 0; i < contracts.Count; i++)
            {
                if (contracts[i].contract == contract_name) return contracts[i];
            }
            // An unknown name gives a default Contract with a null name and every limit at 0, not
            // -1.
            Contract c = new Contract();
            return c;
        }
    }
}
