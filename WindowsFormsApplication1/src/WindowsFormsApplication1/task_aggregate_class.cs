/*
 * Holds named groupings of task or phase names, with an operator, a color and an optional label.
 * get_property_task_list answers a lookup by def_name. It returns the members, or, for NOT, the
 * set SingleA returns for the empty name minus the members. get_sorted_set maps members to indexes
 * through task_objects.get_item, and enabled, named, labelled entries contribute label tags.
 * Phase_var_class has the same name, color and label fields, but only its label method does
 * anything.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Forms;
using System.Resources;

using ExtensionMethods;

namespace WindowsFormsApplication1
{
	[Serializable()]
	public class task_aggregate_class{
		public string name="TaskAggregateDef";
		public bool use;
		public string def_name;
		public string color;
		public string Operator;
		public List<string> members;
		public string label;
		public task_aggregate_class(){
			this.use=false;
			this.name="TaskAggregateDef";
			this.def_name="";
			this.color="Grey";
			this.Operator="OR";
			this.members=new List<string>();
			this.label="";
		}
		/// <summary>
		/// use is decided from the raw name_ before RemoveWhitespace is applied. The members list
		/// is stored by reference.
		/// </summary>
		public task_aggregate_class(string operator_,List<string> array_,string name_,string color_,bool use_,string label_){
			if(name_==null||name_==""){
				this.use=false;
			}else{
				this.use=use_;
			}
			this.name="TaskAggregateDef";
			this.def_name=name_.RemoveWhitespace();
			this.color=color_;
			this.Operator=operator_.RemoveWhitespace();
			this.members=array_;
			this.label=label_.RemoveWhitespace();
		}
		
		/// <summary>
		/// Names whose get_item result is negative are left out. Duplicates collapse, and the
		/// indexes come back in ascending order.
		/// </summary>
		public SortedSet<int> get_sorted_set(task_objects TO){
			SortedSet<int> ret=new SortedSet<int>();
			int num;
			foreach(string m in members){
				num=TO.get_item(m);
				if(num>=0){
					ret.Add(num);
				}
			}
			return ret;
		}
		/// <summary>
		/// Drops non-empty members missing from sc, walking backwards so that removals do not
		/// disturb the indexes still to be visited. Unlike update_phases, it does not add def_name
		/// to sc.
		/// </summary>
		public void update_tasks(StringCollection sc){
			for(int i=members.Count-1;i>=0;i--){
				string s=members[i];
				if(s!=""){
					if(!sc.Contains(s)){
						members.Remove(s);
					}
				}
			}
		}
		/// <summary>
		/// Same pruning as update_tasks. An enabled, named aggregate then adds its own name to sc,
		/// so later entries may refer to it.
		/// </summary>
		public void update_phases(StringCollection sc){
			for(int i=members.Count-1;i>=0;i--){
				string s=members[i];
				if(s!=""){
					if(!sc.Contains(s)){
						members.Remove(s);
					}
				}
			}
			if(use){
				if(def_name!=""){
					sc.Add(def_name);
				}
			}
		}
		public void get_active_phase_collections(StringCollection sc){
			if(use){
				if(def_name!=""){
					sc.Add(def_name);
				}
			}
		}
		/// <summary>
		/// A tag is added only when the entry is enabled, named and labelled. It is built with
		/// index -1 and the flag set to true.
		/// </summary>
		public void make_label_tag_class(List<label_tag_class> list){
			if(!use){
				return;
			}else if(def_name==""){
				return;
			}else if(label==""){
				return;
			}else{
				label_tag_class ltc=new label_tag_class(def_name,-1,label,color,true);
				list.Add(ltc);
			}
		}
		/// <summary>
		/// Returns null unless this entry is enabled and named s. NOT gives the empty-name set
		/// minus the members. Every other operator, AND included, returns just the members; for
		/// example, members {a, b} with NOT over {a, b, c} gives {c}.
		/// </summary>
		public SortedSet<string> get_property_task_list(singleA SingleA,string s){
			if(!use){
				return null;
			}else if(def_name==""){
				return null;
			}else if(def_name!=s){
				return null;
			}
			SortedSet<string> resultset=SingleA.get_property_task_list("");
			SortedSet<string> localset=new SortedSet<string>();
			foreach(string m in members){
				localset.Add(m);
			}
			if(Operator=="NOT"){
				resultset.ExceptWith(localset);
				return resultset;
			}else{
				return localset;
			}
		}
	}
	public class Phase_var_class{
		public string name="PhaseVarDef";
		public bool use;
		public string def_name;
		public string color;
		public List<string> members;
		public string label;
		public Phase_var_class(){
			this.use=false;
			this.name="PhaseVarDef";
			this.def_name="";
			this.color="Grey";
			this.members=new List<string>();
			this.label="";
		}
		public Phase_var_class(List<string> array_,string name_,string color_,bool use_,string label_){
			if(name_==null||name_==""){
				this.use=false;
			}else{
				this.use=use_;
			}
			this.name="PhaseVarDef";
			this.def_name=name_.RemoveWhitespace();
			this.color=color_;
			this.members=array_;
			this.label=label_.RemoveWhitespace();
		}
		/// <summary>
		/// These update and collection methods have empty bodies, so Phase_var_class never prunes
		/// its members or publishes its name.
		/// </summary>
		public void update_tasks(StringCollection sc){
		}
		public void update_phases(StringCollection sc){
		}
		public void get_active_phase_collections(StringCollection sc){
		}
		/// <summary>
		/// Follows the same conditions as task_aggregate_class.make_label_tag_class and builds the
		/// tag with index -1 and the flag set to true.
		/// </summary>
		public void make_label_tag_class(List<label_tag_class> list){
			if(!use){
				return;
			}else if(def_name==""){
				return;
			}else if(label==""){
				return;
			}else{
				label_tag_class ltc=new label_tag_class(def_name,-1,label,color,true);
				list.Add(ltc);
			}
		}
	}
}
