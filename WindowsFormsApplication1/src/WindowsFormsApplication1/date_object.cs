/*
 * Holds one named group of dates with a display name (def_name) and flags for whether the group is
 * in use and whether it is built in. A group is active only when use is set and def_name is
 * non-empty. Active groups add their def_name to a StringCollection, and the dates can be returned
 * as a sorted set or the first one written as a date string.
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
using static HolidayChecker;

namespace WindowsFormsApplication1
{
    [Serializable]
    public class date_object
    {
	public int val;
	public string name;
	public string def_name;
	public List<DateTime> dates;
	public bool use;
	public bool predefined;
	public date_object(string name_, List<DateTime> dates_, string def_name_, bool predefined_)
	{
	    name = name_.RemoveWhitespace();
	    dates = dates_;
	    def_name = def_name_.RemoveWhitespace();
	    if (def_name == null || def_name.Length == 0)
	    {
		use = false;
	    }
	    else
	    {
		use = true; 
	    }
	    predefined = predefined_;
	}
	/// <summary>
	/// Copies the dates into a new list and copies name and val.
	/// </summary>
	public date_object(date_object Do)
	{
	    // A new list is built, so an Add or Remove on either object's list leaves the other alone;
	    // DateTime values are structs, so each entry is copied.
	    dates = new List<DateTime>();
	    foreach (var dt in Do.dates)
	    {
		dates.Add(dt);
	    }
	    name = Do.name;
	    val = Do.val;
	    def_name = Do.def_name;
	    use = Do.use;
	    predefined = Do.predefined;
	}
	public date_object()
	{
	    name = "";
	    use = false;
	    dates = new List<DateTime>();
	    def_name = "";
	    predefined = false;
	}
	public string draw_xml()
	{
	    // Writes only dates[0], with month and day padded to two digits (month 7, day 3 gives
	    // -07-03); an empty list makes the indexer throw.
	    string output =
		dates[0].Year.ToString() + "-" +
		dates[0].Month.ToString("D2") + "-" +
		dates[0].Day.ToString("D2");
	    return output;
	}
	public date_object(string name_, List<DateTime> dates_,
			       string def_name_, bool predefined_, bool use_)
	{
	    name = name_;
	    dates = dates_;
	    def_name = def_name_.RemoveWhitespace();
	    use = use_;
	    predefined = predefined_;
	}
	public DateTime get_DateTime(int i)
	{
	    return dates[i]; 
	}
	public void get_active_day_collections(StringCollection sc)
	{
	    // Inactive groups and groups with an empty def_name add nothing.
	    if (use && def_name != "")
	    {
		sc.Add(def_name);
	    }
	}
	public SortedSet<DateTime> get_property_datetime()
	{
	    var output = new SortedSet<DateTime>();
	    foreach (var d in dates)
	    {
		output.Add(d);
	    }
	    return output;
	}
    }
}
