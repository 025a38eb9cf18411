/*
 * Holds the program's staff records in the public members list and answers lookups on it by each
 * record's def_name, with a record counting as active when its use flag is set. Most operations
 * are a linear scan that either forwards the call to the matching staff_property records or
 * gathers results from them. The bulk replace methods rebuild members from dictionaries keyed by
 * staff name and take each new record's shifts from the shift objects reached through singleA.
 * initialize appends 36 default records, and set_members swaps in a whole list and then asks the
 * schedules and task schedules to update.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;
using System.Resources;
namespace WindowsFormsApplication1
{
    [Serializable]
    public class staff_properties : BaseClass
    {
        /// <summary>
        /// The index refers to the full members list, which is the index space that
        /// get_persons_no(name, false) returns; an out-of-range index makes the List indexer throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public string get_key_value(int person, string key)
        {
                return members[person].get_key_value(key);
        }
        public string get_key_value(string person, string key)
        {
            // Passing false makes the lookup index into members, which is what get_key_value(int)
            // expects; an unknown name gives -1 and falls through to the empty string.
            int i = get_persons_no(person, false);
            if (i >= 0)
            {
                return get_key_value(i,key);
            }
            return "";
        }
        /// <summary>
        /// Returns the position of the first record with this def_name, or -1. With active_persons
        /// true the position is within get_active_staff_properties(), so it can differ from the
        /// members index; for example, if members holds A(inactive), B(active), looking up B gives
        /// 0 with true and 1 with false. That active list also includes active records whose
        /// def_name is empty.
        /// </summary>
        public int get_persons_no(string person, bool active_persons)
        {

            if(active_persons)
            {
                List<staff_property> activedStaffs = get_active_staff_properties();
                int i = 0;
                foreach (staff_property p in activedStaffs)
                {
                    if(p.def_name == person)
                    {
                        return i;
                    }
                    i++;
                }
            }
            else
            {
                int i = 0;
                foreach (staff_property p in members)
                {
                    if (p.def_name == person)
                    {
                        return i;
                    }
                    i++;
                }
            }
            return -1;
        }
        public List<staff_property> get_members_deep_copy()
        {
            return members.DeepClone();
        }
        /// <summary>
        /// The index refers to the filtered active list, so it matches get_persons_no(name, true)
        /// and not the members index.
        /// </summary>
        public SortedSet<string> get_property_tasks(int person)
        {
            return get_active_staff_properties()[person].tasks.DeepClone();
        }
        /// <summary>
        /// Returns null when no record has this name, while get_tasks returns the global active
        /// task set in that case.
        /// </summary>
        public SortedSet<string> get_property_tasks(string person)
        {
            foreach(staff_property p in members)
            {
                if(p.def_name == person)
                {
                    return p.tasks.DeepClone();
                }
            }
            return null;
        }
        /// <summary>
        /// Every member appends its matches into the one shared list, so the result keeps member
        /// order.
        /// </summary>
        public List<string> get_group_property_persons(List<string2> group_property_list)
        {
            List<string> ret = new List<string>();
            foreach (staff_property p in members)
            {
                p.get_group_property_persons(group_property_list, ret);
            }
            return ret;
        }
       
        /// <summary>
        /// Each key of Dic must also be present in commentDic, otherwise the indexer throws
        /// KeyNotFoundException. Every record with a matching name is updated, and each one
        /// receives the whole Dic. Keys that match no record are skipped, because this method never
        /// creates records.
        /// </summary>
        public void add_staff_property(Dictionary<string, string> commentDic, Dictionary<string, SortedSet<string2>> Dic)
        {
            foreach (string key in Dic.Keys)
            {
                string username = commentDic[key];
                foreach(staff_property p in members)
                {
                    if(p.def_name == key)
                    {
                        p.add_staff_property(username, Dic);
                    }
                }
            }
        }        
        public List<staff_property> get_active_staff_properties()
        {
            List<staff_property> activeStaffs = new List<staff_property>();
            foreach (staff_property p in members)
            {
                if (p.use)
                {
                    activeStaffs.Add(p);
                }
            }
            return activeStaffs;
        }        
        /// <summary>
        /// Clears members and creates one record per key before calling add_staff_property, because
        /// that call only updates records that already exist. Each new record starts with the
        /// active shift set, and Dic's contents are then applied through add_staff_property.
        /// </summary>
        public void replace_staff_property(Dictionary<string, string> commentDic, Dictionary<string, SortedSet<string2>> Dic, singleA SingleA, ResourceManager rm)
        {
            members.Clear();
            foreach (string key in Dic.Keys)
            {
                shift_objects so = SingleA.get_shift_objects();
                staff_property sp = new staff_property(key, rm);
                sp.shifts = so.get_active_shift_set();
                members.Add(sp);
            }
            add_staff_property(commentDic, Dic);
        }           
       /// <summary>
       /// Only active records whose name is a key of Dic are changed. Inactive records and keys
       /// that match no record are left alone. The record stores the SortedSet from Dic by
       /// reference, so later changes to that set through Dic show up in the record.
       /// </summary>
       public void replace_task_table_only(Dictionary<string, SortedSet<string>> Dic, singleA SingleA, ResourceManager rm)
        {
            foreach (staff_property sp in members)
            {
                if(sp.use && Dic.ContainsKey(sp.def_name))
                {
                    sp.tasks = Dic[sp.def_name];
                }
            }
        }
        /// <summary>
        /// Unlike replace_task_table_only, this method discards every existing record, including
        /// inactive ones, and rebuilds members from Dic's keys. Each new record takes the active
        /// shift set and holds a reference to the task set that Dic maps it to.
        /// </summary>
        public void replace_task_table(Dictionary<string, SortedSet<string>> Dic, singleA SingleA, ResourceManager rm)
        {
            members.Clear();
            foreach (string key in Dic.Keys)
            {
                shift_objects so = SingleA.get_shift_objects();
                staff_property sp = new staff_property(key, rm);
                sp.shifts = so.get_active_shift_set();
                sp.tasks = Dic[key];
                members.Add(sp);
            }
        }                
        /// <summary>
        /// Wraps each member's XML fragment in an Employees element, with every line ending in
        /// CRLF. Members appear in list order, and inactive members are included.
        /// </summary>
        public string draw_xml(singleA SingleA)
        {
            string ret = "<Employees>" + "\r\n";
            foreach (staff_property p in members)
            {
                ret += p.draw_xml(SingleA);
            }

            ret += "</Employees>" + "\r\n";
            return ret;
        }
        public void update_shifts(SortedSet<string>active_shifts, SortedSet<string>new_portions)
        {            
            foreach (staff_property p in members)
            {
                p.update_shifts(active_shifts, new_portions);
            }
        }
        public void update_tasks(SortedSet<string>new_tasks, SortedSet<string> new_portions)
        {
            foreach (staff_property p in members)
            {
                p.update_tasks(new_tasks, new_portions);
            }
        }
        /// <summary>
        /// With neglect_use false only an active record counts; with neglect_use true any record
        /// with the name counts.
        /// </summary>
        public bool has_person(string person, bool neglect_use = false)
        {
            foreach(staff_property p in members)
            {
                if((!neglect_use) && p.use && p.def_name == person)
                {
                    return true;
                }
                if (neglect_use && p.def_name == person)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Sets the flag on every record that has the name, so duplicate names all change together;
        /// an unknown name changes nothing.
        /// </summary>
        public void set_use(bool b, string person)
        {
            foreach(staff_property p in members)
            {
                if(p.def_name == person)
                {
                    p.use = b;
                }
            }
        }

       public void clear_use_for_all_staffs()
        {
            foreach (staff_property p in members)
            {
                p.use = false;
            }
        }
        public void replace_tasks(string person, SortedSet<string> active_tasks)
        {
            foreach (staff_property p in members)
            {
                if(p.def_name == person)
                {
                    p.replace_tasks(active_tasks);
                }
            }
        }
        public void replace_shifts(string person, SortedSet<string> active_shifts)
        {
            foreach (staff_property p in members)
            {
                if (p.def_name == person)
                {
                    p.replace_shifts(active_shifts);
                }
            }
        }
        public void update_tasks(string person, SortedSet<string> active_tasks, SortedSet<string>new_portions)
        {
            foreach (staff_property p in members)
            {
                if(p.def_name == person)
                {
                    p.update_tasks(active_tasks, new_portions);
                }
            }
        }

        public void update_property(List<group_property> gp)
        {
            foreach (staff_property p in members)
            {
                p.update_property(gp);
            }
        }

        public void maintenance(singleA SingleA)
        {
            foreach (staff_property p in members)
            {
                p.maintenance(SingleA);
            }
        }
        /// <summary>
        /// Only the first active record with the name is asked; if no active record has the name,
        /// the result is the empty string.
        /// </summary>
        public string get_property(ResourceManager rm, string person, string key)
        {                       
            foreach(staff_property p in members)
            {
                if(p.def_name == person && p.use)
                {
                    return p.get_property(rm, key);
                }
            }
            return "";
        }
        /// <summary>
        /// Skips records with an empty def_name, so the result can be shorter than
        /// get_active_staff_properties(), which keeps them.
        /// </summary>
        public List<string>get_active_persons_list()
        {
            List<string> ret = new List<string>();
            foreach (staff_property p in members)
            {
                if (p.use && (p.def_name != ""))
                {
                    ret.Add(p.def_name);
                }
            }
            return ret;
        }
        /// <summary>
        /// Sorting the names into a set also collapses duplicate def_names into one entry.
        /// </summary>
        public SortedSet<string> get_active_persons_set()
        {
            SortedSet<string> ret = new SortedSet<string>();
            foreach (string person in get_active_persons_list())
            {
                ret.Add(person);
            }
            return ret;
        }
        /// <summary>
        /// The new list is stored by reference, not copied. The schedule and task-schedule updates
        /// run after the assignment.
        /// </summary>
        public void set_members(singleA SingleA, List<staff_property>mem)
        {            
            members = mem;
            SingleA.get_schedules().update(SingleA);
            SingleA.get_task_schedules().update(SingleA);
        }
        /// <summary>
        /// Uses the same test as get_active_persons_list, so the count equals that list's length.
        /// </summary>
        public int get_active_staffs()
        {
            int ret = 0;
            foreach (staff_property p in members)
            {
                if (p.use && (p.def_name != ""))
                {
                    ret++;
                }
            }
            return ret;
        }
        /// <summary>
        /// Returns the matching record's own shift set, not a copy, so a caller that changes it
        /// changes the record. An unknown name falls back to the active shift set taken from the
        /// shift objects.
        /// </summary>
        public SortedSet<string> get_shifts(string def_name, singleA SingleA)
        {
            foreach(staff_property p in members)
            {
                if(p.def_name == def_name)
                {
                    return p.shifts;
                }
            }
            shift_objects so = SingleA.get_shift_objects();
            return so.get_active_shift_set();
        }
        /// <summary>
        /// Returns the matching record's own task set by reference, the same way get_shifts does;
        /// an unknown name falls back to the active task set taken from the task objects.
        /// </summary>
        public SortedSet<string> get_tasks(string def_name, singleA SingleA)
        {
            foreach (staff_property p in members)
            {
                if (p.def_name == def_name)
                {
                    return p.tasks;
                }
            }
            task_objects to = SingleA.get_task_objects();
            return to.get_active_task_set();
        }
        public string name = "StaffProperties";
        public List<staff_property>members = new List<staff_property>();       

        /// <summary>
        /// Collects the def_names of the shift objects whose use flag is set into a sorted set.
        /// </summary>
        private SortedSet<string> array_new(shift_objects so)
        {
            SortedSet<string> ret = new SortedSet<string>();
            for (int i = 0; i < so.members.Count; i++)
            {
                if(so.members[i].use)
                {
                    ret.Add(so.members[i].def_name);
                }
            }
            return ret;
        }
        /// <summary>
        /// Does the same for task objects, collecting the def_names of those whose use flag is set.
        /// </summary>
        private SortedSet<string> array_new(task_objects so)
        {
            SortedSet<string> ret = new SortedSet<string>();
            for (int i = 0; i < so.members.Count; i++)
            {
                if (so.members[i].use)
                {
                    ret.Add(so.members[i].def_name);
                }
            }
            return ret;
        }
        /// <summary>
        /// Builds a one-entry dictionary whose key is the resource string "allmember" and whose
        /// value is the resource string "all".
        /// </summary>
        public Dictionary<string, string> gen_staff_obj(ResourceManager rm)
        {
            return new Dictionary<string, string>()
            {
                { rm.GetString("allmember"), rm.GetString("all") }
            };
        }
        /// <summary>
        /// Appends 36 records without clearing members first, so calling this twice gives 72
        /// records. The names are the "staffname" resource followed by 1 through 36; for example, i
        /// = 0 gives that resource string with "1" appended. Every record gets fresh sets of the
        /// active shift and task names, a new default dictionary, an empty string and true.
        /// </summary>
        public override void initialize(singleA SingleA, ResourceManager rm)
        {
            shift_objects so = SingleA.get_shift_objects();
            task_objects to = SingleA.get_task_objects();
            for (int i = 0; i < 36; i++)
            {
                
                string defName = rm.GetString("staffname") + (i + 1);
                members.Add(new staff_property(
                        defName,
                    "",
                    array_new(so),
                    array_new(to),
                    gen_staff_obj(rm),
                    true));
                
            }
        }

      
        /// <summary>
        /// Every record adds its matches into the shared set, so each name appears once and the
        /// result is in sorted order.
        /// </summary>
        public SortedSet<string> get_property_persons_list(string key_name, string value)
        {
            SortedSet<string> ret = new SortedSet<string>();
            foreach (staff_property staff in members)
            {
                staff.get_property_persons_list(key_name, value, ret);
            }

            return ret;
        }
    }
}
