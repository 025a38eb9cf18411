using System.Collections.Generic;
using System.Xml;

namespace schedule_nurse {
    // 스킬 목록
    public class Skills {
        public List<string> array = new List<string>();

        public List<string> get_skills() {
            // Returns the live list, so edits made by the caller change this object.
            return array;
        }
        public void get_skill_data_type_ids(ref List<string> ids) {
            ids.AddRange(array);
        }
        // 그 날 이 스킬을 가진 사람
        public void get_persons(SchedulingPeriod sp, string id, int day, ref List<int> persons) {
            // An unknown skill id adds nobody.
            if (!array.Contains(id)) {
                return;
            }
            for (int p = 0; p < sp.get_persons(); p++) {
                // Existing entries are kept and none are repeated, so results of several calls can
                // be merged into one list.
                if (sp.has_skill(id, p, day) && !persons.Contains(p)) {
                    persons.Add(p);
                }
            }
        }
        // xml을 클래스로 (<Skill ID="x"> 또는 <Skill>x</Skill>)
        public void make_class(XmlNode node) {
            foreach (XmlNode a in node.ChildNodes) {
                if (a.Name == "Skill") {
                    XmlAttribute id = a.Attributes["ID"];
                    // The ID attribute wins over the text. Saving writes the text form, so the ID
                    // form does not survive a round trip.
                    array.Add(id != null ? id.Value : a.InnerText.Trim());
                }
            }
        }
        // xml 코딩
        public string make_xml_string() {
            string s = "<Skills>\r\n";
            foreach (string sk in array) {
                s += "<Skill>" + sk + "</Skill>\r\n";
            }
            s += "</Skills>\r\n";
            return s;
        }
    }

    // 스킬 그룹
    public class Skill_group {
        public string id;
        public List<string> skills = new List<string>();

        // xml을 클래스로
        public void make_class(XmlNode node) {
            XmlAttribute a_id = node.Attributes["ID"];
            if (a_id != null) {
                id = a_id.Value;
            }
            foreach (XmlNode a in node.ChildNodes) {
                if (a.Name == "Skill") {
                    skills.Add(a.InnerText.Trim());
                }
            }
        }
        // xml 코딩
        public string make_xml_string() {
            string s = "<SkillGroup ID=\"" + id + "\">";
            foreach (string sk in skills) {
                s += "<Skill>" + sk + "</Skill>";
            }
            s += "</SkillGroup>\r\n";
            return s;
        }
    }

    // 스킬 그룹 목록
    public class Skill_groups {
        public List<Skill_group> skill_groups = new List<Skill_group>();

        public List<string> get_skills(string skillgroup_id) {
            foreach (Skill_group g in skill_groups) {
                if (g.id == skillgroup_id) {
                    // Returns the live list of the first group with this id.
                    return g.skills;
                }
            }
            // An unknown group gets a fresh empty list, so edits to it are lost.
            return new List<string>();
        }
        /// <summary>
        /// Every group id is added; row does not filter them.
        /// </summary>
        public void get_skill_ids(int row, ref List<string> skill_ids) {
            foreach (Skill_group g in skill_groups) {
                skill_ids.Add(g.id);
            }
        }
        // 그 날 그룹의 스킬 중 하나라도 가진 사람
        public void get_persons(SchedulingPeriod sp, string id, int day, ref List<int> persons) {
            foreach (Skill_group g in skill_groups) {
                // Every group with this id contributes, not just the first.
                if (g.id != id) {
                    continue;
                }
                for (int p = 0; p < sp.get_persons(); p++) {
                    foreach (string sk in g.skills) {
                        // A person is added once, even when they have several of the group's
                        // skills.
                        if (sp.has_skill(sk, p, day) && !persons.Contains(p)) {
                            persons.Add(p);
                        }
                    }
                }
            }
        }
        // xml을 클래스로
        public void make_class(XmlNode node) {
            foreach (XmlNode a in node.ChildNodes) {
                if (a.Name == "SkillGroup") {
                    Skill_group g = new Skill_group();
                    g.make_class(a);
                    skill_groups.Add(g);
                }
            }
        }
        // xml 코딩
        public string make_xml_string() {
            string s = "<SkillGroups>\r\n";
            foreach (Skill_group g in skill_groups) {
                s += g.make_xml_string();
            }
            s += "</SkillGroups>\r\n";
            return s;
        }
    }

    // 개인 스킬 (DateType 속성이 있으면 그 날짜 종류에만 적용)
    public class Employee_Skills {
        public List<string> array = new List<string>();
        public string daytype_id;

        public List<string> get_skills() {
            return array;
        }
        public bool has_skill(SchedulingPeriod sp, string skill_id, int day) {
            // Checks only the list; the date restriction is applied separately by day_match.
            return array.Contains(skill_id);
        }
        public bool day_match(SchedulingPeriod sp, int day) {
            if (daytype_id == null || daytype_id.Length == 0) {
                return true;
            }
            // A missing or empty DateType applies on every day.
            return sp.daytype_match(daytype_id, day);
        }
        public string get_string_for_datagridview() {
            return string.Join(",", array);
        }
        // xml을 클래스로
        public void make_class(XmlNode node) {
            XmlAttribute dt = node.Attributes["DateType"];
            if (dt != null) {
                daytype_id = dt.Value;
            }
            foreach (XmlNode a in node.ChildNodes) {
                if (a.Name == "Skill") {
                    array.Add(a.InnerText.Trim());
                }
            }
        }
        // xml 코딩 (요소 전체)
        public string make_xml_string() {
            string s = "<Skills";
            // An empty DateType is not written, so on reload it becomes null, which day_match
            // treats the same way.
            if (daytype_id != null && daytype_id.Length >= 1) {
                s += " DateType=\"" + daytype_id + "\"";
            }
            s += ">";
            foreach (string sk in array) {
                s += "<Skill>" + sk + "</Skill>";
            }
            s += "</Skills>";
            return s;
        }
    }
}
