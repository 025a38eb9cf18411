/*
 * Manages a list of phase_object entries and answers lookups over it by def_name. Most lookups
 * skip entries whose use flag is off and return the first match. An entry is active only when in
 * use with a non-empty def_name. Matching, label checks and colors are passed on to the first
 * member that claims the name. initialize adds three default entries.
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

namespace WindowsFormsApplication1
{
    [Serializable]
    public class phase_objects : BaseClass
    {
	public string name = "Phase Objects";
	public List<phase_object> members = new List<phase_object>();
	public List<phase_object> get_members_deep_copy()
	{
	    return members.DeepClone();
	}
	public void set_sorted_set(singleA SingleA)
	{
	    foreach (var d in members)
	    {
		d.set_sorted_set(SingleA);
	    }
	}
	/// <summary>
	/// Matches def_name without checking use. On no match, label keeps the caller's value and the
	/// color is empty.
	/// </summary>
	public string get_color_and_label(string name, ref string label)
	{
	    foreach (var o in members)
	    {
		if (o.def_name == name)
		{
		    label = o.label;
		    return o.color;
		}
	    }
	    return "";
	}
	public string get_color_and_label(ShiftLevel SL, ref string label)
	{
	    foreach (var o in members)
	    {
		// Only a ShiftLevel with a_ix -1 can match, so an alternate-label level always yields an
		// empty color.
		if (o.def_name == SL.shift && SL.a_ix == -1)
		{
		    label = o.label;
		    return o.color;
		}
	    }
	    return "";
	}
	public void set_members(singleA SingleA, List<phase_object> mem)
	{
	    // Stores the given list itself, so later changes to mem show up here.
	    members = mem;
	}
	public bool has_phase_object(string t)
	{
	    foreach (var s in members)
	    {
		if (s.has_phase_object(t))
		{
		    return true;
		}
	    }
	    return false;
	}
	public bool phase_match_check(singleA SingleA, string s, int person, int day, List<List<ShiftLevel>> rarray, ref int num_cnt_, ref int work_hours_)
	{
	    foreach (var p in members)
	    {
		// The first member that has s decides the result and gets the counters by reference. Later
		// members are not asked, and false means no member has s.
		if (p.has_phase_object(s))
		{
		    return p.phase_match_check(SingleA, person, day, rarray, ref num_cnt_, ref work_hours_);
		}
	    }
	    return false;
	}
	public string has_phase_object_label(string t)
	{
	    foreach (var s in members)
	    {
		var output = s.has_phase_object_label(t);
		// Members report no label with an empty string, so the first non-empty answer wins.
		if (output.Length >= 1)
		{
		    return output;
		}
	    }
	    return "";
	}
	public List<phase_object> get_active_phase_objects()
	{
	    var z = new List<phase_object>();
	    foreach (var o in members)
	    {
		if (o.use && o.def_name != "")
		{
		    z.Add(o);
		}
	    }
	    return z;
	}
	public void get_active_phase_object_collections(StringCollection sc)
	{
	    foreach (var i in get_active_phase_object_list())
	    {
		sc.Add(i);
	    }
	}
	public List<string> get_active_phase_object_list()
	{
	    var list = new List<string>();
	    foreach (var o in members)
	    {
		if (o.use && o.def_name != "")
		{
		    list.Add(o.def_name);
		}
	    }
	    return list;
	}
	public List<string> get_active_phase_object_list(List<phase_object> mem)
	{
	    var list = new List<string>();
	    foreach (var o in mem)
	    {
		if (o.use && o.def_name != "")
		{
		    list.Add(o.def_name);
		}
	    }
	    return list;
	}
	public SortedSet<string> get_active_phase_object_set()
	{
	    var v = get_active_phase_object_list();
	    var output = new SortedSet<string>();
	    foreach (var o in v)
	    {
		output.Add(o);
	    }
	    return output;
	}
	public SortedSet<string> get_active_phase_object_set(List<phase_object> mem)
	{
	    var v = get_active_phase_object_list(mem);
	    var output = new SortedSet<string>();
	    foreach (var o in v)
	    {
		output.Add(o);
	    }
	    return output;
	}
	public void make_label_tag_class(List<label_tag_class> list,
					 bool include_no_task_var = true)
	{
	    foreach (var task in members)
	    {
		task.make_label_tag_class(list,
					  include_no_task_var);
	    }
	}
	public ShiftLevel get_shift_level(string label, int level = 0)
	{
	    foreach (var p in members)
	    {
		if (p.use && p.label == label)
		{
		    // Phase entries are given no alternate label here, so the level always carries a_ix
		    // -1.
		    return new ShiftLevel(p.def_name, level, -1);
		}
	    }
	    return null;
	}
	public void clear_members()
	{
	    members.Clear();
	}
	public phase_object get_phase_object(string s)
	{
	    foreach (var task in members)
	    {
		if (task.use && s == task.def_name)
		{
		    return task;
		}
	    }
	    return null;
	}
	public void add_member(phase_object to)
	{
	    members.Add(to);
	}
	public override void initialize(singleA SingleA, ResourceManager rm)
	{
	    // Each default gets its own empty list, so a change made through one member's list stays
	    // with that member.
	    members.Add(new phase_object(true, rm.GetString("phase_var1"),
		                         "Violet", "PV1", new List<string>(), 1));
	    members.Add(new phase_object(true, rm.GetString("phase_var2"),
		                         "LightPink", "PV2", new List<string>(), 1));
	    members.Add(new phase_object(true, rm.GetString("phase_var3"),
		                         "LightBlue", "PV3", new List<string>(), 1));
	}
	public string get_phase_object_color(string shift)
	{
	    foreach (var no in members)
	    {
		var color = no.get_phase_object_color(shift);
		if (color != "")
		{
		    return color;
		}
	    }
	    return "";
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
	public int convert_to_task_idx(string s)
	{
	    // Counts each in-use member, including one with an empty def_name, so the index can differ
	    // from a position in get_active_phase_object_list. An unknown name throws.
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
	public SortedSet<string> get_property_phase_object_list(string s)
	{
	    foreach (var task in members)
	    {
		if (task.use && s == task.def_name)
		{
		    return new SortedSet<string> { s };
		}
	    }
	    return null;
	}
    }
}
