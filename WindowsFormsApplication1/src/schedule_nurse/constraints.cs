/*
 * Models employee pairing rules. Each Pair or NotPair holds a label, a weight and an ordered list
 * of Assignments (employee, shift, day type, day offset): the first assignment is the trigger and
 * the rest are its partners. For each day in the trigger's day type, draw_constraint writes hard
 * rule text built from $Or, $Inv and $And when the weight is not positive. draw_soft_constraint
 * writes one term for a given person and day when the weight is positive. get_function_values
 * checks a Solution day by day and gives each day a symbol. EmployeePairings keeps the two kinds
 * in separate lists, passes XML parsing, writing, weight collection and label lookup to them, and
 * visits pairs before notpairs.
 */
using System;
using System.Collections.Generic;
using ExtensionMethods;
using System.Xml;


namespace schedule_nurse
{
    /// <summary>
    /// One employee-and-shift condition on a day; make_class fills its fields from XML.
    /// </summary>
    public class Assignment
    {
       
        /// <summary>
        /// False when the offset moves the day past the period's end: with 30 days and offset 1,
        /// day 29 becomes 30 and is rejected. With no offset any day passes. A non-numeric offset
        /// makes Convert.ToInt32 throw.
        /// </summary>
        public bool day_check(SchedulingPeriod sp,int day)
        {
            if (this.offset_string != null && this.offset_string.Length >= 1)
            {
                Int32 m = Convert.ToInt32(this.offset_string);
                day += m;
                if (day >= sp.get_days())
                    return false;
            }
            return true;
        }
        /// <summary>
        /// Compares the solution value on the shifted day with this assignment's shift. When SHIFT
        /// is empty it compares with the parent (trigger) shift, so the partner must work the same
        /// shift as the trigger. The day range is not checked here; the Pair methods call day_check
        /// first.
        /// </summary>
        public bool constraint_function_pairs(SchedulingPeriod sp,Solution sn, string parent_shift_id, int day)
        {
            int person = sp.get_person_n(employee_id);
            if (this.offset_string != null && this.offset_string.Length >= 1)
            {
                Int32 m = Convert.ToInt32(this.offset_string);
                day += m;
            }
            
                string shift = sn.get_solution_data(person,day);
                if (this.shift_id != null && this.shift_id.Length >= 1 )
                {
                    if (shift == this.shift_id)
                        return true;
                    
                }
                else
                {
                    if (parent_shift_id == shift)
                        return true;
             }
            return false;
        }
        /// <summary>
        /// Chooses the shift the same way as constraint_function_pairs, but returns label text from
        /// SchedulingPeriod instead of testing a solution.
        /// </summary>
        public string draw_constraint_pairs(SchedulingPeriod sp,string parent_shift_id,int day)
        {
            string constraint = "";
            int person = sp.get_person_n(employee_id);
            if (this.offset_string != null && this.offset_string.Length >= 1)
            {
                Int32 m = Convert.ToInt32(this.offset_string);
                day += m;
            }

            if (this.shift_id != null && this.shift_id.Length >= 1)
            {
                constraint += sp.draw_shift_label(this.shift_id, person, day,false);
            }
            else
            {
                constraint += sp.draw_shift_label(parent_shift_id, person, day, false);
            }
            return constraint;
        }
        /// <summary>
        /// Used for the trigger: compares the solution value on the unshifted day with shift_id and
        /// ignores OFFSET.
        /// </summary>
        public bool constraint_function(SchedulingPeriod sp,Solution sn, int day)
        {
            int person = sp.get_person_n(employee_id);
           
            string shift = sn.get_solution_data(person, day);
            if (this.shift_id == shift)
                return true;
            else return false; 

        }
        /// <summary>
        /// Also unshifted; the label for this employee's shift on the given day.
        /// </summary>
        public string draw_constraint(SchedulingPeriod sp,int day)
        {
            string constraint="";
            
            int person = sp.get_person_n(employee_id);
            constraint +=sp.draw_shift_label(this.shift_id,person,day, false);
            return constraint;
        }
        /// <summary>
        /// SHIFT text goes through sp.get_shift before it is stored, so shift_id holds what that
        /// call returns; employee, day type and offset are stored as read.
        /// </summary>
        public void make_class(System.Xml.XmlNode root,SchedulingPeriod sp)
        {
            foreach (System.Xml.XmlNode child in root.ChildNodes)
            {
                string text3 = child.Name;
                if (text3 == "EMPLOYEE")
                {
                    this.employee_id = child.InnerText;
                }
                else if (text3 == "SHIFT")
                {
                    this.shift_id = sp.get_shift(child.InnerText);
                }
                else if (text3 == "DAYTYPE")
                {
                    this.daytype_id = child.InnerText;
                }
                else if (text3 == "OFFSET")
                {
                    this.offset_string = child.InnerText;
                }
            }
        }
        public string make_xml_string()
        {
            string text = "<Assignment>\r\n";
            text += "<EMPLOYEE>";
            text += this.employee_id;
            text += "</EMPLOYEE>";
            text += "<SHIFT>";
            text += this.shift_id;
            text += "</SHIFT>";
            text += "<DAYTYPE>";
            text += this.daytype_id;
            text += "</DAYTYPE>";
            text += "<OFFSET>";
            text += this.offset_string;
            text += "</OFFSET>";
            text += "</Assignment>\r\n" ;
            return text;
        }
        /// <summary>
        /// Empty by default, so the Length checks above treat a missing element as no offset or no
        /// shift.
        /// </summary>
        public string employee_id = "";
        public string shift_id = "";
        public string daytype_id = "";
        public string offset_string="";
        
    }
    

    

    /// <summary>
    /// Requires-pair rule: on any day the first assignment holds, the other assignments must hold
    /// too.
    /// </summary>
    public class Pair
    {
        
        public string label;
        /// <summary>
        /// A weight of zero or less gives a hard rule through draw_constraint, a positive weight
        /// gives a soft term through draw_soft_constraint, and scan_weights skips only zero.
        /// </summary>
        public int weight;
        
  
        /// <summary>
        /// Writes at most one term: only when the weight is positive, the trigger's employee is
        /// person, D is in the day-type list and every partner passes day_check on D. The term
        /// negates the implication, so it is true when the pair is broken. i3 counts terms written
        /// across calls and puts a comma before every term but the first.
        /// </summary>
        public string draw_soft_constraint(SchedulingPeriod sp, int W, int person, int D,ref int i1,ref int i2,ref int i3)
        {

            string text = "";

            if (this.weight <= 0)
                return text;
            // assignments[0] must exist; a Pair with no assignments throws here.
            if (sp.get_person_n(assignments[0].employee_id) != person)
                return text;

            List<int> day_list = sp.get_days_list(this.assignments[0].daytype_id);

            foreach (int i in day_list)
            {
            
                bool b = true;
                for (int j = 1; j < assignments.Count; ++j)
                {
                    b &= assignments[j].day_check(sp,i);
                }
                if (b &&  i == D)
                {
                        if (i3 != 0) text += ",";
                        text += "$Inv($Or($Inv(";
                        
                       text += this.assignments[0].draw_constraint(sp, i);
                        text += "),";
                        // With one partner the term is $Inv($Or($Inv(a0),p)); with more partners
                        // they are wrapped in $And(...) inside the $Or.
                        if (assignments.Count == 2)
                        {
                            text += this.assignments[1].draw_constraint_pairs(sp,assignments[0].shift_id,  i);
                            text += ")";

                            text += ")";
                        }
                        else {
                            text += "$And(";
                            for (int j = 1; j < assignments.Count; ++j)
                            {
                                if (j != 1) text += ",";
                                text += assignments[j].draw_constraint_pairs(sp, assignments[0].shift_id, i);

                            }
                            text += ")";
                            text += ")";
                            text += ")";
                        }
                        ++i3;
                        break;
                    
                }
            }
            return text;
        }

        /// <summary>
        /// Adds the weight to the shared list once, skipping zero and values already present;
        /// weights 3, 3, 0 and 5 give [3, 5].
        /// </summary>
        public void scan_weights(ref List<int> weight_list)
        {
            if (this.weight == 0) return;
            foreach (int i in weight_list)
            {
                if (i == this.weight) return;
            }
            weight_list.Add(this.weight);
        }
        /// <summary>
        /// Builds one entry per day index. Days not in the day-type list, or whose partners fail
        /// day_check, stay blank. Otherwise the day gets "○" when the trigger and all partners
        /// hold, "×" when the trigger holds but a partner fails, and "_" when the trigger does not
        /// hold.
        /// </summary>
        public List<string> get_function_values(SchedulingPeriod sp,Solution sn)
        {
            List<string> list = new List<string>();
            List<int> day_list = sp.get_days_list(this.assignments[0].daytype_id);

            int nof = 0;
            foreach (int i in day_list)
            {
                bool b = true;
                for (int j = 1; j < assignments.Count; ++j)
                {
                    b &= assignments[j].day_check(sp, i);
                }
                if (b == false)
                {
                    continue;
                }
                // Puts day i at index i: with days [2, 5], two blanks come before day 2's mark and
                // two more before day 5's.
                while (nof < i)
                {
                    list.Add("");
                    ++nof;
                }


                bool b1 = this.assignments[0].constraint_function(sp, sn, i);
                bool b2 = true;
                for (int j = 1; j < assignments.Count; ++j)
                {
                    b2 &= assignments[j].constraint_function_pairs(sp, sn, assignments[0].shift_id, i);
                }
                if (b1 )
                {
                    if (b2)
                    {
                        list.Add("○");
                    }
                    else
                    {
                        list.Add("×");
                    }

                }
                else
                    list.Add("_");
                ++nof;
            }

            // Adds trailing blanks until the length reaches get_days.
            while (list.Count < sp.get_days())
                list.Add("");
            return list;
        }
        /// <summary>
        /// Only for a weight that is not positive: writes one $Or($Inv(trigger),partners); line for
        /// each day in the day-type list whose partners pass day_check, meaning trigger implies
        /// partners.
        /// </summary>
        public string draw_constraint(SchedulingPeriod sp)
        {

            string text = "";
            if (this.weight > 0) return text;


            List<int> day_list = sp.get_days_list(this.assignments[0].daytype_id);

            foreach (int i in day_list)
            {
            
                bool b = true;
                for (int j = 1; j < assignments.Count; ++j)
                {
                    b &= assignments[j].day_check(sp, i);
                }
                if (b)
                {
                    
                        text += "$Or($Inv(";
                        text += this.assignments[0].draw_constraint(sp, i);
                        text += "),";
                        if (assignments.Count == 2)
                        {
                            text += this.assignments[1].draw_constraint_pairs(sp,assignments[0].shift_id,  i);
                            text += ");\r\n";
                        }
                        else
                        {
                            text += "$And(";
                            for (int j = 1; j < assignments.Count; ++j)
                            {
                                if (j != 1) text += ",";
                                text += assignments[j].draw_constraint_pairs(sp, assignments[0].shift_id, i);

                            }
                            text += ")";
                            text += ");\r\n";


                        }
                    
                }
            }
            return text;
        }


        /// <summary>
        /// The first element is the trigger; get_assignments returns this list itself.
        /// </summary>
        protected List<Assignment> assignments = new List<Assignment>();
        public List<Assignment> get_assignments()
        {
            return assignments;
        }

        public void add_assign(Assignment a)
        {
            assignments.Add(a);
        }
       

        /// <summary>
        /// WEIGHT must be an integer string or Convert.ToInt32 throws. Assignment children are
        /// added in document order, so the XML order decides which one is the trigger.
        /// </summary>
        public void make_class(System.Xml.XmlNode root,SchedulingPeriod sp)
        {

            foreach (System.Xml.XmlNode child in root.ChildNodes)
            {
                string text3 = child.Name;
                if (text3 == "Label")
                    this.label = child.InnerText;
                else if (text3 == "WEIGHT")
                {
                    this.weight = System.Convert.ToInt32(child.InnerText);
                }
                else if (text3 == "Assignment")
                {
                    Assignment asn = new Assignment();
                    asn.make_class(child,sp);
                    this.add_assign(asn);
                }
                
            }
        }
        /// <summary>
        /// The label is escaped with SecurityElement.Escape; the opening and closing tags come from
        /// the virtual methods, so a NotPair writes its own element name.
        /// </summary>
        public string make_xml_string()
        {
            string text = "";
            text += this.draw_class_name_begin();
            text += "<Label>";
            text += System.Security.SecurityElement.Escape(this.label);
            text += "</Label>";
            text += "<WEIGHT>";
            text += this.weight.ToString();
            text += "</WEIGHT>";
            foreach(Assignment item in assignments)
            {
                text += item.make_xml_string();
            }
            
            text += this.draw_class_name_end();
            return text;
        }
        public virtual string draw_class_name_begin()
        {

           
            string text = "<Pair>\r\n ";
            return text;
        }
        public virtual string draw_class_name_end()
        {


            string text = "</Pair>\r\n";
            return text;
        }
    }

    /// <summary>
    /// Forbidding rule: the trigger and all partners must not all hold on the same day. Its
    /// draw_soft_constraint, get_function_values and draw_constraint hide Pair's with new, so which
    /// version runs depends on the static type of the reference; EmployeePairings keeps NotPair
    /// objects in their own typed list, so its loops reach these versions.
    /// </summary>
    public class NotPair:Pair
    {
        /// <summary>
        /// Picks the day as Pair does, but the term is $And of trigger and partners, true when the
        /// forbidden combination occurs.
        /// </summary>
        public new string draw_soft_constraint(SchedulingPeriod sp, int W, int person, int D, ref int i1,ref int i2, ref int i3)
        {

            string text = "";

            if (this.weight <= 0)
                return text;
            if (sp.get_person_n(assignments[0].employee_id) != person)
                return text;

            List<int> day_list = sp.get_days_list(this.assignments[0].daytype_id);

            foreach (int i in day_list)
            {
              
                bool b = true;
                for (int j = 1; j < assignments.Count; ++j)
                {
                    b &= assignments[j].day_check(sp,i);
                }
                if (b &&  i == D)
                {
                        if (i3 != 0) text += ",";
                        text += "$And(";
                        text += this.assignments[0].draw_constraint(sp, i);
                        for (int j = 1; j < assignments.Count; ++j)
                        {
                            text += ",";
                            text += assignments[j].draw_constraint_pairs(sp, assignments[0].shift_id, i);

                        }
                        text += ")";
                        ++i3;
                        break;
                    
                }
            }
            return text;
        }
        /// <summary>
        /// On valid days "×" when the trigger and all partners hold and "○" otherwise; blanks fill
        /// the other indexes, with the same day-to-index alignment as Pair.
        /// </summary>
        public new List<string> get_function_values(SchedulingPeriod sp,Solution sn)
        {
            List<string> list = new List<string>();
            List<int> day_list = sp.get_days_list(this.assignments[0].daytype_id);

            int nof = 0;
            foreach (int i in day_list)
            {
                bool b = true;
                for (int j = 1; j < assignments.Count; ++j)
                {
                    b &= assignments[j].day_check(sp, i);
                }
                if (b == false)
                {
                    continue;
                }
                while (nof < i)
                {
                    list.Add("");
                    ++nof;
                }


                bool b1 = this.assignments[0].constraint_function(sp, sn, i);


                for (int j = 1; j < assignments.Count; ++j)
                {
                    b1 &= assignments[j].constraint_function_pairs(sp, sn, assignments[0].shift_id, i);
                }
                if (b1)
                {
                    list.Add("×");

                }
                else
                    list.Add("○");
                
                ++nof;
            }

            while (list.Count < sp.get_days())
                list.Add("");
            return list;
        }
        /// <summary>
        /// The text starts with a //NotPair line even when the weight is positive and nothing else
        /// is written.
        /// </summary>
        public new string draw_constraint(SchedulingPeriod sp)
        {

            string text = "//NotPair\r\n";
            if (this.weight > 0) return text;


            List<int> day_list = sp.get_days_list(this.assignments[0].daytype_id);

            foreach (int i in day_list)
            {
                
                bool b = true;
                for (int j = 1; j < assignments.Count; ++j)
                {
                    b &= assignments[j].day_check(sp, i);
                }
                if (b)
                {
                    
                        // One $Inv($And(...)) line for each valid day.
                        text += "$Inv($And(";
                        text += this.assignments[0].draw_constraint(sp, i);
                        for (int j = 1; j < assignments.Count; ++j)
                        {
                            text += ",";
                            text += assignments[j].draw_constraint_pairs(sp, assignments[0].shift_id, i);

                        }
                        text += "));//Pair Constraint\r\n";
                    
                }
            }
            return text;
        }
        /// <summary>
        /// These override rather than hide, so the inherited make_xml_string writes NotPair tags.
        /// </summary>
        public override string draw_class_name_begin()
        {


            string text = "<NotPair>\r\n";
            return text;
        }
        public override string draw_class_name_end()
        {


            string text = "</NotPair>\r\n";
            return text;
        }

    }
   
    /// <summary>
    /// Keeps Pairs and NotPairs apart; add_pair sorts them by runtime type.
    /// </summary>
    public class EmployeePairings
    {
        private List<Pair> pairs = new List<Pair>();
        private List<NotPair> notpairs = new List<NotPair>();
        /// <summary>
        /// i3 is shared by every rule, so the commas also separate terms from different pairs.
        /// </summary>
        public string draw_soft_constraint(SchedulingPeriod sp, int W, int person, int day, ref int i1,ref int i2, ref int i3)
        {
            string text = "";
            
            foreach (Pair p in pairs)
            {

                text += p.draw_soft_constraint(sp,W, person, day,ref i1, ref i2, ref i3);
                
            }

            foreach (NotPair p in notpairs)
            {
                text += p.draw_soft_constraint(sp,W, person, day,ref i1, ref i2, ref i3);

            }
            return text;
        }

        /// <summary>
        /// Collects the distinct non-zero weights of both lists into the caller's list.
        /// </summary>
        public void scan_weights(ref List<int> weight_list)
        {
            foreach (Pair p in pairs)
            {
                p.scan_weights(ref weight_list);
            }
            foreach (NotPair p in notpairs)
            {
                p.scan_weights(ref weight_list);
            }
        }
          
        /// <summary>
        /// Labels are compared exactly; the first match wins, pairs before notpairs, and null comes
        /// back when no label matches.
        /// </summary>
        public List<string> get_function_values(string target_comment, SchedulingPeriod sp, Solution sn)
        {
            foreach (Pair p in pairs)
            {
                if (p.label == target_comment)
                    return p.get_function_values(sp,sn);
            }
            foreach (NotPair p in notpairs)
            {
                if (p.label == target_comment)
                    return p.get_function_values(sp,sn);
            }
            return null;
        }
        /// <summary>
        /// Same search as get_function_values, reporting only whether the label exists.
        /// </summary>
        public bool is_EmployeePairings_function(string target_command)
        {
            foreach (Pair p in pairs)
            {
                if (p.label == target_command)
                    return true;
            }
            foreach (NotPair p in notpairs)
            {
                if (p.label == target_command)
                    return true;
            }
            return false;
        }
    
        /// <summary>
        /// Appends every label to the caller's list, pairs first, duplicates included.
        /// </summary>
        public void get_column_function_strings(ref List<string> covers)
        {
            foreach (Pair p in pairs)
            {
                {
                    covers.Add(p.label );
                   
                }
            }
            foreach (NotPair p in notpairs)
            {
                {
                    covers.Add(p.label);

                }
            }
        }
        /// <summary>
        /// Concatenates hard rules; each NotPair adds its //NotPair header line.
        /// </summary>
        public string draw_constraint(SchedulingPeriod sp)
        {

            string text = "";
            
            
            foreach (Pair p in pairs)
            {

                text += p.draw_constraint(sp);
            }
            foreach (NotPair p in notpairs)
            {

                text += p.draw_constraint(sp);
            }

          
            return text;
        }
        public List<Pair> get_pairs()
        {
            return pairs;
        }
        public List<NotPair> get_notpairs()
        {
            return notpairs;
        }
        private bool has_pair()
        {
            if (this.pairs.Count >=1)
            return true;
            else return false;
        }
        private bool has_notpair()
        {
            if (this.notpairs.Count >= 1)
                return true;
            else return false;
        }
        /// <summary>
        /// A NotPair passed as a Pair still goes to notpairs, so the loops reach its hiding
        /// methods.
        /// </summary>
        public void add_pair(Pair p)
        {
            if (p is NotPair)
            {
                NotPair np = (NotPair)p;
                notpairs.Add(np);
            }
            else
            {
                pairs.Add(p);
            }
           
            
        }

        /// <summary>
        /// Returns an empty string when both lists are empty, so no empty EmployeePairings element
        /// is written.
        /// </summary>
        public string make_xml_string()
        {

            if (this.has_pair() == false && this.has_notpair() == false)
            {
               
                return "";
            }
            string text = "<EmployeePairings>\r\n";
            
         
            foreach (Pair p in pairs)
            {
                text += p.make_xml_string();
            }
            foreach (NotPair p in notpairs)
            {
                text += p.make_xml_string();
            }
            text += "</EmployeePairings>\r\n";
            return text;
        }

        /// <summary>
        /// Parses Pair and NotPair children with sp for shift lookup; other children are ignored.
        /// </summary>
        public void make_class(System.Xml.XmlNode root, SchedulingPeriod sp)
        {

            foreach (System.Xml.XmlNode child in root.ChildNodes)
            {
                string text3 = child.Name;
                if (text3 == "Pair")
                {
                    Pair p = new Pair();
                    p.make_class(child, sp);
                    this.add_pair(p);
                }
                else if (text3 == "NotPair")
                {
                    NotPair p = new NotPair();
                    p.make_class(child, sp);
                    this.add_pair(p);

                }
                

            }
        }
    }
}
