/*
 * Models scheduling constraints as two parallel hierarchies: column constraint groups and row
 * constraint groups, each holding a list of member constraints, gathered by the column_constraints
 * and row_constraints collections. The collections pass each operation down to their groups, and
 * the groups pass it to every member. These operations are macro evaluation, solving-parameter
 * collection, active-constraint listing, result calculation, XML export and maintenance. Most
 * group operations return early when the group is disabled or its name is empty. Result
 * calculation starts with one blank slot per column or row, and each group's non-empty answers
 * overwrite the slot at the same index. ShiftLevel, ShiftLevelPD and min_max are small value
 * holders used by the solver tables.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Resources;
using ExtensionMethods;

namespace WindowsFormsApplication1
  {
  // data structure for column constraints     
    [Serializable()]
    public  class column_constraints_group
    {
       /// <summary>
       /// Only stored here; groups made by clear_and_add_constraint_group_with_phase_mode, or by
       /// insert_column_page with phase_mode_ true, carry true.
       /// </summary>
       public bool phase_mode;
       public string name = "ColumnConstraintsGroup" ;
       /// <summary>
       /// Whitespace-free group name; it is also the text that check_constraint strips out of
       /// formulas, and an empty value makes every query below return early.
       /// </summary>
       public string def_name = "";
       public bool use = true;
       /// <summary>
       /// Kept in display order; check_constraint reports a match as an index into this list.
       /// </summary>
       public List<column_constraint> members = new List<column_constraint>();
       private Color tab_color = Color.White;

       /// <summary>
       /// Stripping whitespace first means a name made only of spaces becomes "" and the group
       /// starts disabled, e.g. "  " gives def_name "" and use false.
       /// </summary>
       public column_constraints_group(string def_name_,bool phase_mode_=false) 
       {
           def_name_ = def_name_.RemoveWhitespace();
           def_name = def_name_;
           if(def_name == "" ) use = false;
           phase_mode = phase_mode_;
       }


        public void clear_member()
        {
             members.Clear();
        }


        public System.Collections.Generic.List<column_constraint> get_members_deep_copy()
        {
            return members.DeepClone<System.Collections.Generic.List<column_constraint>>();
        }

        /// <summary>
        /// Disabled or unnamed groups add nothing; otherwise each member adds its own entries to
        /// Dic.
        /// </summary>
        public void get_task_soft_constraints(Dictionary<string,List<column_constraint>>  Dic, singleA SingleA)
        {
            if(!use) return;
            if(def_name == "") return;

            foreach(column_constraint c in members)
            {
              c.get_task_soft_constraints(Dic,SingleA);
            }
        }


        /// <summary>
        /// Builds one constraint per phase of the day, all sharing the same max/min vector names.
        /// Example: task "A", staff_property_type "" and phases "M","N" give constraints "A_M" and
        /// "A_N", both with vectors "A_max" and "A_min".
        /// </summary>
        public void add_column_task_constraint_daystaffs(singleA SingleA, string task_def, string staff_property_type, ResourceManager rm)
        {
           int no = SingleA.get_phases().get_phases_per_day();
           column_constraint C;
           for(int i=0;i<no;i++)
           {
                 string shift_def = SingleA.get_phase_name(i);

                 C = new column_constraint(task_def + staff_property_type + "_" + shift_def);
                 C.use = true;
                 C.shift_type = shift_def;
                 C.task_type =  task_def;
                 // Type 1 with soft levels 3 and 0; values come from the named day-phase vectors
                 // rather than from set_min_value/set_max_value.
                 C.constraint_type = 1;
               
                C.dayphase_vec_max = task_def + staff_property_type + "_max" ;  // task type
                C.dayphase_vec_min = task_def + staff_property_type + "_min"  ; 
                // An empty property type stands for all staff and is stored as the localized "all"
                // resource string.
                if(staff_property_type.Length == 0)
                {
                   C.staff_property_type = rm.GetString("all")  ; 
                }
                else
                { C.staff_property_type = staff_property_type ;
                }
               
                C.primary_day_type =  rm.GetString("String1thismonth") ; 
                C.soft_constraint_level = 3;
                C.soft_constraint_level_max = 0; 
                members.Add(C);
           }
        }

       // task constraint
       public void add_column_task_constraint(singleA SingleA,bool use,string task_def,string shift,int min,int max,
          int soft_level_min, int soft_level_max,string day_str,ResourceManager rm)
       {
           // Expands the requested shift into its active phase definitions; one constraint named
           // phase + "_" + task_def is added for each, so an empty expansion adds nothing.
           List<string> phases= SingleA.get_active_phase_defs(shift);
           column_constraint C;

           foreach(string d in phases)
           {
                C = new column_constraint(d + "_" + task_def);
                C.use = use;
                C.shift_type = d;

                C.task_type =  task_def;

                // Equal soft levels give type 1 and differing ones give type 4, e.g. levels 2/2
                // give type 1 and 1/3 give type 4.
                if(soft_level_min == soft_level_max) C.constraint_type = 1;
                else C.constraint_type = 4;

                C.set_min_value(min.ToString());
                C.set_max_value(max.ToString());

                C.staff_property_type =  rm.GetString("all")  ; 

                // An empty day string falls back to the localized "this month" resource string.
                if(day_str== "" )
                {
                  C.primary_day_type =  rm.GetString("String1thismonth")  ;
                }
                else
                {
                  C.primary_day_type = day_str ;
                }
                C.soft_constraint_level = soft_level_min;
                C.soft_constraint_level_max = soft_level_max;

                members.Add(C);
           }
       }


        /// <summary>
        /// Returns true for the first member that accepts the formula, setting found_gr to def_name
        /// and no to that member's index; on false the ref arguments are left as they were.
        /// </summary>
        public bool check_constraint(string s,ref string found_gr,ref int no)  // check to see if constraint refers to this group
        {
          if(!use) return false;
          if(def_name == "") return false;

          // Removes every dot and every occurrence of the group name anywhere in the formula, e.g.
          // "Group1.max" becomes "Group1max" and then "max".
          if(s.Contains(".") && s.Contains(def_name)) // if formula contains .group name, strip it off
          {
             s = s.Replace(".","");
             s = s.Replace(def_name,"");
          }
          int i=0;
          foreach(column_constraint v in members)
          {
            if(v.check_constraint(s))
            { found_gr = def_name;
              no =i;
              return true;
            }
            i++;
          }
          return false;
        }


        public Color get_tab_color()
        {
          return tab_color;
        }


        public void set_tab_color(Color c)
        {
          tab_color = c;
        }


         /// <summary>
         /// Concatenates the members' XML with no wrapper and without testing use or def_name;
         /// column_constraints.draw_xml adds the surrounding CoverRequirements element.
         /// </summary>
         public string draw_xml(singleA SingleA)
        {
          string s="";
          foreach(column_constraint v in members)
          {
            s += v.draw_xml(SingleA);
          }
          return s;
        }


        /// <summary>
        /// Forwards to every member whether or not the group is enabled.
        /// </summary>
        public void maintenance(singleA SingleA)
        {
          Color c = tab_color;
          foreach(column_constraint v in members)
          {
            v.maintenance(SingleA);
          }
        }



        /// <summary>
        /// A disabled or unnamed group counts as success. The first member that throws is reported
        /// in a message box with its name and the exception text, and the method then returns false
        /// without evaluating the remaining members.
        /// </summary>
        public bool eval_macro( singleA SingleA,ResourceManager rm)
        {
            if (!use)
            {
                return true;
            }
            if (def_name == "")
            {
                return true;
            }
            foreach (column_constraint c in members)
            {
                try
                {
                    c.eval_macro( SingleA, rm);
                }
                catch (Exception e)
                {
                    MessageBox.Show(rm.GetString("column_constraint_name") + " " + c.def_name + " has exception " + e.Message);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Each member of an enabled, named group adds its own entries to the shared map.
        /// </summary>
        public void get_solving_parameters(Dictionary<int, Dictionary<string, sw_int>> map)
        {
            if (!use)
            {
                return;
            }
            if (def_name == "")
            {
                return;
            }
            foreach (column_constraint c in members)
                {
                    c.get_solving_parameters(map);
                }
        }

        /// <summary>
        /// Appends 16 constraints with empty names to whatever members already exist.
        /// </summary>
        public void initialize(ResourceManager rm)
        {
          for(int j=0;j<16;j++)
          { string s = "";
            members.Add(new column_constraint(s));
          }
        }


        /// <summary>
        /// The group name is passed along so that each member can tag the entries it adds.
        /// </summary>
        public void get_active_column_constraints(StringCollection SC)
        {
            if (!use)
            {
                return;
            }
            if (def_name == "")
            {
                return;
            }
            foreach (column_constraint v in members)
            {
                v.get_active_column_constraints(SC,def_name);
            }
        }

        public void get_active_column_constraints_with_group_property( Dictionary<string,List<string2>> dic)
        {
            if (!use)
            {
                return;
            }
            if (def_name == "")
            {
                return;
            }
            foreach(column_constraint v in members)
            {
                v.get_active_column_constraints_with_group_property(dic,def_name);
            }
        }


        /// <summary>
        /// Returns the first non-null member result. It returns null when the group is disabled or
        /// unnamed or when no member matches target_cmd, and column_constraints.calc_result then
        /// skips the group.
        /// </summary>
        public StringCollection calc_result(string target_cmd,string option_cmd, List<List<ShiftLevel>> rarray, List<List<ShiftLevel>> sarray, ref List<int> barray, singleA SingleA,ref bool covered_ranges_required)
        {
            if(!use) return null;
            if(def_name == "") return null;

            foreach(column_constraint v in members)  // search until fing first constraint that matches formula
            {
              StringCollection vc = v.calc_result(def_name,target_cmd,option_cmd,rarray,sarray,ref barray,SingleA,ref covered_ranges_required);
              if(vc != null)
              {
                 return vc;
              }
            }
            return null;
        }
    }


    // data structure for row constraints     
    [Serializable()]
    public  class row_constraints_group
    {
        public bool phase_mode;
        public string name = "RowConstraintsGroup";
        public string def_name = "";
        public bool use = true;
        public List<row_constraint> members = new List<row_constraint>();
        private Color tab_color = Color.White;

        /// <summary>
        /// Unlike the column group, an empty name leaves use true; the methods still test def_name
        /// themselves.
        /// </summary>
        public row_constraints_group(string def_name_,bool phase_mode_=false)
        {
             def_name_ = def_name_.RemoveWhitespace();
          def_name = def_name_;
          phase_mode = phase_mode_;
        }


        /// <summary>
        /// Same matching and name-stripping as the column group's check_constraint, and
        /// additionally sets t to macro.Type.ROW on a match.
        /// </summary>
        public bool check_constraint(string s,ref string group_name, ref int no,ref macro.Type t)  // check to see if constraint refers to this group
        {
          if(!use) return false;
          if(def_name == "") return false;

          if(s.Contains(".") && s.Contains(def_name)) // if formula contains .group name, strip it off
          {
            s = s.Replace(".","");
            s = s.Replace(def_name,"");
          }
          int i=0;
          foreach(row_constraint v in members)
          {
              bool b = v.check_constraint(s);
            if(b)
            { no =i;
              t = macro.Type.ROW;
              group_name = def_name;
              return b;
            }
            i++;
          }
          return false;
        }

        public System.Collections.Generic.List<row_constraint> get_members_deep_copy()
        {
            return members.DeepClone<System.Collections.Generic.List<row_constraint>>();
        }


        /// <summary>
        /// A disabled or unnamed group counts as success; the first member exception is shown in a
        /// message box and stops evaluation with false.
        /// </summary>
        public bool eval_macro(singleA SingleA,System.Resources.ResourceManager rm)
        {
          if(!use) return true;
          if(def_name == "") return true;

          foreach(row_constraint r in members)
          {
              try
              {
                  r.eval_macro(SingleA, rm);
              }
              catch (Exception e)
              {
                  MessageBox.Show(rm.GetString("row_constraint_name") + " " + r.def_name + "  has exception " + e.Message);
                  return false;
              }
          }
          return true;
        }

        /// <summary>
        /// Returns -1 for an empty name or "All", which keeps the weekend-limit block out of the
        /// contract; otherwise it returns the staff-properties person number for def_name.
        /// </summary>
        private int get_person_no(singleA SingleA, bool active_persons)
        {
            if (def_name == "")
            {
                return -1;
            }
            if (def_name == "All")
            {
                return -1;
            }
            return SingleA.get_staff_properties().get_persons_no(def_name,active_persons);

        }

        /// <summary>
        /// Tests only use and not def_name, so an enabled unnamed group still reports its members'
        /// group names.
        /// </summary>
        public void get_used_group_names(SortedSet<string> SS)
        {
            if(!use) return;
           
            foreach (row_constraint v in members)
            {
                v.get_used_group_names(SS);
            }
           
        }

         /// <summary>
         /// Gathers, as a sorted union, the shifts of every entry listed for the target group. It
         /// compares only the count of that union with the count of active shift collections, and
         /// when they are equal it writes no element at all.
         /// </summary>
         private  string get_valid_shifts(singleA SingleA,string target_group_name)
        {
                 string header = "";

                 SortedSet<string> shifts = SingleA.get_property_persons_list(target_group_name);
                 
                 SortedSet<string> SS = new SortedSet<string>();

                 StringCollection SC = new StringCollection();
                 SingleA.get_shift_objects().get_active_shift_collections(SC);
                  
                 foreach(string c in shifts)
                 {
                    SortedSet<string> shifts_times = SingleA.get_staff_properties().get_shifts(c,SingleA);
                    foreach(string d in shifts_times)
                    {
                        SS.Add(d);
                    }
                   
                 }
                 if(SC.Count == SS.Count) return ""; // no shift group, would cause null exceprion when reading.

                
                 // Each shift other than "Y" is followed by a comma, the last one included, e.g.
                 // {"D","N","Y"} gives <ValidShifts shift="D,N,"/>.
                 header += "<ValidShifts shift="  ;
                 header += "\"";
                 foreach(string c in SS)
                 {
                      if(c !="Y")
                      {
                      header += c;
                      header += ",";
                     }
                 }
                 header += "\"";
                  header += "/>\r\n";
                 
              
                 return header;
        }

        // get valid shifts for group
        private string get_valid_shift(singleA SingleA)
        {
            // The "All" group gets no ValidShifts element; any other name is written in the same
            // format as get_valid_shifts, with no count check.
            if(def_name == "All")
            {
              return "";
            }


            string header = "<ValidShifts shift="  ;
            
            SortedSet<string> SS = SingleA.get_staff_properties().get_shifts(def_name,SingleA);


            header += "\"";
            foreach(string c in SS)
             {
                  if(c !="Y")
                  {
                  header += c;
                  header += ",";
                  }
             }
             header += "\"";
              header += "/>\r\n";
              return header;
        }


         /// <summary>
         /// Reads line number person of external_constraint and returns the integer between its
         /// first and second commas, e.g. line "x,2,y" gives n=1, n1=3 and Substring(2,1)="2", so
         /// 2. It returns 0 when the text is null, the line is missing, a comma is missing or the
         /// field does not parse.
         /// </summary>
         public  int get_max_weeks(singleA SingleA,int person)
        {
                if(SingleA.get_solving_parameters().external_constraint == null) return 0;
                string[] strArray = SingleA.get_solving_parameters().external_constraint.Split('\n');
                if(strArray.Length <  person + 1) return 0;
                string s = strArray[person];
                int n = s.IndexOf(',');
                if(n < 0)
                {
                    return 0;
                }
                int n1=s.IndexOf(",",n+1);
                if(n1 < 0) return 0;
                int n2;
                Int32.TryParse(s.Substring(n+1,n1-n-1),out n2);
                 return n2;
          
        }

        
        /// <summary>
        /// Writes one Contract with ID def_name holding every member's pattern. It returns "" for a
        /// disabled or unnamed group or one with no members.
        /// </summary>
        public string draw_xml(singleA SingleA)
        {
           
          string s ="";
          if(!use) return s;
          if(def_name == "") return s;
          if(members.Count == 0) return s;

          s += "<Contract ID=\"";
          s += this.def_name;
          s += "\">\r\n";
         
          int person = get_person_no(SingleA,false);
          if(person >= 0)
          {
              int max_weekends = get_max_weeks(SingleA,person);
              s += "<Patterns><Match><Max><Count>";
              s += max_weekends.ToString();
              // The Count comes from get_max_weeks, while the Label text is fixed; the three
              // patterns are the two-shift sequences starting on Saturday written here.
              s += "</Count><Label>Max 1 weekends</Label></Max>        \r\n                <Pattern><StartDay>Saturday</StartDay><Shift>$</Shift><Shift>-</Shift></Pattern>\r\n                <Pattern><StartDay>Saturday</StartDay><Shift>-</Shift><Shift>$</Shift></Pattern>\r\n                <Pattern><StartDay>Saturday</StartDay><Shift>$</Shift><Shift>$</Shift></Pattern>    \r\n                </Match></Patterns>\r\n";
          }

         
          s += this.get_valid_shift(SingleA);

         s += "<Patterns>\r\n";

          foreach(row_constraint vo in members)
          {
            s += vo.draw_xml(SingleA);
          }
          
         s += "</Patterns>\r\n" ;

         s += "</Contract>\r\n" ;
          return s;
        }

          /// <summary>
          /// Writes a Contract with ID target_group_name that holds only the members whose
          /// staff_property_type equals it. It returns "" when no member targets that group, so
          /// only the groups that use a name contribute a contract for it.
          /// </summary>
          public string draw_xml(singleA SingleA,string target_group_name)
        {
           
          string s ="";
          if(!use) return s;
          if(def_name == "") return s;

          bool tg_is_used = false;
          foreach (row_constraint rc1 in members)
                {
                  if(rc1.staff_property_type == target_group_name) tg_is_used = true;
                }
          if(tg_is_used == false) return s;

          if(members.Count == 0) return s;

          s += "<Contract ID=\"";
          s += target_group_name;
          s += "\">\r\n";

          // An unnamed or "All" target group gives -1, so the weekend limit
          // block is written only for named staff groups.
          int person = (target_group_name == "" || target_group_name == "All") ? -1 : SingleA.get_staff_properties().get_persons_no(target_group_name,false);
          if(person >= 0)
          {
              int max_weekends = get_max_weeks(SingleA,person);
              s += "<Patterns><Match><Max><Count>";
              s += max_weekends.ToString();
              s += "</Count><Label>Max 1 weekends</Label></Max>        \r\n                <Pattern><StartDay>Saturday</StartDay><Shift>$</Shift><Shift>-</Shift></Pattern>\r\n                <Pattern><StartDay>Saturday</StartDay><Shift>-</Shift><Shift>$</Shift></Pattern>\r\n                <Pattern><StartDay>Saturday</StartDay><Shift>$</Shift><Shift>$</Shift></Pattern>    \r\n                </Match></Patterns>\r\n";
          }

         
          // Unlike the single-argument overload, valid shifts are taken from the target group and
          // may be omitted by the count check in get_valid_shifts.
          s += this.get_valid_shifts(SingleA,target_group_name);

         s += "<Patterns>\r\n";
          foreach(row_constraint vo in members)
            {
                // Members aimed at other staff groups are left out of this contract.
                if (vo.staff_property_type == target_group_name)
                {
                    s += vo.draw_xml(SingleA);
                }
            }
         
         s += "</Patterns>\r\n" ;

         s += "</Contract>\r\n" ;
          return s;
        }


   
        public void get_solving_parameters(Dictionary<int,Dictionary<string,sw_int>> map)
        {
            if(!use) return;
          if(def_name == "") return;
          foreach(row_constraint r in members)
              {
                  r.get_solving_parameters(map);
              }
       
        }

        /// <summary>
        /// Returns the largest member value, or 0 when there are no members or every member returns
        /// less than 0.
        /// </summary>
        public int get_max_pattern()
        {
          
          int n=0;
          foreach(row_constraint r in members)
            {  if (n< r.get_max_pattern()) n = r.get_max_pattern();
            }
         
          return n;
        }
        /// <summary>
        /// Appends 12 unnamed row constraints that share this group's phase_mode.
        /// </summary>
        public void initialize(ResourceManager rm)
        {
          for(int j=0;j<12;j++)
          { string s = "";
            members.Add(new row_constraint(s,phase_mode));
          }
        }
        public Color get_tab_color()
        {
          return tab_color;
        }
        public void set_tab_color(Color c)
        {
          tab_color = c;
        }

        /// <summary>
        /// Forwards to every member whether or not the group is enabled.
        /// </summary>
        public void maintenance(singleA SingleA)
        {
          Color c = tab_color;
          foreach(row_constraint r in members)
          {
            r.maintenance(SingleA);
          }
        }

        public void get_active_row_constraints(StringCollection SC)
        {
            if (!use)
            {
                return;
            }
           
            if (def_name == "")
            {
                return ;
            }
            foreach(row_constraint v in members)
            {
                v.get_active_row_constraints(SC,def_name);
            }
             
        }

        public void get_active_row_constraints_with_group_property(Dictionary<string,List<string2>> dic)
        {
             if (!use)
            {
                return ;
            }
            if (def_name == "")
            {
                return ;
            }
            foreach(row_constraint v in members)
            {
                v.get_active_row_constraints_with_group_property(def_name,dic);
            }
             
        }

        /// <summary>
        /// Returns the first non-null member result, or null when the group is disabled, unnamed or
        /// has no matching member.
        /// </summary>
        public StringCollection calc_result_row(string target_cmd, string option_cmd, List<List<ShiftLevel>> rarray, List<List<ShiftLevel>> sarray,ref List<int> barray,singleA SingleA)
        {
            if(!use) return null;
            if(def_name == "") return null;

            foreach (row_constraint v in members)  // search until fing first constraint that matches formula
            {
              StringCollection vc = v.calc_result_row(def_name,target_cmd,option_cmd,rarray,sarray,ref barray,SingleA);
              if(vc != null)
              {
                 return vc;
              }
            }
            return null;
        }
    }



    // data structure for column constraints     
    [Serializable()]
    public  class column_constraints:BaseClass
    {
       public string name = "ColumnConstraints";
       public List<column_constraints_group>  members = new List<column_constraints_group>();

       public column_constraints()
         {
          
         }


        /// <summary>
        /// The first group that claims the formula wins, and that group sets group_name and no.
        /// </summary>
        public bool check_constraint(string s,ref string group_name,ref int no ) // check to see if constraint refers to this group
        {
          foreach (column_constraints_group vo in members)
          {
              if (vo.check_constraint(s, ref group_name,ref no))
              {
                return true;
              }
          }
          return false;
        }

        public void get_task_soft_constraints( Dictionary<string,List<column_constraint>> Dic, singleA SingleA)
        {
           foreach( column_constraints_group v in members)
           {
              v.get_task_soft_constraints(Dic,SingleA);
           }
        }


        /// <summary>
        /// Only enabled groups are searched, by exact def_name; when nothing matches it throws
        /// instead of returning null.
        /// </summary>
        public column_constraints_group get_group(string name)
        {
            foreach (column_constraints_group vo in members)
            {
                if (vo.use && vo.def_name == name)
                {
                    return vo;
                }
            }
            throw new Exception("Can not find excel_gen column constraints");
        }

        /// <summary>
        /// Replaces all existing groups with one empty phase-mode group named "excel_gen", which
        /// get_group("excel_gen") can then find.
        /// </summary>
        public column_constraints_group clear_and_add_constraint_group_with_phase_mode(ResourceManager rm)
        {
             members.Clear();
            
            column_constraints_group c1 = new column_constraints_group("excel_gen",true);
            members.Add(c1);
            return c1;
            
        }


        /// <summary>
        /// The name is a localized prefix plus the 1-based index, e.g. i=0 gives the prefix
        /// followed by "1"; phase mode uses a different resource key.
        /// </summary>
        public string get_group_name(ResourceManager rm,int i,bool phase_mode=false)
        {
            if(phase_mode)
            {
             return rm.GetString("columnconstraintgroupphase") + (i+1).ToString();
            }
             return rm.GetString("columnconstraintgroup") + (i+1).ToString();
        }

    
        /// <summary>
        /// Wraps every group's output in one CoverRequirements element.
        /// </summary>
        public string draw_xml(singleA SingleA)
        {
          string s ="";
         
          s += "<CoverRequirements>\r\n";
       
          foreach(column_constraints_group c in members)
          {
                s += c.draw_xml(SingleA);
          }
         s += "</CoverRequirements>\r\n" ;
          return s;
        }

      
    
     public void maintenance(singleA SingleA)
       {
         foreach( column_constraints_group c in members)
           {
              c.maintenance(SingleA);
            }
        }


        /// <summary>
        /// Stops at the first group that returns false. Any exception reaching here is rethrown as
        /// a FormatException, and a message without a space gets the localized "is not defined in
        /// column constraint" text appended, e.g. "X1" becomes "X1 " plus that text.
        /// </summary>
        public bool eval_macro(singleA SingleA,ResourceManager rm)
        {

            try
            {
                bool b = true;
                foreach (column_constraints_group c in members)
                {
                    b = b && c.eval_macro(SingleA, rm);
                    if (!b)
                    {
                        return false;
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                string s = e.Message;
                if (s.IndexOf(" ") < 0)
                {
                    s += " " + rm.GetString("isnotdefinedincolumnconstraint");
                }
                throw new FormatException(s);
            }
           
        }


        

          public void get_solving_parameters(Dictionary<int,Dictionary<string,sw_int>> map)
        {
           
            foreach(column_constraints_group c in members)
          {
            c.get_solving_parameters(map);
          }
     
        }

    
        /// <summary>
        /// Adds two standard groups with 16 empty constraints each; it indexes members[i], so it
        /// expects members to start empty.
        /// </summary>
        public override void initialize(singleA SingleA,ResourceManager rm)
        {

            for (int i = 0; i < 2; i++)
            {
                string s = get_group_name(rm, i,false);
                members.Add(new column_constraints_group(s,false));
                members[i].initialize(rm);
            }
            
        }



        /// <summary>
        /// page must be a valid index or the indexer throws; the instance found at that index is
        /// the one removed.
        /// </summary>
        public void delete_column_group(int page)
        {
             members.Remove(members[page]);
             
         } 
   

     /// <summary>
     /// The new group is named from its position (page+1) and filled with 16 empty constraints
     /// before it is inserted at page.
     /// </summary>
     public column_constraints_group insert_column_page(int page,ResourceManager rm,bool phase_mode_=false)
         {
            
            column_constraints_group c1 = new column_constraints_group(get_group_name(rm,page,phase_mode_),phase_mode_);
            c1.initialize(rm);
            members.Insert(page,c1);
            return c1;
         } 


        /// <summary>
        /// Groups collect constraint names, each with a list of string2 pairs, into Dic, and the
        /// loop below decides how each name is listed in SC.
        /// </summary>
        public  void get_active_column_constraints_with_group_property(singleA SingleA,StringCollection SC)
        {
            Dictionary<string,List<string2>> Dic = new Dictionary<string,List<string2>>();
            foreach(column_constraints_group c in members)
            {
               
                c.get_active_column_constraints_with_group_property(Dic);
                
            }
            // A name is listed once when its pairs' day sets do not overlap, shown by the union
            // size equalling the sum of the sizes. Example: {1,2} and {3} give union 3 = sum 3, so
            // the plain name; {1,2} and {2,3} give 3 ≠ 4, so each pair's first plus the name.
            foreach(string s in Dic.Keys) // determine whether daysets are disjoint and should be use with daypart or if over lasp shoulld use indivisual names with daypart in front of names
            {
               List<string2> ls = Dic[s];
               if(ls.Count > 1)
               {
                 SortedSet<int> SS = new SortedSet<int>();
                 int n =0;
                  foreach(string2 s2 in ls)
                  {
                     SortedSet<int> SS1 = SingleA.get_property_days(s2.second);
                     SS.UnionWith(SS1);
                     n += SS1.Count;
                  }
                  if(SS.Count == n ) SC.Add(s); // have disjoint set, daypart can be added
                  else
                  {
                       foreach(string2 s2 in ls)
                       {
                          SC.Add(s2.first + s);  // add daypart in front of constraint
                       }
                  }
                 
               }
               else
               {
                SC.Add(s);
               }
            }
        }



        public  void get_active_column_constraints(StringCollection SC)
        {
            foreach(column_constraints_group c in members)
            {
                c.get_active_column_constraints(SC);
            }
        }


        /// <summary>
        /// Creates one blank slot per element of rarray's first row and replaces the caller's
        /// barray with a list of zeros of the same length. An empty rarray gives empty lists, and
        /// an empty target_cmd returns the blank slots unchanged.
        /// </summary>
        public StringCollection calc_result(string target_cmd, string option_cmd, List<List<ShiftLevel>> rarray, List<List<ShiftLevel>> sarray, ref List<int> barray,singleA SingleA,ref bool covered_ranges_required)
        {
           
            StringCollection rc = new StringCollection();
            barray = new List<int>();
            
            int n1 = rarray.Count;
            int n =0;
            if(n1 >= 1) n =rarray[0].Count;
            
            
            for(int i=0;i< n;i++)
            {
              rc.Add("");
              barray.Add(0);
            }
            if(target_cmd == "") return rc;

            
         
            foreach(column_constraints_group v in members)  // comparing to formulas until match
            {
               // Reset to null for each group, so a group may leave it unset and the barray update
               // below is then skipped.
               List<int> b = null;
               StringCollection vc = v.calc_result(target_cmd,option_cmd,rarray,sarray,ref b,SingleA,ref  covered_ranges_required);
                // A result shorter than the slot list ends the search, returning what has been
                // merged so far.
                if(vc != null && vc.Count < rc.Count)
                {
                    return rc;
                }
              if(vc != null)
              {
                  for(int i=0;i< n;i++)
                  {
                      // Each non-empty entry overwrites the slot, so when several groups answer
                      // for the same index, the last group in members wins.
                      if(vc[i] != "") rc[i] = vc[i];  // take first match from column connstraint group
                      if(b != null && b[i] != 0) barray[i] = b[i];
                  }
              }
            }
            return rc;
        }

    }



    // data structure for row constraints     
    [Serializable()]
    public  class row_constraints:BaseClass
    {
       public string name = "RowConstraints" ;
       public List<row_constraints_group>  members = new List<row_constraints_group>();

       public row_constraints()
         {
        

         }



        /// <summary>
        /// The first group that claims the formula sets group_name, no and t.
        /// </summary>
        public bool check_constraint(string s,ref string group_name,ref int no,ref macro.Type t ) // check to see if constraint refers to this group
        {
          foreach (row_constraints_group v in members)
          {
              if (v.check_constraint(s,ref group_name,ref no,ref t))
              {
                 
                  return true;
              }
          }

          return false;
        }


        public void get_solving_parameters(Dictionary<int,Dictionary<string,sw_int>> map)
        {
          foreach(row_constraints_group c in members)
          {
            c.get_solving_parameters(map);
          }
        }
      

        /// <summary>
        /// Same early stop and rethrow as the column version, with the localized "is not defined in
        /// row constraint" text appended to single-word messages.
        /// </summary>
        public bool eval_macro(singleA SingleA,ResourceManager rm)
        {
            try
            {
                bool b = true;
                foreach (row_constraints_group c in members)
                {
                    b = b && c.eval_macro(SingleA, rm);
                    if (!b)
                    {
                        return false;
                    }
                }
                return true;
            }
            catch (Exception e)
            {
               
                if (e.Message.IndexOf(" ") < 0)
                {
                    throw new FormatException(e.Message + " " + rm.GetString("isnotdefinedinrowconstraint"));
                }
                throw new FormatException(e.Message);

            }
        }



        /// <summary>
        /// The sorted set gives each used name once, and draw_xml writes the contracts in name
        /// order.
        /// </summary>
        public SortedSet<string> get_used_group_names()
        {
            SortedSet<string> SS = new SortedSet<string>();
            foreach (row_constraints_group vo in members)
            {
                vo.get_used_group_names(SS);
            }
            return SS;
        }
       
        /// <summary>
        /// For each used name, every group writes its own contract for that name, so two groups
        /// targeting the same name give two Contract elements with the same ID.
        /// </summary>
        public string draw_xml(singleA SingleA)
        {
          string s ="";
          s += "<Contracts>\r\n";

          SortedSet<string> SS = this.get_used_group_names();
          foreach(string ss in SS)
          {
            foreach(row_constraints_group c in members)
            {
                s += c.draw_xml(SingleA,ss);
            }
          }
          s += "</Contracts>\r\n" ;
          return s;
        }

        /// <summary>
        /// The name is a localized prefix plus the 1-based index; phase mode switches the resource
        /// key.
        /// </summary>
        public string get_group_name(ResourceManager rm,int i,bool phase_mode=false)
        {
            string s = "";
            if(!phase_mode)
            {
             s =  rm.GetString("rowconstraintgroup");
            }
            else
            {
              s =  rm.GetString("rowconstraintgroupphase");
            }
            s +=  (i+1).ToString();
            return s;
        }



         /// <summary>
         /// Adds two standard groups with 12 empty constraints each, and expects members to start
         /// empty because it indexes members[i].
         /// </summary>
         public override void initialize(singleA SingleA,ResourceManager rm)
         {
            for(int i=0; i< 2;i++)
            {
              string s = get_group_name(rm,i,false);
              members.Add(new row_constraints_group(s,false));
              members[i].initialize(rm);
            }
         }


        public void maintenance(singleA SingleA)
        {

            foreach (row_constraints_group v in members)
            {
                v.maintenance(SingleA);
            }
        }



        /// <summary>
        /// page must be a valid index; the instance at that index is removed.
        /// </summary>
        public void delete_row_group(int page)
        {
             members.Remove(members[page]);
             
         } 


        /// <summary>
        /// The new group is named from page+1, filled with 12 empty constraints that share
        /// phase_mode, and inserted at page.
        /// </summary>
        public row_constraints_group insert_row_page(int page,ResourceManager rm, bool phase_mode = false)
         {
            
            row_constraints_group c1 = new row_constraints_group(get_group_name(rm,page,phase_mode),phase_mode);
            c1.initialize(rm);
            members.Insert(page,c1);
            return c1;
         } 

        /// <summary>
        /// Same overlap test as the column version, but over the persons returned by
        /// get_property_persons instead of days.
        /// </summary>
        public  void get_active_row_constraints_with_group_property(singleA SingleA,StringCollection SC)
        {
           

            Dictionary<string,List<string2>> Dic = new Dictionary<string,List<string2>>();
            foreach(row_constraints_group c in members)
            {
               
                c.get_active_row_constraints_with_group_property(Dic);
                
            }
            foreach(string s in Dic.Keys) // determine whether persistneses are disjoint and shoudl be use with daypart or if over lasp shoulld use indivisual names with daypa nem in front of names
            {
               List<string2> ls = Dic[s];
               if(ls.Count > 1)
               {
                 SortedSet<int> SS = new SortedSet<int>();
                 int n =0;
                  foreach(string2 s2 in ls)
                  {
                     SortedSet<int> SS1 = SingleA.get_property_persons(s2.second);
                     SS.UnionWith(SS1);
                     n += SS1.Count;
                  }
                  if(SS.Count == n ) SC.Add(s); // have disjoint set, daypart can be added
                  else
                  {
                       foreach(string2 s2 in ls)
                       {
                          SC.Add(s2.first + s);  // add daypart in front of constraint
                       }
                  }
                 
               }
               else
               { SC.Add(s);
               }
            }
        }


        public  void get_active_row_constraints(StringCollection SC)
        {
            foreach(row_constraints_group c in members)
            {
                c.get_active_row_constraints(SC);
            }
        }


        /// <summary>
        /// Only enabled groups count, matched by exact def_name.
        /// </summary>
        public bool has_row_constraint_group(string gname)
        {
          foreach(row_constraints_group c in members)
            {
                if(c.use && c.def_name == gname) return true;
            }
          return false;
        }

        /// <summary>
        /// Creates one slot per row of rarray, unlike the column version, which uses the length of
        /// the first row. An empty rarray returns an empty collection and leaves barray untouched.
        /// </summary>
        public StringCollection calc_result_row(string target_cmd,string option_cmd, List<List<ShiftLevel>> rarray, List<List<ShiftLevel>> sarray,ref List<int> barray,singleA SingleA)
        {
            if(rarray.Count >= 1)
            {
                int n=rarray.Count;

                StringCollection rc = new StringCollection();
                barray = new List<int>();
                for(int i=0;i< n ;i++)
                {
                  rc.Add("");
                  barray.Add(0);
                }
         
                foreach(row_constraints_group v in members)  // search until fing first constraint that matches formula
                {
                  List<int> b = null;
                  StringCollection vc = v.calc_result_row(target_cmd,option_cmd,rarray,sarray,ref b,SingleA);
                  // Every group is consulted; non-empty entries overwrite earlier ones and copy b
                  // at the same index when b is set. A non-null result must hold at least n
                  // entries, or the indexer throws.
                  if(vc != null)
                  {
                      for(int i=0;i< n;i++)
                      {
                          if(vc[i] != "")
                          { rc[i] = vc[i];
                             if(b != null) barray[i] = b[i];
                          }
                      }
                  }
                }
                return rc;

            }
            else
            {
                return new StringCollection();
            }
        }
    }

   //   ShiftLevel is the element used in the table for row constraints solver. shift is the shift type, level is 0 free, 1 avail, .2 fixed , 3 industrial .
   [Serializable()]
    public  class ShiftLevel
    {
        public string shift;
        public int level;
        /// <summary>
        /// -1 marks no link to the avail table.
        /// </summary>
        public int a_ix;
        /// <summary>
        /// Changed only through set_lock and read through get_locked.
        /// </summary>
        private bool locked;

        public ShiftLevel()
        {
            shift = "";  // blank for free or if no cover requirement at as_ix
            level =0;
            a_ix = -1;  // index back to avail table
            locked = false;
        }

        public ShiftLevel(string s)
        {
            shift = s;
            level =0;
            a_ix = -1;  // index back to avail table
            locked = false;
        }
     
         /// <summary>
         /// locked is not assigned here and keeps the field default of false.
         /// </summary>
         public ShiftLevel(string s,int l,int a)
        {
            shift = s;
            level =l;
            a_ix = a;
        }
        //  new string
        public string get_copy_string()
        {
          // Joins shift, level and a_ix with commas, e.g. "D,2,5", or ",0,-1" for a default
          // instance; the lock state is not included.
          string str = shift +"," + level.ToString() + "," + a_ix.ToString() ;
          return str;
        }
        public bool get_locked()
        {
          return locked;
        }

     
        public void set_lock(bool b)
        {
          locked = b;
        }
      

    }
  
   /// <summary>
   /// Pairs a ShiftLevel with its person and day coordinates; the constructor replaces the default
   /// SL with the instance it is given.
   /// </summary>
   public class ShiftLevelPD
    {
        public int person;
        public int day;
        public ShiftLevel SL = new ShiftLevel();
     
         public ShiftLevelPD(ShiftLevel sl,int person_,int day_)
        {
            SL = sl;
            person = person_;
            day = day_;
        }
     
    }

     /// <summary>
     /// Plain pair of bounds; the constructor does not check that min is at most max.
     /// </summary>
     [Serializable()]
    public class min_max
     {
        public int min;
        public int  max;
        public min_max(int m,int n)
        {
          min = m;
          max = n;
        }
    }
}
