/*
 * Models the phases of a working day and the per-shift definitions that refer to them. Each
 * phase_unit holds a name, an "H:mm" time string, a color and a phase number. It places its time
 * on a given date so it can record planned tasks in a History, feed day-wide time lists, and
 * supply colors and labels. The phases container keeps the day-wide phase list plus the shift
 * members, and forwards most queries to those members. When the day list is null, maintenance
 * rebuilds it from the members by giving every distinct time a number; these numbers index both
 * dayphase_list and the color list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using System.Text;
using ExtensionMethods;
using System.Resources;
using System.Collections.Specialized;

namespace WindowsFormsApplication1
{
    /// <summary>
    /// One phase of the day; time_string is read as "H:mm" and phase_no indexes the day's phase
    /// list.
    /// </summary>
    [Serializable]
    public class phase_unit
    {
        /// <summary>
        /// PRIMARY units take part in recording, numbering, listing and labels, and ALIAS units are
        /// skipped by all of these.
        /// </summary>
        public Type type;
        public string name;
        public string time_string;
        public string color;
        public int day;
        /// <summary>
        /// Stays -1 until set_phase_no or the four-argument constructor assigns a number, and
        /// get_color_list skips any negative number.
        /// </summary>
        public int phase_no;
        public enum Type
        {
            PRIMARY,
            ALIAS,
        };
        /// <summary>
        /// A default unit has an empty name and time, so has_primary_phase is false until both are
        /// set, as maintenance does.
        /// </summary>
        public phase_unit()
        {
            type = Type.PRIMARY;
            name = "";
            day = 0;
            color = "Gray";
            phase_no = -1;
            time_string = "";
        }
        public phase_unit(Type t, string name_, int d)
        {
            this.type = t;
            this.name = name_;
            this.day = d;
            color = "Gray";
            phase_no = -1;
            time_string = "";
        }

        public phase_unit(string name_, string DT_)
        {
            this.type = Type.PRIMARY;
            this.name = name_;
            this.time_string = DT_;
            this.color = "Gray";
            phase_no = -1;
        }

        public phase_unit(string name_, string DT_, string color_)
        {
            this.type = Type.PRIMARY;
            this.name = name_;
            this.time_string = DT_;
            this.color = color_;
            phase_no = -1;
        }

        public phase_unit(string name_, string DT_, string color_, int ph)
        {
            this.type = Type.PRIMARY;
            this.name = name_;
            this.time_string = DT_;
            this.color = color_;
            this.phase_no = ph;
        }
        /// <summary>
        /// ALIAS units record nothing; only PRIMARY units write history.
        /// </summary>
        public void set_planned_task(string person, DateTime DT, History HTask, ShiftLevel SL)
        {
            if(this.type != Type.PRIMARY)
            {
                return;
            }
            // The unit's own time replaces DT's time of day, so only DT's date is used.
            DateTime DT0 = get_date_time(DT);
            HTask.set_history(person, DT0, SL);

        }

        /// <summary>
        /// Also returns -1 for a matching PRIMARY unit that has not been numbered yet.
        /// </summary>
        public int get_phase_no(string ph_name)
        {
            if (type != Type.PRIMARY)
            {
                return -1;
            }
            if(name == ph_name)
            {
                return phase_no;
            }
            return -1;
        }
            
        /// <summary>
        /// Records the task only when this unit is the primary unit for phase ph.
        /// </summary>
        public void set_planned_task(string person, DateTime DT, int ph, History HTask, string task)
        {
            if (type != Type.PRIMARY)
            {
                return;
            }
            // Lets callers pass the same request to every unit of a shift, since only the unit
            // numbered ph gets past this point.
            if (phase_no != ph)
            {
                return;
            }
            DateTime DT0 = get_date_time(DT);
            // The task name is wrapped in a new ShiftLevel before it is stored.
            HTask.set_history(person, DT0, new ShiftLevel(task));
        }

        /// <summary>
        /// Type is not checked here, so ALIAS units also answer, and an empty string means no
        /// match.
        /// </summary>
        public string get_phase_name(int n)
        {
            if (n == phase_no)
            {
                return name;
            }
            return "";
        }

        /// <summary>
        /// Adds the name to SS and returns true only the first time a valid primary phase name is
        /// seen.
        /// </summary>
        public bool has_new_phase_string(SortedSet<string> SS)
        {
            if(has_primary_phase())
            {
                // SS is shared by the caller across units, so a name used by several units is
                // reported only once.
                if (SS.Contains(name) == false)
                {
                    SS.Add(name);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A primary phase needs both a name and a time; ALIAS units never count.
        /// </summary>
        public bool has_primary_phase()
        {
            if (this.type != Type.PRIMARY)
            {
                return false;
            }
            if (this.name.Length < 1)
            {
                return false;
            }
            if (this.time_string.Length < 1)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// phase_no must be below list.Count, or the indexer throws.
        /// </summary>
        public void get_color_list(List<string> list)
        {
            if (type == Type.ALIAS)
            {
                return;
            }
            if (phase_no < 0)
            {
                return;
            }
            // Overwrites the default entry at this unit's phase index.
            list[phase_no] = color;
        }

        public void get_allday_phases_list(DateTime DT, List<DateTime> alldays_phases_list)
        {
            if (has_primary_phase() == false)
            {
                return;
            }
            DateTime DT0 = get_date_time(DT);
            // The list keeps each date-time once, and a unit whose time fails to parse adds
            // midnight of DT.
            if(alldays_phases_list.Contains(DT0))
            {
                return;
            }
            alldays_phases_list.Add(DT0);
        }

        /// <summary>
        /// Units sharing a time string share one number; new times get the next number, so with
        /// "8:00", "16:00", "8:00" the numbers are 0, 1, 0.
        /// </summary>
        public void set_phase_no(ref int no, Dictionary<string, int> ss)
        {
            if (has_primary_phase() == false)
            {
                return;
            }
            if (ss.ContainsKey(time_string))
            {
                phase_no = ss[time_string];
                return;
            }
            // no is a counter shared by every unit being numbered, and it advances only when a new
            // time is seen.
            this.phase_no = no;
            ss[time_string] = no;
            no++;
        }

        public void get_allday_phases_list(DateTime DT, SortedSet<DateTime> alldays_phases_list)
        {
            if (has_primary_phase() == false)
            {
                return;
            }
            // The sorted set keeps the collected date-times in time order for the caller.
            DateTime DT0 = get_date_time(DT);
            if (alldays_phases_list.Contains(DT0))
            {
                return;
            }
            alldays_phases_list.Add(DT0);
        }

        /// <summary>
        /// "8:30" on a given date gives 08:30 that day; a missing or unparsable part falls back to
        /// midnight of that day.
        /// </summary>
        public DateTime get_date_time(DateTime DT_)
        {
            // With "8:30" ss is {"8","30"}; an hour of 25 makes the DateTime constructor throw,
            // which also ends in the catch.
            string[] ss = time_string.Split(':');
            try
            {
                int hour = int.Parse(ss[0]);
                int min = int.Parse(ss[1]);
                return new DateTime(DT_.Year, DT_.Month, DT_.Day, hour, min, 0);
            }
            catch
            {
                return new DateTime(DT_.Year, DT_.Month, DT_.Day);
            }
        }

        public void make_label_tag_class(List<label_tag_class> list)
        {
            // Unlike has_primary_phase, an empty time string does not stop a label here.
            if (name == "")
            {
                return;
            }
            if (type == Type.ALIAS)
            {
                return;
            }
            label_tag_class ltc = new label_tag_class(name, -1, name, this.color, true);
            list.Add(ltc);
        }

        public void get_active_phase_defs(List<string> defs)
        {
            // Only the name matters, so a unit without a time still counts as active.
            if (name == "")
            {
                return;
            }
            if (type != Type.PRIMARY)
            {
                return;
            }
            defs.Add(name);
        }
    }

    /// <summary>
    /// Per-shift phase definitions (members) plus the single day-wide phase list they are numbered
    /// against.
    /// </summary>
    [Serializable]
    public class phases : BaseClass
    {
        public string name = "Phases";

        /// <summary>
        /// Per-shift definitions, and several lookups below stop at the first member that answers.
        /// </summary>
        public List<phase_class> members = new List<phase_class>();
        /// <summary>
        /// Header labels, and get_cols counts each alias label twice.
        /// </summary>
        public List<string> primary_labels = new List<string>();
        public List<string> alias_labels = new List<string>();
        /// <summary>
        /// Indexed by phase number, which other code uses as an index into this list.
        /// </summary>
        public List<phase_unit> dayphase_list = new List<phase_unit>();

        public phase_unit get_phase_unit(int i)
        {
            // Throws ArgumentOutOfRangeException when i is outside the day list.
            return dayphase_list[i];
        }

        public void add(phase_class pc)
        {
            members.Add(pc);
        }

        /// <summary>
        /// Replacing the day list clears the members and alias labels, since their phase numbers
        /// would no longer match.
        /// </summary>
        public void set_dayphase_list(List<phase_unit> dayphase_list_)
        {
            // The given list object itself is kept, so later changes made through the caller's
            // reference show here.
            this.dayphase_list = dayphase_list_;
            members.Clear();
            alias_labels.Clear();
        }

        /// <summary>
        /// Rebuilds dayphase_list only when it is null, with one entry per distinct time.
        /// </summary>
        public void maintenance(singleA SingleA)
        {
            if (dayphase_list == null)
            {
                dayphase_list = new List<phase_unit>();
                // ss maps each time string to its number and no counts distinct times; both are
                // passed to every member, so equal times across shifts get one number.
                Dictionary<string, int> ss = new Dictionary<string, int>();
                int no = 0;
                foreach (var member in members)
                {
                    member.set_phase_no(ref no, ss);
                }
                // Entries are created first so each time can be written at its number, which need
                // not follow key order.
                for (int i = 0; i < ss.Count; i++)
                {
                    dayphase_list.Add(new phase_unit());
                }
                foreach (string s in ss.Keys)
                {
                    // Each number is taken from ss, so phases are placed by number, not by the
                    // order the keys come out.
                    int wno = ss[s];
                    dayphase_list[wno].time_string = s;
                    // The name comes from the first member that reports one for this number.
                    dayphase_list[wno].name = Get_phase_name(wno);
                    dayphase_list[wno].phase_no = wno;
                    // Rebuilt day phases are White, the same default that get_phase_color_list
                    // uses.
                    dayphase_list[wno].color = "White";
                }
            }
        }



        public int get_maximum_of_alias_units()
        {
            // Stays 0 when there are no members.
            int ret = 0;
            foreach(phase_class pc in members)
            {
                if(pc.get_number_of_alias_unit() >  ret)
                {
                    ret = pc.get_number_of_alias_unit();
                }
            }
            return ret;
        }

        public void set_planned_task(string person, DateTime DT, string shift, History HTask, ShiftLevel SL)
        {
            // Every member receives the request, with no early stop.
            foreach (phase_class ph in members)
            {
                ph.set_planned_task(person, DT, shift, HTask, SL);
            }
        }

        public void set_planned_task(string person, DateTime DT, int ph, History HTask, string task_name)
        {
            foreach (phase_class pc in members)
            {
                pc.set_planned_task(person, DT, ph, HTask, task_name);
            }
        }

        public string get_phase_name(int n)
        {
            // Reads the day list directly, unlike the private Get_phase_name, which asks the
            // members and is called only while rebuilding.
            return dayphase_list[n].name;
        }

        string Get_phase_name(int n)
        {
            foreach (phase_class ph in members)
            {
                // The first non-empty name wins, and with no match the rebuilt phase keeps an
                // empty name.
                string s = ph.get_phase_name(n);
                if (s != "")
                {
                    return s;
                }
            }
            return "";
        }

        /// <summary>
        /// Position in dayphase_list of the first phase named s, or -1.
        /// </summary>
        public int get_phase_no(string s)
        {
            // Counts list positions rather than reading phase_no, so the result is always a valid
            // index into dayphase_list or -1.
            int wno = 0;
            foreach (phase_unit pu in dayphase_list)
            {
                if (pu.name == s)
                {
                    return wno;
                }
                wno++;
            }
            return -1;
        }

        public List<int> get_phase_shift_no(string shift)
        {
            // Only the first member with this shift name is used, and an unknown shift gives an
            // empty list.
            foreach (phase_class ph in members)
            {
                if (ph.shift_name == shift)
                {
                    return ph.get_phase_no_list();
                }
            }
            return new List<int>();
        }

        public List<phase_unit> get_phase_name_list()
        {
            // A new list holding the same unit objects, so adding or removing entries leaves the
            // day list alone but editing a unit does not.
            List<phase_unit> list = new List<phase_unit>();
            foreach (phase_unit pu in dayphase_list)
            {
                list.Add(pu);
            }
            return list;
        }

        public int get_phases_per_day()
        {
            return dayphase_list.Count;
        }

        public StringCollection get_shift_collection()
        {
            StringCollection sc = new StringCollection();
            // One set is shared by all members while they fill sc.
            SortedSet<string> ss = new SortedSet<string>();
            foreach (var member in members)
            {
                member.get_shift_collection(ss,sc);
            }
            return sc;
        }

        public bool has_phase(string shift)
        {
            foreach (phase_class pc in members)
            {
                if (pc.has_phase(shift) == true)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Starts every phase as "White"; the members then overwrite the phases they define.
        /// </summary>
        public List<string> get_phase_color_list()
        {
            // With three day phases the list starts as White, White, White, and the members may
            // then replace entries.
            int ph_no = get_phases_per_day();
            List<string> list = new List<string>();
            for (int i = 0; i < ph_no; i++)
            {
                list.Add("White");
            }
            foreach (var member in members)
            {
                member.get_color_list(list);
            }
            return list;
        }

        public void get_allday_phases_list(DateTime DT, List<DateTime> alldays_phases_List)
        {
            // Walks the day list rather than the members, so each day phase is offered once.
            foreach (phase_unit pu in dayphase_list)
            {
                pu.get_allday_phases_list(DT, alldays_phases_List);
            }
        }

        /// <summary>
        /// Fails at the first day phase that no member uses; ph_no is left at that index. With no
        /// members it passes.
        /// </summary>
        public bool sanity_check(ref int ph_no)
        {
            // ph_no is written before each check, so on success it holds the last index, and it is
            // left untouched when dayphase_list is empty.
            for (int i = 0; i < dayphase_list.Count; i++)
            {
                ph_no = i;
                string _1 = dayphase_list[i].name;
                bool ok = false;
                // This test sits inside the loop, so with no members and a non-empty day list it
                // passes after setting ph_no to 0.
                if(members.Count == 0)
                {
                    return true;
                }
                for (int j = 0; j < members.Count; j++)
                {
                    if (members[j].has_phase_unit(dayphase_list[i]) == true)
                    {
                        ok = true;
                        break;
                    }
                }
                if (ok == false)
                {
                    return false;
               }
            }
            return true;
        }
           

        public List<string> get_active_phase_defs()
        {
            List<string> list = new List<string>();
            foreach (phase_unit phu in dayphase_list)
            {
                // Every day phase name is included, empty ones too.
                list.Add(phu.name);
            }
            return list;
        }
     
        public List<string> get_active_phase_defs(string shift_name)
        {
            // An empty shift name means all day phases.
            if(shift_name == "")
            {
                return get_active_phase_defs();
            }
            List<string> list = new List<string>();
            foreach (phase_class phc in members)
            {
                phc.get_active_phase_defs(shift_name, list);
            }
            return list;
        }

        /// <summary>
        /// Each alias label takes two columns, so 2 primary and 2 alias labels give 6 columns.
        /// </summary>
        public int get_cols()
        {
            return primary_labels.Count + alias_labels.Count * 2;
        }

        public int get_primary_cols()
        {
            return primary_labels.Count;
        }

        public void make_label_tag_class(List<label_tag_class> list)
        {
            foreach (phase_class member in members)
            {
                member.make_label_tag_class(list);
            }
        }

        /// <summary>
        /// Appends the two default primary labels and two alias labels, so calling it again
        /// duplicates them.
        /// </summary>
        public override void initialize(singleA SingleA, ResourceManager rm)
        {
            // ResourceManager.GetString returns null for a key it cannot find, and that null is
            // then stored as a label.
            primary_labels.Add(rm.GetString("first_half"));
            primary_labels.Add(rm.GetString("second_half"));

            alias_labels.Add(rm.GetString("early_phase"));
            alias_labels.Add(rm.GetString("overtime_phase"));
        }

    }

}
