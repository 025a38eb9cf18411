/*
 * Builds named date sets ("date aggregates") by combining other named day sets with an operator:
 * OR union, AND intersection, NOT removal from the set returned for the empty name, a signed day
 * shift, or a RepN periodic repeat. Each member name is resolved through
 * singleA.get_property_datetime, so one aggregate can be built on others. date_aggregates keeps
 * the ordered list, seeds it in initialize, prunes and renames members, and answers lookups by
 * def_name. Validation walks the list in order, so an aggregate may only reference names that are
 * already active or that are defined earlier in the list.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Forms;
using System.Resources;

using ExtensionMethods;

namespace WindowsFormsApplication1
{
	/// <summary>
	/// One named day set, built from the sets named in dates and combined by Operator. It is
	/// published under def_name only while use is true.
	/// </summary>
	[Serializable()]
	public class date_aggregate_class{
		public string name = "DateAggregate";
		/// <summary>
		/// Exact "OR", "AND" or "NOT" select set logic. Otherwise, text containing + or - is read
		/// as a day offset and text containing Rep as a repeat width. Any other value evaluates to
		/// an empty set.
		/// </summary>
		public string Operator;
		public string def_name;
		/// <summary>
		/// Member day-set names in order. Empty strings serve as blank slots, and the AND and NOT
		/// branches and the pruning in update_dates skip them.
		/// </summary>
		public List<string> dates;
		public bool use;
		public date_aggregate_class(){
			this.Operator="OR";
			this.dates=new List<string>();
			this.use=false;
			this.def_name="";
		}
		/// <summary>
		/// A disabled aggregate passes at once. An enabled one needs a non-empty def_name and at
		/// least one non-empty member, or it throws. Failure only shows up as an exception, because
		/// every path that returns gives true.
		/// </summary>
		public bool eval_macro(singleA SingleA,ResourceManager rm){
			if(!use){
				return true;
			}
			if(def_name==""){
				throw new Exception("Empty Date Aggregate Name");
			}
			bool active=false;
			foreach(string s in dates){
				if(s!=""){
					active=true;
				}
			}
			if(!active){
				throw new Exception(def_name + "should have at least one members\n");
			}
			return true;
		}
		/// <summary>
		/// Replaces def_name and each member that has an entry in dic and keeps the rest unchanged.
		/// Building a new list keeps the member order and count.
		/// </summary>
		public void maintenance(singleA SingleA,Dictionary<string, string> dic){
			if(dic.ContainsKey(def_name)){
				def_name=dic[def_name];
			}
			List<string> newdates=new List<string>();
			foreach(string s in dates){
				if(dic.ContainsKey(s)){
					newdates.Add(dic[s]);
				}else{
					newdates.Add(s);
				}
			}
			dates=newdates;
		}
		/// <summary>
		/// Walks backwards so that removals do not shift entries not yet visited. Non-empty members
		/// missing from sc are dropped; for example, [A, "", B] with sc {A} becomes [A, ""]. An
		/// enabled aggregate then adds its own name to sc, which lets later aggregates keep members
		/// that refer to it.
		/// </summary>
		public void update_dates(StringCollection sc){
			for(int i=dates.Count-1;i>=0;i--){
				string s=dates[i];
				if(s!=""){
					if(!sc.Contains(s)){
						dates.Remove(s);
					}
				}
			}
			if(use){
				if(def_name!=""){
					sc.Add(def_name);
				}
			}
		}
		/// <summary>
		/// The given list is stored by reference. If def_name is empty after RemoveWhitespace, use
		/// is forced to false, so an unnamed aggregate is never published.
		/// </summary>
		public date_aggregate_class(string operator_,List<string> dates_,string def_name_,bool use_){
			this.Operator=operator_.RemoveWhitespace();
			this.dates=dates_;
			this.def_name=def_name_.RemoveWhitespace();
			this.use=use_;
			if(this.def_name==""){
				this.use=false;
			}
		}
		/// <summary>
		/// Contributes this aggregate's name to the list of usable day types, but only when it is
		/// enabled and named.
		/// </summary>
		public void get_active_day_collections(StringCollection sc){
			if(use){
				if(def_name!=""){
					sc.Add(def_name);
				}
			}
		}
		/// <summary>
		/// Every branch returns a fresh set built from the results of SingleA.get_property_datetime
		/// for the member names. The empty name is used as the base set for NOT, for shifts and for
		/// repeats.
		/// </summary>
		public SortedSet<DateTime> get_property_datetime(singleA SingleA){
			SortedSet<DateTime> LocalSet = new SortedSet<DateTime>();
			// Unions the set of every listed member. For example, weekdays is the union of the
			// five weekday sets.
			if(Operator=="OR"){
				foreach(string s in dates){
					SortedSet<DateTime> newset=SingleA.get_property_datetime(s);
					LocalSet.UnionWith(newset);
				}
				return LocalSet;
			}else if(Operator=="AND"){
				// The first non-empty member seeds LocalSet by union into the empty set, and each
				// later one intersects with it. For example, {1,2,3} AND {2,3,4} gives {2,3}. With
				// no non-empty member the result stays empty.
				bool flagininui=false;
				foreach(string s in dates){
					if(s!=""){
						if(flagininui){
							SortedSet<DateTime> newset=SingleA.get_property_datetime(s);
							LocalSet.IntersectWith(newset);
						}else{
							SortedSet<DateTime> newset=SingleA.get_property_datetime(s);
							LocalSet.UnionWith(newset);
							flagininui=true;
						}
					}
				}
				return LocalSet;
			}else if(Operator=="NOT"){
				// Starts from the set returned for the empty name and removes each non-empty
				// member's days. With the defaults, working_days is that set minus
				// non_working_days.
				SortedSet<DateTime> newset=SingleA.get_property_datetime("");
				foreach(string s in dates){
					if(s!=""){
						SortedSet<DateTime> newset2=SingleA.get_property_datetime(s);
						newset.ExceptWith(newset2);
					}
				}
				return newset;
			}else if(Operator.Contains("+")||Operator.Contains("-")){
				foreach(string s in dates){
					SortedSet<DateTime> newset=SingleA.get_property_datetime(s);
					LocalSet.UnionWith(newset);
				}
				SortedSet<DateTime>newset2=new SortedSet<DateTime>();
				foreach(DateTime dt in LocalSet){
					int d;
					// "+7" and "-1" parse as signed integers. If parsing fails, d is 0 and the
					// union is returned unshifted.
					int.TryParse(Operator,out d);
					newset2.Add(dt.AddDays((double)d));
				}
				SortedSet<DateTime> newset3=SingleA.get_property_datetime("");
				newset3.IntersectWith(newset2);
				return newset3;
			}else if(Operator.Contains("Rep")){
				int width;//"^Rep012$";
				// Reads the width from the text after the first three characters. An unparsable or
				// zero width returns an empty set before the division by width below.
				int.TryParse(Operator.Substring(3),out width);
				if(width==0){
					return new SortedSet<DateTime>();
				}
				foreach(string s in dates){
					SortedSet<DateTime> newset=SingleA.get_property_datetime(s);
					LocalSet.UnionWith(newset);
				}
				// The number of copies is the size of the empty-name set divided by width, plus
				// the unshifted copy at i=0. For example, 30 days with width 7 gives wholenum 4,
				// so the shifts are 0, 7, 14, 21 and 28 days.
				int wholenum=SingleA.get_property_datetime("").Count/width;
				SortedSet<DateTime> RepSet=new SortedSet<DateTime>();
				for(int i=0;i<=wholenum;i++){
					foreach(DateTime dt in LocalSet){
						DateTime dt2=dt.AddDays((double)i*width);
						RepSet.Add(dt2);
					}
				}
				//コンクリートな日だけにしておく
				SortedSet<DateTime> newset3=SingleA.get_property_datetime("");
				// Keeps only the repeated days that also lie in the set returned for the empty
				// name.
				newset3.IntersectWith(RepSet);
				return newset3;
			}else{
				// An unrecognized Operator yields an empty set rather than an error.
				return new SortedSet<DateTime>();
			}
		}
	}
	
	/// <summary>
	/// Ordered list of date aggregates. Lookups take the first enabled member whose def_name
	/// matches, and validation and pruning depend on the list order.
	/// </summary>
	[Serializable()]
	public class date_aggregates:BaseClass{
		/// <summary>
		/// Set by initialize or set_members. Every method here reads it without a null check, so
		/// one of those two must run first.
		/// </summary>
		public List<date_aggregate_class> members;
		public List<date_aggregate_class> get_members_deep_copy(){
			return (List<date_aggregate_class>)this.members.DeepClone();
		}
		/// <summary>
		/// Prunes each aggregate in list order. Because each enabled aggregate adds its name to sc
		/// as it goes, a member that names an earlier aggregate survives, while one that names a
		/// later aggregate is removed.
		/// </summary>
		public void update_dates(StringCollection sc){
			foreach(date_aggregate_class da in members){
				da.update_dates(sc);
			}
		}
		/// <summary>
		/// The first pass starts from the names in the set returned by get_active_days_set(). Each
		/// enabled aggregate, in list order, must bring a name that is not already in the set and
		/// not among its own members, and every member must already be in the set. Its name is then
		/// added, so a reference to a later aggregate throws the invaliddaytype message.
		/// </summary>
		public bool eval_macro(singleA SingleA,ResourceManager rm){
			bool flag=true;
			SortedSet<string> sc=SingleA.DO.get_active_days_set();
			foreach(date_aggregate_class da in members){
				if(da.use){
					if(sc.Contains(da.def_name)){
						throw new Exception("Duplicate date_aggregate name "+da.def_name);
					}else{
						foreach(string s in da.dates){
							if(s==da.def_name){
								throw new Exception("Duplicate date_aggregate name"+da.def_name);
							}
							if(!sc.Contains(s)){
								throw new Exception(rm.GetString("invaliddaytype")+" "+s+" in "+da.def_name);
							}
						}
						sc.Add(da.def_name);
					}
				}
			}
			// The second pass applies each aggregate's own check. flag can only become false if
			// some eval_macro returns false, and date_aggregate_class.eval_macro signals problems
			// by throwing instead.
			foreach(date_aggregate_class da in members){
				flag&=da.eval_macro(SingleA,rm);
			}
			return flag;
		}
		/// <summary>
		/// Builds a fixed key-to-name table for the start-date and finish-date offset names. It
		/// applies the table to every aggregate's def_name and members, enabled or not.
		/// </summary>
		public void maintenance(singleA SingleA){
			Dictionary<string,string> dic=new Dictionary<string, string>();
            dic["制約開始日ー１"] = "制約開始日一日前";
            dic["制約開始日ー２"] = "制約開始日二日前";
			dic["制約開始日ー３"] = "制約開始日三日前";
			dic["制約開始日ー４"] = "制約開始日四日前";
			dic["制約開始日ー５"] = "制約開始日五日前";
			dic["制約開始日ー６"] = "制約開始日六日前";
			dic["制約開始日ー７"] = "制約開始日七日前";
			dic["制約開始日＋１"] = "制約開始日一日後";
			dic["制約開始日＋２"] = "制約開始日二日後";
			dic["制約開始日＋３"] = "制約開始日三日後";
			dic["制約開始日＋４"] = "制約開始日四日後";
			dic["制約開始日＋５"] = "制約開始日五日後";
			dic["制約開始日＋６"] = "制約開始日六日後";
			dic["制約終了日ー１"] = "制約終了日一日前";
			dic["制約終了日ー２"] = "制約終了日二日前";
			dic["制約終了日ー３"] = "制約終了日三日前";
			dic["制約終了日ー４"] = "制約終了日四日前";
			dic["制約終了日ー５"] = "制約終了日五日前";
			dic["制約終了日ー６"] = "制約終了日六日前";
			foreach(date_aggregate_class da in members){
				da.maintenance(SingleA,dic);
			}
		}
		/// <summary>
		/// Returns the largest member count among all aggregates, enabled or not. It is 0 when the
		/// list is empty or every list is empty.
		/// </summary>
		public int get_members_max(){
            int max=0;
            foreach(date_aggregate_class da in members){
				if(max<da.dates.Count){
					max=da.dates.Count;
				}
			}
            return max;
		}
		public void set_members(List<date_aggregate_class> mem){
			this.members=mem;
		}
		public void get_active_day_collections(StringCollection sc){
			foreach(date_aggregate_class d in members){
				d.get_active_day_collections(sc);
			}
			return;
		}
		/// <summary>
		/// Evaluates the first enabled aggregate named s. It returns null, not an empty set, when
		/// none matches, so callers must check for null.
		/// </summary>
		public SortedSet<DateTime> get_property_datetime(singleA SingleA,string s){
			foreach(date_aggregate_class da in members){
				if(da.use){
					if(da.def_name==s){
						return da.get_property_datetime(SingleA);
					}
				}
			}
			return null;
		}
		/// <summary>
		/// Disabled aggregates do not count, so a name held only by a disabled slot can be reused.
		/// </summary>
		public bool has_def(string s){
			foreach(date_aggregate_class da in members){
				if(da.use){
					if(da.def_name==s){
						return true;
					}
				}
			}
			return false;
		}
		/// <summary>
		/// If daystring occurs in s, it is recorded once in daylist and every occurrence is removed
		/// from s.
		/// </summary>
		string add_day_aggregate(string s,string daystring,List<string> daylist){
			if(s.Contains(daystring)){
				daylist.Add(daystring);
				s=s.Replace(daystring,"");
			}
			return s;
		}
		/// <summary>
		/// Strips the localized day names out of s in Monday-to-Sunday order. A new enabled OR
		/// aggregate is added only when nothing else remains in s. Since s was non-empty,
		/// dlist.Count != 1 means at least two days were found. The name concatenates the days in
		/// Monday-to-Sunday order, whatever their order in s, so Sunday-then-Monday input yields
		/// the Monday+Sunday name. Nothing is added if that name is already defined.
		/// </summary>
		public void add_primitive_daylist(string s,ResourceManager rm){
			if(s.Length==0){
				return;
			}
			List<string> dlist=new List<string>();
			s=add_day_aggregate(s,rm.GetString("String1Mon"),dlist);
			s=add_day_aggregate(s,rm.GetString("String1Tue"),dlist);
			s=add_day_aggregate(s,rm.GetString("String1Wed"),dlist);
			s=add_day_aggregate(s,rm.GetString("String1Thu"),dlist);
			s=add_day_aggregate(s,rm.GetString("String1Fri"),dlist);
			s=add_day_aggregate(s,rm.GetString("String1Sat"),dlist);
			s=add_day_aggregate(s,rm.GetString("String1Sun"),dlist);
			if(s.Length==0){
				if(dlist.Count!=1){
					string dname="";
					foreach(string member in dlist){
						dname+=member;
					}
					if(!has_def(dname)){
						members.Add(new date_aggregate_class("OR",dlist,dname,true));
					}
				}
			}
		}
		/// <summary>
		/// Replaces members with the defaults. The order follows eval_macro's rule that members
		/// must already be known, so every name is defined before it is referenced.
		/// </summary>
		public override void initialize(singleA SingleA,ResourceManager rm){
			members=new List<date_aggregate_class>();
			List<string> temp3=new List<string>();
			temp3.Add(rm.GetString("String1Mon"));
			temp3.Add(rm.GetString("String1Tue"));
			temp3.Add(rm.GetString("String1Wed"));
			temp3.Add(rm.GetString("String1Thu"));
			temp3.Add(rm.GetString("String1Fri"));
			members.Add(new date_aggregate_class("OR",temp3,rm.GetString("weekdays"),true));		
			List<string> temp4=new List<string>();
			temp4.Add(rm.GetString("String1Sat"));
			temp4.Add(rm.GetString("String1Sun"));
			members.Add(new date_aggregate_class("OR",temp4,rm.GetString("weekends"),true));	
			List<string> temp5=new List<string>();
			temp5.Add(rm.GetString("weekends"));
			temp5.Add(rm.GetString("holidays"));
			// non_working_days references weekends, so weekends has to be added before it.
			members.Add(new date_aggregate_class("OR",temp5,rm.GetString("non_working_days"),true));		
			List<string> temp6=new List<string>();
			temp6.Add(rm.GetString("non_working_days"));	
			members.Add(new date_aggregate_class("NOT",temp6,rm.GetString("working_days"),true));
			List<string> temp7=new List<string>();
			temp7.Add(rm.GetString("StartDate"));		
			// Each start-date offset shifts the StartDate set by the signed day count in its
			// operator and keeps only days in the base set.
			members.Add(new date_aggregate_class("-1",temp7,rm.GetString("start_date_minus1"),true));
			List<string> temp8=new List<string>();
			temp8.Add(rm.GetString("StartDate"));		
			members.Add(new date_aggregate_class("-2",temp8,rm.GetString("start_date_minus2"),true));
			List<string> temp9=new List<string>();
			temp9.Add(rm.GetString("StartDate"));		
			members.Add(new date_aggregate_class("-3",temp9,rm.GetString("start_date_minus3"),true));
			List<string> temp10=new List<string>();
			temp10.Add(rm.GetString("StartDate"));		
			members.Add(new date_aggregate_class("-4",temp10,rm.GetString("start_date_minus4"),true));
			List<string> temp11=new List<string>();
			temp11.Add(rm.GetString("StartDate"));		
			members.Add(new date_aggregate_class("-5",temp11,rm.GetString("start_date_minus5"),true));
			List<string> temp12=new List<string>();
			temp12.Add(rm.GetString("StartDate"));		
			members.Add(new date_aggregate_class("-6",temp12,rm.GetString("start_date_minus6"),true));
			List<string> temp13=new List<string>();
			temp13.Add(rm.GetString("StartDate"));		
			members.Add(new date_aggregate_class("-7",temp13,rm.GetString("start_date_minus7"),true));
			List<string> temp14=new List<string>();
			temp14.Add(rm.GetString("StartDate"));		
			members.Add(new date_aggregate_class("+1",temp14,rm.GetString("start_date_plus1"),true));
			List<string> temp15=new List<string>();
			temp15.Add(rm.GetString("StartDate"));		
			members.Add(new date_aggregate_class("+2",temp15,rm.GetString("start_date_plus2"),true));
			List<string> temp16=new List<string>();
			temp16.Add(rm.GetString("StartDate"));		
			members.Add(new date_aggregate_class("+3",temp16,rm.GetString("start_date_plus3"),true));
			List<string> temp17=new List<string>();
			temp17.Add(rm.GetString("StartDate"));		
			members.Add(new date_aggregate_class("+4",temp17,rm.GetString("start_date_plus4"),true));
			List<string> temp18=new List<string>();
			temp18.Add(rm.GetString("StartDate"));		
			members.Add(new date_aggregate_class("+5",temp18,rm.GetString("start_date_plus5"),true));
			List<string> temp19=new List<string>();
			temp19.Add(rm.GetString("StartDate"));		
			members.Add(new date_aggregate_class("+6",temp19,rm.GetString("start_date_plus6"),true));
			List<string> temp20=new List<string>();
			temp20.Add(rm.GetString("StartDate"));		
			temp20.Add(rm.GetString("start_date_plus1"));	
			temp20.Add(rm.GetString("start_date_plus2"));	
			temp20.Add(rm.GetString("start_date_plus3"));	
			temp20.Add(rm.GetString("start_date_plus4"));	
			temp20.Add(rm.GetString("start_date_plus5"));	
			temp20.Add(rm.GetString("start_date_plus6"));	
			// The first week is the start date plus the six following days, using the offsets
			// defined just above.
			members.Add(new date_aggregate_class("OR",temp20,rm.GetString("first_week"),true));
			List<string> temp21=new List<string>();
			temp21.Add(rm.GetString("first_week"));	
			// Each later week shifts the previous week by seven days, so sixth_week ends up as
			// first_week moved 35 days.
			members.Add(new date_aggregate_class("+7",temp21,rm.GetString("second_week"),true));
			List<string> temp22=new List<string>();
			temp22.Add(rm.GetString("second_week"));	
			members.Add(new date_aggregate_class("+7",temp22,rm.GetString("third_week"),true));
			List<string> temp23=new List<string>();
			temp23.Add(rm.GetString("third_week"));		
			members.Add(new date_aggregate_class("+7",temp23,rm.GetString("forth_week"),true));
			List<string> temp24=new List<string>();
			temp24.Add(rm.GetString("forth_week"));		
			members.Add(new date_aggregate_class("+7",temp24,rm.GetString("fifth_week"),true));
			List<string> temp25=new List<string>();
			temp25.Add(rm.GetString("fifth_week"));	
			members.Add(new date_aggregate_class("+7",temp25,rm.GetString("sixth_week"),true));
			List<string> temp26=new List<string>();
			temp26.Add(rm.GetString("first_week"));
			temp26.Add(rm.GetString("second_week"));
			temp26.Add(rm.GetString("third_week"));
			temp26.Add(rm.GetString("forth_week"));
			// Unions the first four weeks.
			members.Add(new date_aggregate_class("OR",temp26,rm.GetString("28days"),true));
			List<string> temp27=new List<string>();
			temp27.Add(rm.GetString("start_date_minus1"));
			temp27.Add(rm.GetString("String1thismonth"));		
			// Each from_start_date_minusN unions the N days before the start date with
			// String1thismonth, and N grows from 1 to 7 in the blocks that follow.
			members.Add(new date_aggregate_class("OR",temp27,rm.GetString("from_start_date_minus1"),true));
			List<string> temp28=new List<string>();
			temp28.Add(rm.GetString("start_date_minus2"));
			temp28.Add(rm.GetString("start_date_minus1"));	
			temp28.Add(rm.GetString("String1thismonth"));		
			members.Add(new date_aggregate_class("OR",temp28,rm.GetString("from_start_date_minus2"),true));
			List<string> temp29=new List<string>();
			temp29.Add(rm.GetString("start_date_minus3"));
			temp29.Add(rm.GetString("start_date_minus2"));
			temp29.Add(rm.GetString("start_date_minus1"));	
			temp29.Add(rm.GetString("String1thismonth"));		
			members.Add(new date_aggregate_class("OR",temp29,rm.GetString("from_start_date_minus3"),true));
			List<string> temp30=new List<string>();
			temp30.Add(rm.GetString("start_date_minus4"));
			temp30.Add(rm.GetString("start_date_minus3"));
			temp30.Add(rm.GetString("start_date_minus2"));
			temp30.Add(rm.GetString("start_date_minus1"));	
			temp30.Add(rm.GetString("String1thismonth"));		
			members.Add(new date_aggregate_class("OR",temp30,rm.GetString("from_start_date_minus4"),true));
			List<string> temp31=new List<string>();
			temp31.Add(rm.GetString("start_date_minus5"));
			temp31.Add(rm.GetString("start_date_minus4"));
			temp31.Add(rm.GetString("start_date_minus3"));
			temp31.Add(rm.GetString("start_date_minus2"));
			temp31.Add(rm.GetString("start_date_minus1"));	
			temp31.Add(rm.GetString("String1thismonth"));		
			members.Add(new date_aggregate_class("OR",temp31,rm.GetString("from_start_date_minus5"),true));
			List<string> temp32=new List<string>();
			temp32.Add(rm.GetString("start_date_minus6"));
			temp32.Add(rm.GetString("start_date_minus5"));
			temp32.Add(rm.GetString("start_date_minus4"));
			temp32.Add(rm.GetString("start_date_minus3"));
			temp32.Add(rm.GetString("start_date_minus2"));
			temp32.Add(rm.GetString("start_date_minus1"));	
			temp32.Add(rm.GetString("String1thismonth"));		
			members.Add(new date_aggregate_class("OR",temp32,rm.GetString("from_start_date_minus6"),true));
			List<string> temp33=new List<string>();
			temp33.Add(rm.GetString("start_date_minus7"));
			temp33.Add(rm.GetString("start_date_minus6"));
			temp33.Add(rm.GetString("start_date_minus5"));
			temp33.Add(rm.GetString("start_date_minus4"));
			temp33.Add(rm.GetString("start_date_minus3"));
			temp33.Add(rm.GetString("start_date_minus2"));
			temp33.Add(rm.GetString("start_date_minus1"));	
			temp33.Add(rm.GetString("String1thismonth"));		
			members.Add(new date_aggregate_class("OR",temp33,rm.GetString("from_start_date_minus7"),true));
			// Finish-date offsets run from -6 to -1 and are shifted the same way as the start-date
			// offsets.
			List<string> temp34=new List<string>();
			temp34.Add(rm.GetString("FinishDate"));		
			members.Add(new date_aggregate_class("-6",temp34,rm.GetString("finish_date_minus6"),true));
			List<string> temp35=new List<string>();
			temp35.Add(rm.GetString("FinishDate"));		
			members.Add(new date_aggregate_class("-5",temp35,rm.GetString("finish_date_minus5"),true));
			List<string> temp36=new List<string>();
			temp36.Add(rm.GetString("FinishDate"));		
			members.Add(new date_aggregate_class("-4",temp36,rm.GetString("finish_date_minus4"),true));
			List<string> temp37=new List<string>();
			temp37.Add(rm.GetString("FinishDate"));		
			members.Add(new date_aggregate_class("-3",temp37,rm.GetString("finish_date_minus3"),true));
			List<string> temp38=new List<string>();
			temp38.Add(rm.GetString("FinishDate"));		
			members.Add(new date_aggregate_class("-2",temp38,rm.GetString("finish_date_minus2"),true));
			List<string> temp39=new List<string>();
			temp39.Add(rm.GetString("FinishDate"));		
			members.Add(new date_aggregate_class("-1",temp39,rm.GetString("finish_date_minus1"),true));
			List<string> temp40=new List<string>();
			temp40.Add(rm.GetString("String1Fri"));
			temp40.Add(rm.GetString("String1Sat"));
			temp40.Add(rm.GetString("String1Sun"));
			members.Add(new date_aggregate_class("OR",temp40,rm.GetString("friSatSun"),true));	
			List<string> temp41=new List<string>();
			temp41.Add(rm.GetString("String1Fri"));
			temp41.Add(rm.GetString("String1Sat"));
			temp41.Add(rm.GetString("String1Sun"));
			temp41.Add(rm.GetString("String1Mon"));
			members.Add(new date_aggregate_class("OR",temp41,rm.GetString("friSatSunMon"),true));	
			// Ten blank, disabled slots. They pass validation and are never published, so they can
			// be filled in later through the member list.
			for(int i=0;i<10;i++){
				List<string> temp42=new List<string>();
				members.Add(new date_aggregate_class("OR",temp42,"",false));
			}
		}
		public string name="DateAggregates";
	}
}
