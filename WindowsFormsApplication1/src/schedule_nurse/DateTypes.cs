/*
 * Holds an in-memory scheduling model read from XML: groups of day types, day types, static
 * per-day shift restrictions, contracts with workload and sequence limits, employees with up to
 * four skill sets, and fixed shift assignments per employee. Each collection fills itself from an
 * XmlNode through make_class, which builds one child object per child node and lets that child
 * parse its own subtree, and writes itself back through make_xml_string by joining its children's
 * text inside a wrapper element. Lookups by id scan the lists in order and return the first hit or
 * a null or false result. Queries take a SchedulingPeriod and ask it to turn dates into day
 * numbers, shift ids into shift numbers and ids into contracts, and the draw_ methods build
 * constraint text per person and day. Employee person numbers are given out in load order and must
 * equal list positions, because several methods index the employee list by person number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace schedule_nurse
{
    public class DateTypesGroups
    {
        /// <summary>
        /// Kept in load order; lookups below scan it from the front, so when two groups share an id
        /// the earlier one answers daytype_match.
        /// </summary>
        List<DateTypesGroup> array = new List<DateTypesGroup>();
        /// <summary>
        /// Appends at most count ids, in list order, to the caller's list without clearing it. The
        /// counter keeps rising past the limit, so with count 2 and five groups only the first two
        /// ids are added. The default of 10000 acts as no limit for normal input.
        /// </summary>
        public void get_ids(ref List<string> ids, int count = 10000)
        {
            int c = 0;
            foreach(DateTypesGroup code2 in array)
            {
                if (c++ < count)
                {
                    ids.Add(code2.id);
                }
            }
        }
        /// <summary>
        /// Every group whose id matches adds its dates to Dates, so duplicate ids each contribute.
        /// The caller's list is appended to, not replaced.
        /// </summary>
        public void get_dates(SchedulingPeriod sp, string id, ref List<Date> Dates)
        {
            foreach (DateTypesGroup code2 in array)
            {
                if (code2.id == id)
                {
                    code2.get_dates(sp, ref Dates);
                }
            }
        }
        /// <summary>
        /// The first group with the requested id decides the answer: its dates are turned into day
        /// numbers through sp.day_selection, and the result is true if any equals day. Later groups
        /// with the same id are never checked, and an unknown id gives false.
        /// </summary>
        public bool daytype_match(SchedulingPeriod sp, string target_id, int day)
        {
            foreach (DateTypesGroup code2 in array)
            {
                if(code2.id == target_id)
                {
                    // A fresh list per call keeps dates from earlier calls out of the comparison.
                    List<Date> Dates = new List<Date>();
                    code2.get_dates(sp, ref Dates);
                    foreach(Date date2 in Dates)
                    {
                        if(sp.day_selection(date2) == day)
                        {
                            return true;
                        }
                    }
                    // Reached when the matching group has no date on this day; returning here
                    // stops the search from trying other groups with the same id.
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the live list, so callers that add or remove items change this collection
        /// directly.
        /// </summary>
        public List<DateTypesGroup> get_list()
        {
            return this.array;
        }

        public void add_datetype(DateTypesGroup dg)
        {
            this.array.Add(dg);
        }

        /// <summary>
        /// The output is the wrapper element around each group's own XML text in list order; an
        /// empty list still yields the opening and closing tags.
        /// </summary>
        public string make_xml_string()
        {
            string result = "<DateTypesGroups>\r\n";
            foreach(DateTypesGroup code2 in this.array)
            {
                result += code2.make_xml_string();
            }
            result += "</DateTypesGroups>\r\n";
            return result;
        }

        /// <summary>
        /// Only child elements named DateTypesGroup are read; other nodes, such as comments or
        /// differently named elements, are skipped.
        /// </summary>
        public void make_class(XmlNode node)
        {
            foreach (XmlNode code2 in node.ChildNodes)
            {
                if (code2.Name == "DateTypesGroup")
                {
                    DateTypesGroup newrow = new DateTypesGroup();
                    // The new group is added to the list before it is filled, so it is present
                    // even if its own parsing stops early.
                    this.add_datetype(newrow);
                    newrow.make_class(code2);
                }
            }
        }
    }

    public class DateTypes
    {
        /// <summary>
        /// Day types in load order; has_entry, daytype_match and get_contract all stop at the first
        /// id match.
        /// </summary>
        List<DateType> array = new List<DateType>();

        public void get_ids(ref List<string> ids)
        {
            foreach (DateType code2 in this.array)
            {
                ids.Add(code2.id);
            }
        }
        /// <summary>
        /// The sp argument is not passed on: DateType.get_dates takes only the target list. Every
        /// day type with a matching id appends its dates.
        /// </summary>
        public void get_dates(SchedulingPeriod sp, string id, ref List<Date> Dates)
        {
            foreach (DateType code2 in array)
            {
                if (code2.id == id)
                {
                    code2.get_dates(ref Dates);
                }
            }
        }

        /// <summary>
        /// Answers whether the day type with this id covers the given day number. The has_entry
        /// pass returns false early for unknown ids; otherwise the first matching DateType decides
        /// through its own daytype_match.
        /// </summary>
        public bool daytype_match(SchedulingPeriod sp, string target_id, int day)
        {
            if (!has_entry(target_id))
            {
                return false;
            }
            foreach (DateType code2 in array)
            {
                if (code2.id == target_id)
                {
                    return code2.daytype_match(sp, day);
                }
            }
            return false;
        }

        public bool has_entry(string target_id)
        {
            foreach (DateType code2 in this.array)
            {
                if (code2.id == target_id)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Wraps each day type's XML text in order; an empty list still produces the two wrapper
        /// tags.
        /// </summary>
        public string make_xml_string()
        {
            string result = "<DateTypes>\r\n";
            foreach (DateType code2 in this.array)
            {
                result += code2.make_xml_string();
            }
            result += "</DateTypes>\r\n";
            return result;
        }

        public void add_datetype(DateType s)
        {
            this.array.Add(s);
        }

        public List<DateType> get_datetypes()
        {
            return this.array;
        }

        /// <summary>
        /// Unlike DateTypesGroups.make_class there is no element-name filter: every child node,
        /// including comments or whitespace nodes if the document keeps them, becomes a DateType.
        /// </summary>
        public void make_class(XmlNode node)
        {
            foreach (XmlNode code2 in node.ChildNodes)
            {
                DateType dt1 = new DateType();
                dt1.make_class(code2);
                this.add_datetype(dt1);
            }
        }

        /// <summary>
        /// Returns the first DateType with the requested id, or null when none matches; callers
        /// must check for null.
        /// </summary>
        public DateType get_contract(string target_id)
        {
            foreach (DateType code2 in this.array)
            {
                if (code2.id == target_id)
                {
                    return code2;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Restricts which shifts a person may take on particular days: each DayConstraint pairs a
    /// day-type id with a list of allowed shift ids, and the first constraint whose day type covers
    /// a day supplies that day's shift numbers.
    /// </summary>
    public class StaticContract
    {
        public string id;
        public List<DayConstraint> constraints = new List<DayConstraint>();
        /// <summary>
        /// One rule of a static contract: the day type it applies to, the shift ids it allows, and
        /// a free-text comment, all read from and written to the same element names so the XML
        /// round-trips.
        /// </summary>
        public class DayConstraint
        {
            public string daytype_id;
            /// <summary>
            /// Shift ids as written in the XML; empty entries are kept here and only skipped when
            /// converted to shift numbers.
            /// </summary>
            public List<string> strings = new List<string>();
            public string comment;
            /// <summary>
            /// Replaces the list by reference, so the caller's list becomes this object's list and
            /// later changes to it are shared.
            /// </summary>
            public void set_strings(List<string> s)
            {
                this.strings = s;
            }
            /// <summary>
            /// Turns each non-empty shift id into its shift number through sp.get_shift_n, keeping
            /// the order of the strings. For strings {"D", "", "N"} two numbers are returned, one
            /// for D and one for N. An empty strings list yields an empty, non-null list.
            /// </summary>
            public List<int> get_available_shift_ns(SchedulingPeriod sp)
            {
                List<int> shift_ns = new List<int>();
                foreach (string shift_id in this.strings)
                {
                    if (shift_id.Length == 0)
                    {
                        continue;
                    }
                    int shift_n = sp.get_shift_n(shift_id);
                    shift_ns.Add(shift_n);
                }
                return shift_ns;
            }

            /// <summary>
            /// A constraint without a day-type id applies to every day. Otherwise the whole
            /// daytype_id text is handed to sp.daytype_match together with the day number, and that
            /// call decides.
            /// </summary>
            public bool match(SchedulingPeriod sp, int day)
            {
                if (this.daytype_id == null)
                {
                    return true;
                }
                char[] charseparator = new char[] { ',', '|', ' ', '　' };
                if(this.daytype_id.Split(charseparator).Length == 0)
                {
                    return true;
                }
                return sp.daytype_match(this.daytype_id, day);
            }
            /// <summary>
            /// DAY_CONSTRAINT may occur many times and each adds one shift id; repeated DAYTYPE_ID
            /// or COMMENT elements overwrite, so the last one wins.
            /// </summary>
            public void make_class(XmlNode node)
            {
                foreach (XmlNode node2 in node.ChildNodes)
                {
                    if (node2.Name == "DAY_CONSTRAINT")
                    {
                        this.strings.Add(node2.InnerText);
                    }else if (node2.Name == "DAYTYPE_ID")
                    {
                        this.daytype_id = node2.InnerText;
                    }else if (node2.Name == "COMMENT")
                    {
                        this.comment = node2.InnerText;
                    }
                }
            }

            /// <summary>
            /// Writes a single line with no line breaks: the day-type id, one DAY_CONSTRAINT per
            /// stored string including empty ones, then the comment. Null fields become empty
            /// elements because concatenating null adds nothing.
            /// </summary>
            public string make_xml_string()
            {
                string result = "";
                result += "<DayConstraint>";
                result += "<DAYTYPE_ID>";
                result += this.daytype_id;
                result += "</DAYTYPE_ID>";
                foreach (string str in this.strings)
                {
                    result += "<DAY_CONSTRAINT>";
                    result += str;
                    result += "</DAY_CONSTRAINT>";
                }
                result += "<COMMENT>";
                result += this.comment;
                result += "</COMMENT>";
                result += "</DayConstraint>";
                return result;
            }
        }

        /// <summary>
        /// The node must carry an ID attribute; if it is absent the indexer yields null and reading
        /// Value throws. Only DayConstraint children are kept, in document order.
        /// </summary>
        public void make_class(XmlNode node)
        {
            this.id = node.Attributes["ID"].Value;
            foreach (XmlNode node2 in node.ChildNodes)
            {
                if (node2.Name == "DayConstraint")
                {
                    DayConstraint dc = new DayConstraint();
                    dc.make_class(node2);
                    this.add(dc);
                }
            }
        }

        public List<DayConstraint> get_dayconstraints()
        {
            return this.constraints;
        }

        /// <summary>
        /// Constraints are tried in list order and the first whose match succeeds supplies the
        /// result, so order in the XML sets priority. Null means no constraint covers this day;
        /// Employee.draw_day_entries treats null differently from an empty list.
        /// </summary>
        public List<int> get_available_shift_ns(SchedulingPeriod sp, int day)
        {
            foreach (DayConstraint code2 in this.constraints)
            {
                if (code2.match(sp, day))
                {
                    List<int> shift_ns = code2.get_available_shift_ns(sp);
                    return shift_ns;
                }
            }
            return null;
        }

        public void add(DayConstraint d)
        {
            this.constraints.Add(d);
        }
        /// <summary>
        /// True as soon as at least one DayConstraint has been added; nothing checks their
        /// contents.
        /// </summary>
        public bool has_constraint()
        {
            if (this.constraints.Count != 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Returns an empty string for a contract without an id or without constraints, so such
        /// contracts vanish from the written XML instead of producing an element that could not be
        /// read back with an ID.
        /// </summary>
        public string make_xml_string()
        {
            if(this.id == null)
            {
                return "";
            }
            if (this.constraints == null)
            {
                return "";
            }
            if (this.id.Length == 0)
            {
                return "";
            }
            if (this.constraints.Count == 0)
            {
                return "";
            }
            string result = "<StaticContract ID=\"";
            result += id;
            result += "\">\r\n";
            foreach (DayConstraint str in this.constraints)
            {
                result += str.make_xml_string();
            }
            result += "</StaticContract>\r\n";
            return result;
        }

    }

    /// <summary>
    /// All static contracts in load order; lookups by id return the first match.
    /// </summary>
    public class StaticContracts
    {
        private List<StaticContract> array = new List<StaticContract>();
        /// <summary>
        /// Looks up the first static contract with the given id and asks it for the allowed shift
        /// numbers on that day. Null comes back both for an unknown id and for a day no constraint
        /// covers.
        /// </summary>
        public List<int> get_available_shift_ns(SchedulingPeriod sp, string target_id, int day)
        {
            foreach (StaticContract code2 in this.array)
            {
                if (code2.id == target_id)
                {
                    return code2.get_available_shift_ns(sp, day);
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the ids in list order, with duplicates kept, as a new list the caller may change
        /// freely.
        /// </summary>
        public List<string> get_static_contracts_strings()
        {
            List<string> ss = new List<string>();
            foreach (StaticContract code2 in this.array)
            {
                ss.Add(code2.id);
            }
            return ss;
        }

        /// <summary>
        /// An empty collection writes nothing at all, not even the wrapper element. A non-empty one
        /// may still write an empty wrapper if every contract's own make_xml_string returns an
        /// empty string.
        /// </summary>
        public string make_xml_string()
        {
            if (!has_constraint())
            {
                return "";
            }
            string result = "<StaticContracts>\r\n";
            foreach (StaticContract code2 in this.array)
            {
                result += code2.make_xml_string();
            }
            result += "</StaticContracts>\r\n";
            return result;
        }

        public void add_contract(StaticContract s)
        {
            this.array.Add(s);
        }
        public bool has_constraint()
        {
            if (this.array.Count != 0)
            {
                return true;
            }
            return false;
        }
        public List<StaticContract> get_contracts()
        {
            return this.array;
        }

        /// <summary>
        /// Every child node is parsed as a StaticContract without checking its name, so each child
        /// must carry an ID attribute.
        /// </summary>
        public void make_class(XmlNode node)
        {
            foreach (XmlNode code2 in node.ChildNodes)
            {
                StaticContract dc1 = new StaticContract();
                dc1.make_class(code2);
                this.add_contract(dc1);
            }
        }

        public StaticContract get_contract(string target_id)
        {
            foreach (StaticContract code2 in this.array)
            {
                if (code2.id == target_id)
                {
                    return code2;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// One work contract: optional patterns, a workload, the set of allowed shift ids, per-shift
    /// limits on total and consecutive counts, and a minimum rest time. Most pattern queries are
    /// passed straight to the Patterns object.
    /// </summary>
    public class Contract
    {
        public string id;
        private string label;
        public Patterns patterns;

        public Workload workload;
        /// <summary>
        /// SortedSet keeps the allowed shift ids unique and ordered; make_class always adds "Y"
        /// when a ValidShifts element is present.
        /// </summary>
        public SortedSet<string> shift_set = new SortedSet<string>();
        /// <summary>
        /// The three dictionaries are keyed by shift id and map to the value read from the matching
        /// MaxTot, MaxSeq or MinSeq element; a later element for the same shift overwrites the
        /// earlier value.
        /// </summary>
        public Dictionary<string, int> maxtot = new Dictionary<string, int>();
        public Dictionary<string, int> maxseq = new Dictionary<string, int>();
        public Dictionary<string, int> minseq = new Dictionary<string, int>();
        /// <summary>
        /// -1 marks that no MinRestTime element was read.
        /// </summary>
        public int min_rest_time = -1;
        public Patterns get_patterns()
        {
            return this.patterns;
        }
        public void set_patterns(Patterns s)
        {
            this.patterns = s;
        }
        /// <summary>
        /// This overload calls patterns without a null check, so it needs a contract that has a
        /// Patterns element; the SortedSet overload below silently skips such contracts.
        /// </summary>
        public void scan_weights(ref List<int> weight_list)
        {
            this.patterns.scan_weights(ref weight_list);
        }
        public void scan_weights(SortedSet<double> weight_set)
        {
            if (this.patterns != null)
            {
                this.patterns.scan_weights(weight_set);
            }
        }


        public bool has_this_match(Match_ match)
        {
            return this.patterns.has_this_match(match);
        }
        public Match_ get_patterns(string comment)
        {
            return this.patterns.get_patterns(comment);
        }
        public void get_pattern_comments(ref List<string> pattern_comments)
        {
            this.patterns.get_pattern_comments(ref pattern_comments);
        }

        public string make_xml_string()
        {
            string result = "<Contract ID=\"" + id;
            result += "\">\r\n";
            if (this.patterns != null)
            {
                result += patterns.make_xml_string();
            }
            result += "</Contract>\r\n";
            return result;
        }

        /// <summary>
        /// Reads the contract id from the raw outer XML text rather than from the attribute
        /// collection. The regex finds the first text of the form Contract ID="..." up to a closing
        /// quote before a space; only the first match is used. Then each child element fills one
        /// part of the contract.
        /// </summary>
        public void make_class(XmlNode node, SchedulingPeriod sp)
        {
            foreach (System.Text.RegularExpressions.Match match2 in System.Text.RegularExpressions.Regex.Matches(node.OuterXml, "Contract ID=\"[^ ]+\""))
            {
                // Trim strips only quote characters at either end; since the match begins with C,
                // this removes just the closing quote.
                this.id = match2.Value.Trim(new char[] { '"' });
                // Thirteen is the length of the prefix Contract ID=" (eight letters, a space, ID,
                // the equals sign and the opening quote). For the match Contract ID="C1" the steps
                // give Contract ID="C1, then C1.
                this.id = id.Substring(13).Trim();

                break;
            }
            // The parsed id is passed through Gloval.get_contract and its result becomes the
            // stored id; Employee.make_class passes ContractID text through the same call, so ids
            // on both sides are produced alike.
            this.id = Gloval.get_contract(this.id);

            foreach (XmlNode node2 in node.ChildNodes)
            {
                if (node2.Name == "Patterns")
                {
                    this.patterns = new Patterns();
                    this.patterns.make_class(node2, sp);
                }
                else if (node2.Name == "Label")
                {
                    this.label = node2.InnerText;
                }
                else if (node2.Name == "Workload")
                {
                    this.workload = new Workload();
                    this.workload.make_class(node2);
                } else if (node2.Name == "Conditional")
                {
                    // A Conditional element is refused by throwing, which stops loading of this
                    // contract and of the whole Contracts list above it unless a caller catches
                    // the exception.
                    throw new FormatException();
                }
                else if (node2.Name == "MinRestTime")
                {
                    // Convert.ToInt32 throws on non-numeric text, so a malformed MinRestTime
                    // aborts loading.
                    this.min_rest_time = Convert.ToInt32(node2.InnerText);
                }else if (node2.Name == "MinSeq")
                {
                    // Attributes are found by searching the outer XML text: IndexOf gives the
                    // position of value=, adding 7 skips those six characters and the opening
                    // double quote, and the next double quote ends the value. For <MinSeq
                    // value="3" shift="N"/> this stores minseq["N"] = 3. Attribute order does not
                    // matter, but values must be in double quotes.
                    string str = node2.OuterXml;

                    int index = str.IndexOf("value=");
                    index = index + 7;
                    int index2 = str.IndexOf("\"", index);
                    int value = Convert.ToInt32(str.Substring(index, index2 - index));
                    index = str.IndexOf("shift=");
                    index = index + 7;
                    index2 = str.IndexOf("\"", index);
                    string shift = str.Substring(index, index2 - index);
                    this.minseq[shift] = value;
                }else if (node2.Name == "MaxSeq")
                {
                    // Same text search as MinSeq: for <MaxSeq value="5" shift="D"/> the value text
                    // is 5 and the shift text is D, giving maxseq["D"] = 5.
                    string level1 = node2.OuterXml;

                    int index = level1.IndexOf("value=");
                    index = index + 7;
                    int index2 = level1.IndexOf("\"", index);
                    int value = Convert.ToInt32(level1.Substring(index, index2 - index));
                    index = level1.IndexOf("shift=");
                    index = index + 7;
                    index2 = level1.IndexOf("\"", index);
                    string shift = level1.Substring(index, index2 - index);
                    this.maxseq[shift] = value;
                }else if (node2.Name == "ValidShifts")
                {
                    // Takes the text between the first two double quotes in the element, whatever
                    // the attribute is called, and splits it on commas. Empty pieces are skipped,
                    // so <ValidShifts shift="D,N,"/> adds D and N, and then Y is added as well,
                    // giving {D, N, Y}.
                    string level1 = node2.OuterXml;
                    int index2 = level1.IndexOf("\"");
                    index2++;
                    int index3 = level1.IndexOf("\"", index2);
                    char[] separator = new char[] { ',' };
                    foreach(string str2 in level1.Substring(index2, index3 - index2).Split(separator))
                    {
                        if (str2.Length >= 1)
                        {
                            this.shift_set.Add(str2);
                        }
                    }
                    this.shift_set.Add("Y");
                }
                else if (node2.Name == "MaxTot")
                {
                    // Same value and shift search as MinSeq; for <MaxTot value="20" shift="N"/>
                    // this stores maxtot["N"] = 20.
                    string str2 = node2.OuterXml;

                    int index = str2.IndexOf("value=");
                    index = index + 7;
                    int index2 = str2.IndexOf("\"", index);
                    int value = Convert.ToInt32(str2.Substring(index, index2 - index));
                    index = str2.IndexOf("shift=");
                    index = index + 7;
                    index2 = str2.IndexOf("\"", index);
                    string shift = str2.Substring(index, index2 - index);
                    this.maxtot[shift] = value;
                }
            }
        }
        /// <summary>
        /// Passes the shared counters i1, i2 and i3 by reference so the pattern code can continue
        /// numbering across calls; needs patterns to be non-null.
        /// </summary>
        public string draw_soft_constraint(SchedulingPeriod sp, int W, int person, int day, ref int i1, ref int i2, ref int i3)
        {
            return this.patterns.draw_soft_constraint(sp, W, person, day, ref i1, ref i2, ref i3);
   
        }

        /// <summary>
        /// Builds the hard-constraint text for one person number from this contract's patterns;
        /// needs patterns to be non-null.
        /// </summary>
        public string draw_constraint(SchedulingPeriod sp, int person)
        {
            return this.patterns.draw_constraint(sp, person);
        }
  
    }

    /// <summary>
    /// One workload time unit: optional minimum and maximum counts and a region given by start and
    /// end numbers.
    /// </summary>
    public class Timeunit
    {
        public Min min;
        public Max max;
        private Date start_date;
        private Date end_date;
        private string shiftgroup;
        /// <summary>
        /// -1 means the matching RegionStart or RegionEnd element was not present.
        /// </summary>
        private int region_start = -1;
        private int region_end = -1;
        /// <summary>
        /// Unknown child elements are ignored; Min and Max objects exist only when their elements
        /// appear, so readers must check them for null.
        /// </summary>
        public void make_class(XmlNode node)
        {
            foreach (XmlNode node2 in node.ChildNodes)
            {
                if (node2.Name == "Min")
                {
                    this.min = new Min();
                    this.min.make_class(node2);
                }
                else if (node2.Name == "Max")
                {
                    this.max = new Max();
                    this.max.make_class(node2);
                }else if (node2.Name == "RegionStart")
                {
                    this.region_start = Convert.ToInt32(node2.InnerText);
                }
                else if (node2.Name == "RegionEnd")
                {
                    this.region_end = Convert.ToInt32(node2.InnerText);
                }

            }
        }
    }

    /// <summary>
    /// Workload time units in document order; get_min and get_max look only at the first two.
    /// </summary>
    public class Workload
    {
        private List<Timeunit> array = new List<Timeunit>();
        public void add_timeunit(Timeunit s)
        {
            this.array.Add(s);
        }

        /// <summary>
        /// Returns the first time unit's minimum if it has one, else the second unit's minimum,
        /// else 0. With units [no Min, Min count 4] the result is 4; with no units it is 0.
        /// </summary>
        public int get_min()
        {
            if(array.Count >= 1)
            {
                if (array[0].min != null)
                {
                    return array[0].min.count;
                }
            }
            if(array.Count >= 2)
            {
                if(array[1].min != null)
                {
                    return array[1].min.count;
                }
            }
            return 0;
        }

        /// <summary>
        /// Same fallback as get_min for maximums: first unit's Max, then the second unit's, then 0,
        /// so 0 also stands for no maximum given.
        /// </summary>
        public int get_max()
        {
            if (array.Count >= 1)
            {
                if(array[0].max != null)
                {
                    return array[0].max.count;
                }
            }
            if(array.Count >= 2)
            {
                if (array[1].max != null)
                {
                    return array[1].max.count;
                }
            }
            return 0;
        }

        /// <summary>
        /// Each child node becomes a Timeunit without checking its name.
        /// </summary>
        public void make_class(XmlNode node)
        {
            foreach (XmlNode node2 in node.ChildNodes)
            {
                Timeunit dc1 = new Timeunit();
                dc1.make_class(node2);
                this.add_timeunit(dc1);
            }
        }
    }

    public class Contracts
    {
        /// <summary>
        /// All contracts in load order; get_contract and get_patterns return the first hit.
        /// </summary>
        public List<Contract> array = new List<Contract>();
        public void scan_weights(ref List<int> weight_list)
        {
            foreach (Contract code2 in this.array)
            {
                code2.scan_weights(ref weight_list);
            }
        }

        /// <summary>
        /// Checks every contract carrying this id, not only the first, and returns true if any of
        /// them contains the match.
        /// </summary>
        public bool has_this_match(string contract_id, Match_ match)
        {
            foreach (Contract code2 in this.array)
            {
                if (code2.id == contract_id)
                {
                    if (code2.has_this_match(match))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Searches every contract in order regardless of id and returns the first pattern found
        /// for the comment, or null if none has it.
        /// </summary>
        public Match_ get_patterns(string comment)
        {
            foreach (Contract code2 in this.array)
            {
                Match_ pat2 = code2.get_patterns(comment);
                if (pat2 != null)
                {
                    return pat2;
                }
            }
            return null;
        }

        /// <summary>
        /// Writes each contract's text in order inside the wrapper; contracts without patterns
        /// produce just their opening and closing tags.
        /// </summary>
        public string make_xml_string()
        {
            string result = "<Contracts>\r\n";
            foreach (Contract code2 in this.array)
            {
                result += code2.make_xml_string();
            }
            result += "</Contracts>\r\n";
            return result;
        }
        public void add_contract(Contract s)
        {
            this.array.Add(s);
        }

        public List<string> get_pattern_contracts_string()
        {
            List<string> ss = new List<string>();
            foreach (Contract code2 in this.array)
            {
                ss.Add(code2.id);
            }
            return ss;
        }
        /// <summary>
        /// Collects pattern comments from all contracts into one list in contract order;
        /// get_pattern_comments on a contract without patterns would fail.
        /// </summary>
        public List<string> get_pattern_comments()
        {
            List<string> ss = new List<string>();
            foreach (Contract code2 in this.array)
            {
                code2.get_pattern_comments(ref ss);
            }
            return ss;
        }

        public List<Contract> get_contracts()
        {
            return this.array;
        }

        /// <summary>
        /// Every child node is parsed as a Contract without checking its name; sp is handed to the
        /// Patterns parser.
        /// </summary>
        public void make_class(XmlNode node, SchedulingPeriod sp)
        {
            foreach (XmlNode node2 in node.ChildNodes)
            {
                Contract dc1 = new Contract();
                dc1.make_class(node2, sp);
                this.add_contract(dc1);
            }
        }

        public Contract get_contract(string target_id)
        {
            foreach (Contract code2 in this.array)
            {
                if (code2.id == target_id)
                {
                    return code2;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// One staff member: ids for a contract and a static constraint, a display name, up to four
    /// skill sets and a person number that must equal this employee's position in the Employees
    /// list.
    /// </summary>
    public class Employee
    {
        public string id;
        public string contract_id;

        public string static_constraint_id;

        public string name;
        /// <summary>
        /// Up to four skill sets, filled in the order Skills elements appear; has_skill tries them
        /// in that order and the first whose days cover a given day decides.
        /// </summary>
        Employee_Skills skills;
        Employee_Skills skills2;
        Employee_Skills skills3;
        Employee_Skills skills4;
        public int person_n;
        /// <summary>
        /// True only when the first skill set exists and lists more than one entry; the other three
        /// sets are not considered.
        /// </summary>
        public bool has_multiple_skills()
        {
            if (this.skills == null)
            {
                return false;
            }
            if(this.skills.array.Count > 1)
            {
                return true;
            }
            return false;
        }
        public bool has_this_match(SchedulingPeriod sp, Match_ match)
        {
            return sp.has_this_match(this.contract_id, match);
        }
        /// <summary>
        /// Maps one flat property index onto skill set and entry: i / 4 picks the set and i % 4 the
        /// entry inside it. For i = 5 that is the second set, entry 1. A missing set or too short a
        /// list gives an empty string.
        /// </summary>
        public string get_person_property(int i)
        {
            List<string> ss = get_skills(i / 4);
            if (ss == null)
            {
                return "";
            }
            if (ss.Count <= i%4)
            {
                return "";
            }
            return ss[i%4];
        }

        /// <summary>
        /// Index 0 to 3 selects skills to skills4; any other index and any missing set give null.
        /// </summary>
        public List<string> get_skills(int i)
        {
            if (i == 0)
            {
                if (this.skills == null)
                {
                    return null;
                }
                return this.skills.get_skills();
            }else if (i == 1)
            {
                if (this.skills2 == null)
                {
                    return null;
                }
                return this.skills2.get_skills();
            }else if (i == 2)
            {
                if (this.skills3 == null)
                {
                    return null;
                }
                return this.skills3.get_skills();
            }else if (i == 3)
            {
                if (this.skills4 == null)
                {
                    return null;
                }
                return this.skills4.get_skills();
            }
            return null;
        }
        /// <summary>
        /// Tries the skill sets in order and lets the first one whose day_match covers the day
        /// answer. A missing set stops the search with false, so a gap such as a null second set
        /// hides the third and fourth. If no set covers the day the result is false.
        /// </summary>
        public bool has_skill(SchedulingPeriod sp, string skill_id, int day)
        {
            if (this.skills == null)
            {
                return false;
            }
            if (this.skills.day_match(sp, day))
            {
                return this.skills.has_skill(sp, skill_id, day);
            }
            else
            {
                if (this.skills2 == null)
                {
                    return false;
                }
                if (this.skills2.day_match(sp, day))
                {
                    return skills2.has_skill(sp, skill_id, day);
                }
                else
                {
                    if (this.skills3 == null)
                    {
                        return false;
                    }
                    if (this.skills3.day_match(sp, day))
                    {
                        return skills3.has_skill(sp, skill_id, day);
                    }
                    else
                    {
                        if (this.skills4 == null)
                        {
                            return false;
                        }
                        if (this.skills4.day_match(sp, day))
                        {
                            return skills4.has_skill(sp, skill_id, day);
                        }
                    }
                }

            }
            return false;
        }

        /// <summary>
        /// Indexes outside 0 to 3 are ignored, so a fifth or later Skills element read by
        /// make_class is dropped.
        /// </summary>
        public void set_employee_skills(int n, Employee_Skills s)
        {
            switch (n)
            {
                case 0:
                    this.skills = s;
                    break;
                case 1:
                    this.skills2 = s;
                    break;
                case 2:
                    this.skills3 = s;
                    break;
                case 3:
                    this.skills4 = s;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Writes the id attribute, contract id, name if set, static constraint id if non-empty,
        /// and then only the first skill set; the other three sets are not written.
        /// </summary>
        public string make_xml_string()
        {
            string result = "<Employee ID=\"";
            result += id;
            result += "\">";
            result += "<ContractID>";
            result += contract_id;
            result += "</ContractID>";
            if (this.name != null)
            {
                result += "<Name>" + name + "</Name>";
            }
            if(this.static_constraint_id != null)
            {
                if (this.static_constraint_id.Length >= 1)
                {
                    result += "<StaticConstraintID>";
                    result += static_constraint_id;
                    result += "</StaticConstraintID>";
                }
            }

            if (this.skills != null)
            {
                result += skills.make_xml_string();
            }

            result += "</Employee>\r\n";
            return result;
        }

        /// <summary>
        /// Needs an ID attribute on the node. The counter n advances only for Skills elements, so
        /// the first goes to slot 0, the second to slot 1, and so on.
        /// </summary>
        public void make_class(XmlNode node)
        {
            this.id = node.Attributes["ID"].Value;
            int n = 0;
            foreach (XmlNode node2 in node.ChildNodes)
            {
                if (node2.Name == "ContractID")
                {
                    // The contract id passes through Gloval.get_contract, as the contract's own id
                    // does in Contract.make_class, so later lookups by contract_id find the
                    // matching Contract.
                    this.contract_id = Gloval.get_contract(node2.InnerText);
                }
                else if (node2.Name == "Name")
                {
                    this.name = node2.InnerText;
                }
                else if (node2.Name == "StaticConstraintID")
                {
                    this.static_constraint_id = node2.InnerText;
                }
                else if (node2.Name == "Skills")
                {
                    Employee_Skills es = new Employee_Skills();
                    es.make_class(node2);
                    this.set_employee_skills(n++, es);
                }
            }
        }

        /// <summary>
        /// The person number is fixed when the object is built; Employees.make_class passes the
        /// running position so it equals the list index.
        /// </summary>
        public Employee(int n)
        {
            this.person_n = n;
        }

        /// <summary>
        /// Selects the skill set by index 0 to 3 and returns its grid text, or an empty string when
        /// the index is out of range or the set is missing.
        /// </summary>
        public string get_string_for_datagridview(int n)
        {
            if (n == 0)
            {
                if (this.skills == null)
                {
                    return "";
                }
                return this.skills.get_string_for_datagridview();
            }else
            if (n == 1)
            {
                if (this.skills2 == null)
                {
                    return "";
                }
                return this.skills2.get_string_for_datagridview();
            }
            else
            if (n == 2)
            {
                if (this.skills3 == null)
                {
                    return "";
                }
                return this.skills3.get_string_for_datagridview();
            }else
            if (n == 3)
            {
                if (this.skills4 == null)
                {
                    return "";
                }
                return this.skills4.get_string_for_datagridview();
            }
            return "";
        }
        /// <summary>
        /// An employee without a contract id adds nothing. Otherwise the contract is fetched from
        /// sp and asked for soft-constraint text for this employee's own person number, not the
        /// person argument, which is only equal when callers index by list position.
        /// </summary>
        public string draw_soft_constraint(SchedulingPeriod sp, int W, int person, int day, ref int i1, ref int i2, ref int i3)
        {
            string result = "";
            if (this.contract_id == null)
            {
                return result;
            }
            if (this.contract_id.Length >= 1)
            {
                // sp.get_contract is expected to find the contract; a null result would make the
                // next line throw.
                Contract c1 = sp.get_contract(this.contract_id);
                result += c1.draw_soft_constraint(sp, W, this.person_n, day, ref i1, ref i2, ref i3);
            }
            return result;
        }

        /// <summary>
        /// Starts with a line of the form //name, then appends the contract's hard-constraint text
        /// for this person number; employees without a contract id produce only that line.
        /// </summary>
        public string draw_constraint(SchedulingPeriod sp)
        {
            string result = "//" + name + "\n";
            if (this.contract_id == null)
            {
                return result;
            }
            if (this.contract_id.Length >= 1)
            {
                Contract c1 = sp.get_contract(this.contract_id);
                result += c1.draw_constraint(sp, this.person_n);
            }
            return result;
        }


        /// <summary>
        /// Builds the per-day entries for this employee over days 0 to days - 1. On each day with
        /// fixed assignments, the plain shift assignments without weight for that day are written
        /// first, then the static-constraint entry for the day is written, whether or not a fixed
        /// assignment matched.
        /// </summary>
        public string draw_day_entries(SchedulingPeriod sp, int days, FixedAssignments f, ShiftTypes s)
        {
            string result = "";
            List<Assign> fs = new List<Assign>();
            if (f != null)
            {
                if (f.has_fixed_assign(this.id))
                {
                    fs = f.get_assign_list(this.id);
                }
            }
            // With assignments present, every assignment is checked on every day, so the work
            // grows as days times assignments.
            if (fs.Count != 0)
            {
                for (int i = 0; i < days; i++)
                {
                    foreach (Assign f1 in fs)
                    {
                        int day = f1.get_day(sp);
                        if (i == day)
                        {
                            // Weighted assignments and shift-group assignments are left out here;
                            // they are emitted through the soft-constraint and draw_constraint
                            // paths instead.
                            if (!f1.has_soft_constraint_or_has_shift_group_id(sp))
                            {
                                result += f1.draw_day_entry(sp, s, this.person_n);
                            }
                        }
                    }

                    // A null list means no static constraint applies to this day, and ShiftTypes
                    // gets an empty string instead of a shift number list.
                    List<int> ns = sp.get_available_shift_ns(this.static_constraint_id, i);
                    if(ns != null)
                    {
                        result += s.draw_day_entry(this.person_n, i, ns);
                    } else
                    {
                        result += s.draw_day_entry(this.person_n, i, "");
                    }
                }
            }
            else
            {
                // Without fixed assignments only the static-constraint entry is written for each
                // day, with the same null handling as above.
                for (int i = 0; i < days; i++)
                {
                    List<int> ns = sp.get_available_shift_ns(this.static_constraint_id, i);
                    
                    if (ns != null)
                    {
                        result += s.draw_day_entry(this.person_n, i, ns);
                    }
                    else
                    {
                        result += s.draw_day_entry(this.person_n, i, "");
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// A non-empty skill_id takes precedence and is checked only against the first skill set.
        /// Otherwise a non-empty skillgroup_id is resolved by asking sp for the persons in that
        /// group on this day and looking for this person number. An employee with no first skill
        /// set always gets false, even for a group query.
        /// </summary>
        public bool has_skill(SchedulingPeriod sp, string skill_id, string skillgroup_id, int day)
        {
            if (skills == null)
            {
                return false;
            }
            if (skill_id != null)
            {
                if (skill_id.Length >= 1)
                {
                    return this.skills.has_skill(sp, skill_id, day);
                }
            }
            if (skillgroup_id != null)
            {
                if (skillgroup_id.Length >= 1)
                {
                    List<int> persons = new List<int>();
                    sp.get_persons(skillgroup_id, day, ref persons);
                    foreach (int person in persons)
                    {
                        if (person == this.person_n)
                        {
                            return true;
                        }
                    }
                    return false;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// Employee list whose positions equal person numbers; the methods taking a person argument
    /// index the list directly and throw on out-of-range numbers.
    /// </summary>
    public class Employees
    {
        public List<Employee> array = new List<Employee>();
        /// <summary>
        /// The call goes to the employee at index person, which then uses its own person_n; both
        /// agree because make_class numbers employees by position.
        /// </summary>
        public string draw_soft_constraint(SchedulingPeriod sp, int W, int person, int day, ref int i1, ref int i2, ref int i3)
        {
            return this.array[person].draw_soft_constraint(sp, W, person, day, ref i1, ref i2, ref i3);
        }
        public bool person_has_this_match(SchedulingPeriod sp, int person, Match_ match)
        {
            return this.array[person].has_this_match(sp, match);
        }
        public bool has_skill(SchedulingPeriod sp, string skill_id, int person, int day)
        {
            if (this.array[person].has_skill(sp, skill_id, day))
            {
                return true;
            }
            return false;
        }

        public string make_xml_string()
        {
            string result = "<Employees>\r\n";
            foreach (Employee code2 in this.array)
            {
                result += code2.make_xml_string();
            }
            result += "</Employees>\r\n";
            return result;
        }
        public void add_employee(Employee s)
        {
            this.array.Add(s);
        }
        /// <summary>
        /// Same value as get_nof_employees: the count of loaded employees.
        /// </summary>
        public int get_persons()
        {
            return this.get_nof_employees();
        }
        public int get_nof_employees()
        {
            return this.array.Count;
        }

        public List<Employee> get_employees()
        {
            return this.array;
        }
        public List<string> get_employee_ids()
        {
            List<string> ss = new List<string>();
            foreach (Employee code2 in this.array)
            {
                ss.Add(code2.id);
            }
            return ss;
        }

        /// <summary>
        /// Returns one property per employee, in list order, using Employee.get_person_property;
        /// employees without that property contribute an empty string so positions stay aligned.
        /// </summary>
        public List<string> get_person_properties(int i)
        {
            List<string> ss = new List<string>();
            foreach (Employee code2 in this.array)
            {
                ss.Add(code2.get_person_property(i));
            }
            return ss;
        }

        /// <summary>
        /// Every child node becomes an Employee numbered by its position, starting at 0, which
        /// keeps person_n equal to the list index. A non-employee child node would still take a
        /// number and an index.
        /// </summary>
        public void make_class(XmlNode node)
        {
            XmlNodeList list = node.ChildNodes;
            int person_n = 0;

            foreach (XmlNode node2 in list)
            {
                Employee dc1 = new Employee(person_n++);
                dc1.make_class(node2);
                this.add_employee(dc1);
            }
        }

        /// <summary>
        /// Concatenates each employee's day entries in person-number order.
        /// </summary>
        public string draw_day_entries(SchedulingPeriod sp, int days, FixedAssignments f, ShiftTypes s)
        {
            string result = "";
            foreach (Employee code2 in this.array)
            {
                result += code2.draw_day_entries(sp, days, f, s);
            }
            return result;
        }

        /// <summary>
        /// Maps an employee id to its person number, taking the first match; an unknown id throws
        /// FormatException rather than returning a sentinel.
        /// </summary>
        public int get_person_n(string s)
        {
            foreach (Employee code2 in this.array)
            {
                if (code2.id == s)
                {
                    return code2.person_n;
                }
            }
            throw new FormatException();
        }

        public string draw_constraint(SchedulingPeriod sp)
        {
            string result = "";
            foreach (Employee code2 in this.array)
            {
                result += code2.draw_constraint(sp);
            }
            return result;
        }

        /// <summary>
        /// Indexes by person and asks whether that employee fits the skill or skill group on the
        /// day; see Employee.has_skill for which argument wins.
        /// </summary>
        public bool right_person(SchedulingPeriod sp, int person, string skill_id, string skillgroup_id, int day)
        {
            return this.array[person].has_skill(sp, skill_id, skillgroup_id, day);
        }
    }

    /// <summary>
    /// One fixed or preferred assignment of a shift to a day. The day is either a day offset, when
    /// day is not -1, or a calendar date; a positive weight makes it a soft wish rather than a hard
    /// rule.
    /// </summary>
    public class Assign
    {
        public string shift;
        public Date date = new Date();
        /// <summary>
        /// -1 means no day offset was given and date is used instead; get_day, get_datetime and
        /// make_xml_string all test this value.
        /// </summary>
        private int day = -1;
        public int weight;
        /// <summary>
        /// A day offset is added to the start date named StartDate in the given object; without an
        /// offset the stored calendar date is returned.
        /// </summary>
        public DateTime get_datetime(WindowsFormsApplication1.singleA SingleA)
        {
            DateTime startdate = SingleA.get_date_objects().get_date_object_by_name("StartDate").get_DateTime(0);
            if (this.day >= 0)
            {
                DateTime r = startdate.AddDays(this.day);
                return r;
            }
            return this.date.get_datetime();
        }
        /// <summary>
        /// True for weighted assignments and for ones whose shift text is not a plain shift id,
        /// which sp.is_shift_id reports; the flag it may set is not used here.
        /// </summary>
        public bool has_soft_constraint_or_has_shift_group_id(SchedulingPeriod sp)
        {
            if (this.weight > 0)
            {
                return true;
            }
            bool shiftgroup_id_sh_flag = false;
            if (sp.is_shift_id(this.shift, ref shiftgroup_id_sh_flag))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Adds the weight to weight_list when it is non-zero and not yet present, keeping the list
        /// free of duplicates. Weights 3, 3, 5 across assignments leave {3, 5}.
        /// </summary>
        public void scan_weights(ref List<int> weight_list)
        {
            if (this.weight == 0)
            {
                return;
            }
            foreach (int num2 in weight_list)
            {
                if (num2 == this.weight)
                {
                    return;
                }
            }
            weight_list.Add(this.weight);
        }
        public void set_datagridview_pattern_date_string(string s)
        {
            // Integer text is stored as a day offset. Any other text is parsed into date.
            if (Gloval.TryParseToInt(s))
            {
                this.day = Convert.ToInt32(s);
            }
            else
            {
                this.date.set_Date(s);
            }
        }
        /// <summary>
        /// Delegates to the grid setter, so integer text becomes a day offset and other text a
        /// date.
        /// </summary>
        public void set_date_string(string s)
        {
            this.set_datagridview_pattern_date_string(s);
        }
        /// <summary>
        /// The Day element is written only when an offset is set, Date only when the date holds a
        /// value, and WEIGHT only when positive, so zero or negative weights are not saved.
        /// </summary>
        public string make_xml_string()
        {
            string result = "<Assign>\r\n";
            result += "<Shift>";
            result += this.shift;
            result += "</Shift>";
            if (day != -1)
            {
                result += "<Day>";
                result += day.ToString();
                result += "</Day>";
            }
            if (this.date.has_date_indication())
            {
                result += "<Date>";
                result += this.date.make_xml_string();
                result += "</Date>";
            }
            if (this.weight > 0)
            {
                result += "<WEIGHT>";
                result += this.weight.ToString();
                result += "</WEIGHT>";
            }
            result += "</Assign>";
            return result;
        }

        /// <summary>
        /// Returns the day offset when set, otherwise asks sp.day_selection to turn the stored date
        /// into a day number.
        /// </summary>
        public int get_day(SchedulingPeriod sp)
        {
            int result;
            if (this.day != -1)
            {
                result = day;
            }
            else
            {
                result = sp.day_selection(this.date);
            }
            return result;
        }

        /// <summary>
        /// Grid text is the offset number, or the date in the current culture's long date pattern
        /// ("D"), or empty when neither is set.
        /// </summary>
        public string get_datagridview_string()
        {
            string result = "";
            if (this.day != -1)
            {
                result = this.day.ToString();
            }
            else if (this.date.has_date_indication())
            {
                result = date.get_datetime().ToString("D");
            }
            else
            {
                result = "";
            }
            return result;
        }
        /// <summary>
        /// Writes one $Inv(...) term only when this assignment's weight equals W and its day equals
        /// day. The shared counter i3 counts terms already written, so every term after the first
        /// is preceded by a comma: two matches give $Inv(a),$Inv(b).
        /// </summary>
        public string draw_soft_constraint(SchedulingPeriod sp, int W, int person, int day, ref int i1, ref int i2, ref int i3)
        {
            string result = "";
            if (this.weight != W)
            {
                return result;
            }

            if (this.get_day(sp) != day)
            {
                return result;
            }

            bool is_sh_flag = false;
            if (i3 != 0)
            {
                result += ",";
            }
            result += "$Inv(";
            // Plain shift ids and shift-group ids are labelled differently; the extra true
            // argument selects the form for non-shift ids.
            if (sp.is_shift_id(this.shift, ref is_sh_flag))
            {
                result += sp.draw_shift_label(this.shift, person, day);
            }
            else
            {
                result += sp.draw_shift_label(this.shift, person, day, true);
            }
            result += ")";
            i3++;
            return result;
        }

        /// <summary>
        /// Emits only hard constraints for shift groups: weighted assignments and plain shift ids
        /// return an empty string. The group's element for this person and day is written followed
        /// by a semicolon and newline.
        /// </summary>
        public string draw_constraint(SchedulingPeriod sp, int person)
        {
            string result = "";
            if (this.weight > 0)
            {
                return result;
            }
            bool is_sh_flag = false;
            if (sp.is_shift_id(this.shift, ref is_sh_flag))
            {
                return result;
            }

            // The shift text is expected to name a shift group known to sp; a null group would
            // make draw_element throw.
            Shiftgroup sg = sp.get_shift_group(this.shift);

            int day = this.get_day(sp);
            result += sg.draw_element(person, day);

            result += ";\n";
            return result;
        }

        /// <summary>
        /// Writes the ShiftTypes entry for this person on the resolved day with the stored shift
        /// text.
        /// </summary>
        public string draw_day_entry(SchedulingPeriod sp, ShiftTypes st, int person_n)
        {
            string result = "";
            int d = this.get_day(sp);
            result += st.draw_day_entry(person_n, d, this.shift);
            return result;
        }

        /// <summary>
        /// The shift text is passed through sp.get_shift before being stored. A Date element
        /// replaces the date object; non-numeric Day or WEIGHT text throws.
        /// </summary>
        public void make_class(XmlNode node, SchedulingPeriod sp)
        {
            foreach (XmlNode node2 in node)
            {
                if (node2.Name == "Shift")
                {
                    this.shift = sp.get_shift(node2.InnerText);
                }else if (node2.Name == "Date")
                {
                    this.date = new Date();
                    this.date.make_class(node2);
                }else if (node2.Name == "Day")
                {
                    this.day = Convert.ToInt32(node2.InnerText);
                }else if (node2.Name == "WEIGHT")
                {
                    this.weight = Convert.ToInt32(node2.InnerText);
                }
            }
        }
    }

    /// <summary>
    /// Groups the assignments for one employee id; person numbers are looked up from sp each time
    /// they are needed.
    /// </summary>
    public class AssignEmployee
    {
        public string employee;
        public List<Assign> assign_list = new List<Assign>();

        public List<Assign> get_assign_list()
        {
            return this.assign_list;
        }
        /// <summary>
        /// Produces text only when this entry's employee maps to the requested person number; each
        /// assignment then adds its term and advances the shared counter i3.
        /// </summary>
        public string draw_soft_constraint(SchedulingPeriod sp, int W, int person, int day, ref int i1, ref int i2, ref int i3)
        {
            if (sp.get_person_n(this.employee) == person)
            {
                string result = "";
                foreach (Assign c1 in this.assign_list)
                {
                    result += c1.draw_soft_constraint(sp, W, person, day, ref i1, ref i2, ref i3);
                }
                return result;
            }
            return "";
        }
        /// <summary>
        /// The person number is looked up once per assignment through sp.get_person_n; an id that
        /// sp cannot resolve stops the call.
        /// </summary>
        public string draw_constraint(SchedulingPeriod sp)
        {
            string result = "";
            foreach (Assign assign in this.assign_list)
            {
                result += assign.draw_constraint(sp, sp.get_person_n(this.employee));
            }
            return result;
        }
        /// <summary>
        /// Feeds every assignment into the shared weight list so the list ends up holding each
        /// distinct non-zero weight once.
        /// </summary>
        public void scan_weights(ref List<int> weight_list)
        {
            foreach(Assign assign in this.assign_list)
            {
                assign.scan_weights(ref weight_list);
            }
        }
        public void add_assign(Assign a)
        {
            this.assign_list.Add(a);
        }

        /// <summary>
        /// Writes the employee id followed by each assignment in order, matching the EmployeeID and
        /// Assign elements make_class reads.
        /// </summary>
        public string make_xml_string()
        {
            
            string result = "<Employee>\r\n";
            result += "<EmployeeID>";
            result += this.employee;
            result += "</EmployeeID>\r\n";
            foreach (Assign code2 in this.assign_list)
            {
                result += code2.make_xml_string();
            }

            result += "</Employee>\r\n";
            return result;
        }

        /// <summary>
        /// The EmployeeID text is passed through sp.get_employee before being stored, and each
        /// Assign child is parsed with the same period object.
        /// </summary>
        public void make_class(XmlNode node, SchedulingPeriod sp)
        {
            foreach(XmlNode node2 in node)
            {
                if(node2.Name == "EmployeeID")
                {
                    this.employee = sp.get_employee(node2.InnerText);
                }
                else if (node2.Name == "Assign")
                {
                    Assign a1 = new Assign();
                    a1.make_class(node2, sp);
                    this.assign_list.Add(a1);

                }
            }
        }

    }
}
