/*
 * Manages the list of shift_object entries, each with a def_name, a main label, alternate labels
 * and a color. Lookups by def_name or label consider only entries in use and return the first
 * match. A ShiftLevel names a shift by def_name, with a_ix -1 for the main label or an index into
 * another_labels. Replacing the list through set_members tells the staff properties held by
 * singleA which shifts are active and which are new. initialize fills the default shift types, and
 * draw_xml writes every member inside one ShiftTypes element.
 */
using System;
using System.Resources;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Forms;
using System.Globalization;
using Syncfusion.XlsIO;
using Syncfusion.Windows.Forms.Grid;
using Newtonsoft.Json;
using ExtensionMethods;
using System.Linq;

namespace WindowsFormsApplication1
{
    [Serializable]
    public class shift_objects : BaseClass
    {
	public string name = "Shift Objects";
	public List<shift_object> members = new List<shift_object>();
	public List<shift_object> get_members_deep_copy()
	{
	    return members.DeepClone();
	}

	public string get_label(ShiftLevel SL)
	{
	    foreach (var o in members)
	    {
		if (o.use && o.def_name == SL.shift)
		{
		    // When a_ix points past the existing alternate labels, the search moves on to later
		    // members and can end with an empty string.
		    if (SL.a_ix == -1)
		    {
			return o.label;
		    }
		    else
		    {
			int i = 0;
			foreach (var label in o.another_labels)
			{
			    if (i == SL.a_ix)
			    {
				return label;
			    }
			    i++;
			}
		    }
		}
	    }
	    return "";
	}

	public string get_shift_fm_label(string label)
	{
	    foreach (var o in members)
	    {
		if (o.use)
		{
		    // The main label is checked before the same member's alternates, and members are tried
		    // in list order.
		    if (o.label == label)
		    {
			return o.def_name;
		    }
		    foreach (var l in o.another_labels)
		    {
			if (l == label)
			{
			    return o.def_name;
			}
		    }
		}
	    }
	    return "";
	}

	public bool has_shift(string str)
	{
	    foreach (var o in members)
	    {
		if (o.use && o.def_name == str)
		{
		    return true;
		}
	    }
	    return false;
	}

	public ShiftLevel get_shift_level(string label, int level = 0)
	{
	    foreach (var o in members)
	    {
		if (o.use)
		{
		    if (o.label == label)
		    {
			return new ShiftLevel(o.def_name, level, -1);
		    }
		    // A match on an alternate label returns level 0 and that label's index, whatever level
		    // was passed. With another_labels [x, y], label y gives level 0 and a_ix 1.
		    int i = 0;
		    foreach (var l in o.another_labels)
		    {
			if (l == label)
			{
			    return new ShiftLevel(o.def_name, 0, i);
			}
			i++;
		    }
		}
	    }
	    return null;
	}

	public string get_shift_color(string shift)
	{
	    foreach (var no in members)
	    {
		var color = no.get_shift_color(shift);
		if (color != "")
		{
		    return color;
		}
	    }
	    return "";
	}

	public string get_shift_color(ShiftLevel SL)
	{
	    foreach (var no in members)
	    {
		// Each member answers with an empty string when the level is not its own, so the first
		// non-empty color wins.
		var color = no.get_shift_color(SL);
		if (color != "")
		{
		    return color;
		}
	    }
	    return "";
	}

	public void set_members(singleA SingleA, List<shift_object> mem)
	{
	    // The active set is taken before and after the swap. The symmetric difference keeps names
	    // found in only one of the two sets. New names found in it were not active before, so
	    // plus_names holds only shifts that have just been added.
	    var old_names = get_active_shift_set();
	    members = mem;
	    var new_names = get_active_shift_set();
	    // With old {D, N} and new {D, E}, the difference is {N, E}; only E is also in new_names,
	    // so plus_names is {E}.
	    old_names.SymmetricExceptWith(new_names);
	    var plus_names = new SortedSet<string>();
	    foreach (var name in new_names)
	    {
		if (old_names.Contains(name))
		{
		    plus_names.Add(name);
		}
	    }
	    SingleA.get_staff_properties().update_shifts(new_names, plus_names);
	}

	public string draw_xml()
	{
	    string output = "<ShiftTypes>\r\n";
	    // Every member is written, whether or not it is in use.
	    foreach (var shift in members)
	    {
		output += shift.draw_xml();
	    }
	    output += "</ShiftTypes>\r\n";
	    return output;
	}

	public int get_max_another_labels_size()
	{
	    // Largest alternate-label count over all members; 0 when the list is empty.
	    int num = 0;
	    foreach (var shift in members)
	    {
		if (shift.get_another_labels_size() > num)
		{
		    num = shift.get_another_labels_size();
		}
	    }
	    return num;
	}

	public List<shift_object> get_active_shift_objects()
	{
	    var list = new List<shift_object>();
	    foreach (var shift in members)
	    {
		if (shift.use && shift.def_name != "")
		{
		    list.Add(shift);
		}
	    }
	    return list;
	}

	public void get_active_shift_collections(StringCollection sc)
	{
	    foreach (var s in get_active_shift_list())
	    {
		sc.Add(s);
	    }
	}

	public List<string> get_active_shift_list()
	{
	    var output = new List<string>();
	    foreach (var shift in members)
	    {
		if (shift.use && shift.def_name != "")
		{
		    output.Add(shift.def_name);
		}
	    }
	    return output;
	}

	public string get_shift_name(int num)
	{
	    // n counts only active members, so num is a position in get_active_shift_list; a position
	    // past the end gives an empty string.
	    int n = 0;
	    foreach (var shift in members)
	    {
		if (shift.use && shift.def_name != "")
		{
		    if (n == num)
		    {
			return shift.def_name;
		    }
		    n++;
		}
	    }
	    return "";
	}

	public SortedSet<string> get_active_shift_set()
	{
	    var v = get_active_shift_list();
	    var output = new SortedSet<string>();
	    foreach (var s in v)
	    {
		output.Add(s);
	    }
	    return output;
	}

	public void make_label_tag_class(List<label_tag_class> list)
	{
	    foreach (var shift in members)
	    {
		shift.make_label_tag_class(list);
	    }
	}

	public override void initialize(singleA SingleA, ResourceManager rm)
	{
	    // Each default is created with true as its first argument. The entries before ShiftA take
	    // both strings from the resource manager, and the rest use fixed strings.
	    members.Add(new shift_object(true, rm.GetString("dayshift"),
					 "LightGray", rm.GetString("d")));
	    members.Add(new shift_object(true, rm.GetString("nightshift"),
					 "Violet", rm.GetString("n")));
	    members.Add(new shift_object(true, rm.GetString("afternightshift"),
					 "LightSkyBlue", rm.GetString("a")));
	    members.Add(new shift_object(true, rm.GetString("earlyshift"),
					 "PaleGreen", rm.GetString("e")));
	    members.Add(new shift_object(true, rm.GetString("lateshift"),
					 "BurlyWood", rm.GetString("l")));
	    members.Add(new shift_object(true, rm.GetString("seminightshift"),
					 "Blue", rm.GetString("j")));
	    members.Add(new shift_object(true, rm.GetString("latenightshift"),
					 "red", rm.GetString("s")));
	    members.Add(new shift_object(true, rm.GetString("longdayshift"),
					 "Tan", rm.GetString("ld")));
	    members.Add(new shift_object(true, rm.GetString("beginningofnightshift"),
					 "Cyan", rm.GetString("b")));
	    members.Add(new shift_object(true, rm.GetString("waiting"),
					 "Yellow", rm.GetString("w")));
	    members.Add(new shift_object(true, rm.GetString("training"),
					 "DarkKhaki", rm.GetString("t")));
	    members.Add(new shift_object(true, rm.GetString("paidholiday"),
					 "MediumAquamarine", rm.GetString("ph")));
	    members.Add(new shift_object(true, rm.GetString("legalholiday"),
					 "GreenYellow", rm.GetString("lh")));
	    members.Add(new shift_object(true, rm.GetString("paidvacation"),
					 "Gold", rm.GetString("pv")));
	    members.Add(new shift_object(true, rm.GetString("maternityleave"),
					 "DarkSeaGreen", rm.GetString("ml")));
	    members.Add(new shift_object(true, rm.GetString("holidayshift"),
					 "Tomato", rm.GetString("hs")));
	    members.Add(new shift_object(true, rm.GetString("leadershift"),
					 "Orange", rm.GetString("ls")));
	    members.Add(new shift_object(true, rm.GetString("meeting"),
					 "CadetBlue", rm.GetString("m")));
	    members.Add(new shift_object(true, rm.GetString("studentadvising"),
					 "MediumSpringGreen", rm.GetString("sa")));
	    members.Add(new shift_object(true, rm.GetString("longnightshift"),
					 "SlateBlue", rm.GetString("ln")));
	    members.Add(new shift_object(true, rm.GetString("halfdayshift"),
					 "Gray", rm.GetString("h")));
	    members.Add(new shift_object(true, rm.GetString("legalholidayshift"),
					 "Gray", rm.GetString("LHS")));
	    members.Add(new shift_object(true, "ShiftA", "SpringGreen", "Sa"));
	    members.Add(new shift_object(true, "ShiftB", "SteelBlue", "Sb"));
	    members.Add(new shift_object(true, "ShiftC", "LawnGreen", "Sc"));
	    members.Add(new shift_object(true, "ShiftD", "Brown", "Sd"));
	    members.Add(new shift_object(true, "ShiftE", "Firebrick", "Se"));
	    members.Add(new shift_object(true, "ShiftF", "DarkOliveGreen", "Sf"));
	    members.Add(new shift_object(true, "ShiftG", "ForestGreen", "Sg"));
	    members.Add(new shift_object(true, "ShiftH", "Indigo", "Sh"));
	    members.Add(new shift_object(true, "ShiftI", "MidnightBlue", "Si"));
	    members.Add(new shift_object(true, "ShiftJ", "DarkBlue", "Sj"));
	    members.Add(new shift_object(true, "ShiftK", "DarkRed", "Sk"));
	    members.Add(new shift_object(true, "ShiftL", "Maroon", "Sl"));
	    members.Add(new shift_object(true, "ShiftM", "Navy", "Sm"));
	    members.Add(new shift_object(true, "ShiftN", "Green", "Sn"));
	}

	public bool is_non_auto_schedule(string s)
	{
	    foreach (var task in members)
	    {
		if (task.use && s == task.def_name)
		{
		    return !task.auto_schedule;
		}
	    }
	    return false;
	}
	public int convert_to_shift_idx(string s)
	{
	    // Unlike get_shift_name, this counts in-use members even with an empty def_name, so the
	    // two positions can differ. An unknown name throws.
	    int z = 0;
	    foreach (var task in members)
	    {
		if (task.use)
 		{
		    if (s == task.def_name)
		    {
			return z;
		    }
		    z++;
		}
	    }
	    throw new InvalidOperationException("convert_to_shift_idx");
	}
	public int get_shift_num_cnt(string s)
	{
	    // Throws rather than returning a default when no in-use member has this def_name;
	    // get_work_hours does the same.
	    foreach (var task in members)
	    {
		if (task.use && s == task.def_name)
		{
		    return task.num_cnt;
		}
	    }
	    throw new InvalidOperationException("get_shift_num_nct");
	}

	public SortedSet<string> get_property_shift_list(string s)
	{
	    // Returns a one-name set for an in-use shift and null otherwise.
	    foreach (var task in members)
	    {
		if (task.use && s == task.def_name)
		{
		    return new SortedSet<string> { s };
		}
	    }
	    return null;
	}
	public int get_work_hours(string s)
	{
	    foreach (var task in members)
	    {
		if (task.use && s == task.def_name)
		{
		    return task.work_hours;
		}
	    }
	    throw new InvalidOperationException("get_work_hours");
	}
    }
}
