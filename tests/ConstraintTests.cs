/*
 * Drives the main window end to end. Each test starts the app with TestApp.Start, opens a
 * constraint window as an MDI child of Form1, types into the Syncfusion grid or text box of one
 * tab, and presses the window's store button. It then checks the model reached through
 * get_singleA(), and sometimes the solving window's level list, a saved and reopened file or an
 * XML export. Actions that raise message boxes go through Dialogs.Dismiss, whose returned texts
 * the tests compare with resource strings. Each test closes its Form1 at the end.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using WindowsFormsApplication1;
using Xunit;

namespace Tests
{
    public class ConstraintTests
    {
        /// <summary>
        /// Depth-first search that tests each child before descending into it, so the first match
        /// in control order wins; the root itself is never tested, and null comes back when nothing
        /// matches.
        /// </summary>
        static T find<T>(Control c) where T : Control
        {
            foreach (Control x in c.Controls)
            {
                if (x is T) return (T)x;
                T r = find<T>(x);
                if (r != null) return r;
            }
            return null;
        }

        /// <summary>
        /// Single throws when there is no open child of type T or more than one, so a window opened
        /// twice or not at all fails the test here.
        /// </summary>
        static T window<T>(Form1 f) where T : Form
        {
            return f.MdiChildren.OfType<T>().Single();
        }

        // The constraint_base of tab n of a constraint window.
        static constraint_base page(Form w, int n)
        {
            // Takes the first TabControl in the window, then its tab n, then the first
            // constraint_base on that page; an n past the last tab throws.
            return find<constraint_base>(find<TabControl>(w).TabPages[n]);
        }

        /// <summary>
        /// Calls a private instance handler on the first control of tab n, passing a null sender
        /// and EventArgs.Empty as a menu click would; a wrong handler name makes GetMethod return
        /// null and Invoke then throw.
        /// </summary>
        static void menu(Form w, int n, string handler)
        {
            Control p = find<TabControl>(w).TabPages[n].Controls[0];
            p.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(p, new object[] { null, EventArgs.Empty });
        }

        /// <summary>
        /// Expected texts come from the form's own resource manager, so the asserts follow its
        /// resources rather than literal strings.
        /// </summary>
        static string S(Form1 f, string key)
        {
            return f.get_resource_manager().GetString(key);
        }

        [Fact]
        public void Column_constraint_added_on_a_tab_is_checked_stored_and_shown_again_after_save_and_open()
        {
            Form1 f = TestApp.Start();
            f.gen_ccf(1);
            // One tab is expected for each column constraints group.
            Assert.Equal(f.get_singleA().get_column_constraints().members.Count, find<TabControl>(window<column_constraint_form>(f)).TabCount);
            constraint_base cb = page(window<column_constraint_form>(f), 0);
            GridControl g = cb.get_grid();
            // Column 1 of a data row is set through CellValue and the others through Text; columns
            // 2, 5 and 7 are read back below as name, shift type and max value.
            g[2, 1].CellValue = "true";
            g[2, 2].Text = "日勤人数";
            g[2, 3].Text = "全日";
            g[2, 4].Text = "全スタッフ";
            g[2, 5].Text = "日勤";
            g[2, 6].Text = S(f, "nbofworkinghours");
            g[2, 7].Text = "3";
            g[2, 8].Text = "2";
            g[2, 10].Text = "2";
            var before = f.get_singleA().get_column_constraints().members[0].members;
            // Pins the background of cell [2,10] after make_zebla to black with alpha 228.
            cb.make_zebla();
            Assert.Equal(Color.FromArgb(228, Color.Black), g[2, 10].BackColor);
            // With the hours type and a value in column 10, the store is refused with exactly one
            // message; its "(1)" prefix belongs to grid row 2, just as row 3 gives "(2)" further
            // down.
            Assert.Equal("(1)" + S(f, "no_soft_constraint"), Dialogs.Dismiss(() => cb.get_button1().PerformClick()).Single());
            // Assert.Same shows that a refused store leaves the same members list in place rather
            // than replacing it.
            Assert.Same(before, f.get_singleA().get_column_constraints().members[0].members);

            // Changing the type and clearing column 10 lets the second click store the row, which
            // gives constraint_type 1.
            g[2, 6].Text = S(f, "nbrofstaffs");
            g[2, 10].Text = "";
            cb.get_button1().PerformClick();

            column_constraint c = f.get_singleA().get_column_constraints().members[0].members[0];
            Assert.Equal("日勤人数", c.def_name);
            Assert.Equal("日勤", c.shift_type);
            Assert.Equal(1, c.constraint_type);
            Assert.Equal("3", c.get_max_value());

            // A GUID in the name keeps parallel or repeated runs from sharing the file; deleting
            // it right after opening means only the loaded state is checked.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".sn");
            f.save_file(file);
            f.new_project();
            Assert.True(f.open_file(file));
            File.Delete(file);
            GridControl g2 = page(window<column_constraint_form>(f), 0).get_grid();
            // A new grid after reopening shows the values come from the file, not from the old
            // control.
            Assert.NotSame(g, g2);
            Assert.Equal("日勤人数", g2[2, 2].Text);
            Assert.Equal("2", g2[2, 8].Text);
            f.Close();
        }

        [Fact]
        public void Row_constraint_counting_night_shifts_per_staff_member_is_stored_and_its_soft_level_reaches_the_solving_window()
        {
            Form1 f = TestApp.Start();
            // The solving window is opened first, so that its level list exists when the row rule
            // is stored.
            f.gen_solve_form(1);
            f.gen_row_constraint_form(1);
            constraint_base cb = page(window<row_constraint_form>(f), 0);
            GridControl g = cb.get_grid();
            g[2, 1].CellValue = "true";
            g[2, 2].Text = "夜勤回数";
            g[2, 3].Text = "全日";
            g[2, 4].Text = "全スタッフ";
            g[2, 5].Text = S(f, "maxminpattern");
            // With column 7 current, toolbar item 1 is clicked; the rule later holds one pattern
            // entry with a non-empty shift.
            g.CurrentCell.MoveTo(2, 7);
            cb.get_toostrip().Items[1].PerformClick();
            // Positions are taken from the right end because the toolbar action changes ColCount;
            // the value in max_col + 2 is the one expected as the soft level 3.
            int max_col = g.ColCount - 4;
            g[2, max_col].Text = "5";
            g[2, max_col + 2].Text = "3";
            cb.get_button1().PerformClick();

            row_constraint r = f.get_singleA().get_row_constraints().members[0].members[0];
            Assert.Equal("夜勤回数", r.def_name);
            Assert.Equal((int)row_constraint.Type.DAY_PATTERN_NUM, r.constraint_type);
            Assert.Single(r.pattern);
            Assert.NotEqual("", r.pattern[0].shift);
            Assert.Equal(3, r.soft_constraint_level);
            DataGridView levels = (DataGridView)window<solve_form>(f).Controls.Find("dataGridView1", true)[0];
            // The solving window must list level 3 with kind "row".
            Assert.Contains(levels.Rows.Cast<DataGridViewRow>(), x => Convert.ToInt32(x.Cells[0].Value) == 3 && (string)x.Cells[1].Value == "row");
            f.Close();
        }

        [Fact]
        public void Pair_constraint_keeping_two_staff_off_the_same_shift_is_stored_and_classified()
        {
            Form1 f = TestApp.Start();
            f.gen_pair_form(1);
            constraint_base cb = page(window<pair_force_form>(f), 0);
            GridControl g = cb.get_grid();
            g[2, 1].CellValue = "true";
            g[2, 2].Text = "別夜勤";
            g[2, 3].Text = "全日";
            g[2, 4].Text = "スタッフ名1";
            g[2, 5].Text = "夜勤";
            g[2, 6].Text = "AND";
            g[2, 7].Text = "スタッフ名2";
            g[2, 8].Text = "夜勤";
            g[2, 9].Text = "AND";
            // Column 11 holds the pair kind; this one is expected to store as constraint_type 0.
            g[2, 11].Text = S(f, "pairinhibit");
            cb.get_button1().PerformClick();

            singleA s = f.get_singleA();
            pair_constraint p = s.get_pair_constraints().members[0].members[0];
            Assert.True(p.use);
            Assert.Equal("スタッフ名2", p.staff_property_typeB);
            Assert.Equal(0, p.constraint_type);
            string gr = ""; int no = -1, person = -1, day = -1;
            // t starts as COLUMN, so the PAIR assert proves check_constraint overwrote it; the
            // group name and member index 0 come back the same way.
            macro.Type t = macro.Type.COLUMN;
            Assert.True(s.check_constraint("別夜勤", "", "", ref gr, ref no, ref t, ref person, ref day));
            Assert.Equal(macro.Type.PAIR, t);
            Assert.Equal(s.get_pair_constraints().members[0].def_name, gr);
            Assert.Equal(0, no);
            // A day set name that does not exist must make eval_macro return false with one
            // message; valid starts true so the false proves the assignment happened.
            p.day_type = "NoSuchDays";
            bool valid = true;
            Assert.Single(Dialogs.Dismiss(() => valid = s.eval_macro(f.get_resource_manager())));
            Assert.False(valid);
            f.Close();
        }

        [Fact]
        public void Pair_row_without_a_name_is_marked_and_not_stored()
        {
            Form1 f = TestApp.Start();
            f.gen_pair_form(1);
            constraint_base cb = page(window<pair_force_form>(f), 0);
            GridControl g = cb.get_grid();
            var before = f.get_singleA().get_pair_constraints().members[0].members;
            // Row 3 is marked used and given days but no name; the refusal message carries "(2)"
            // and the row header cell turns red.
            g[3, 1].CellValue = "true";
            g[3, 3].Text = "全日";
            var texts = Dialogs.Dismiss(() => cb.get_button1().PerformClick());
            Assert.Equal("(2)" + S(f, "name_sb_set"), texts.Single());
            Assert.Equal(Color.Red, g[3, 0].BackColor);
            Assert.Same(before, f.get_singleA().get_pair_constraints().members[0].members);
            f.Close();
        }

        [Fact]
        public void External_constraint_text_is_stored_and_its_soft_levels_appear_in_the_solving_window()
        {
            Form1 f = TestApp.Start();
            f.gen_solve_form(1);
            f.gen_form9(1, false);
            Form5 w = window<Form5>(f);
            TabControl tc = find<TabControl>(w);
            // Lines are entered with \r\n endings and expected back with \n only; the second
            // line's "S04:" after "memo:" still yields level 4, as the asserts on the "ext" rows
            // show.
            find<TextBox>(tc.TabPages[0]).Text = "S02: 夜勤 連続禁止\r\nmemo: S04: night rule\r\n";
            find<Button>(w).PerformClick();

            solving_parameters sp = f.get_singleA().get_solving_parameters();
            Assert.Equal("S02: 夜勤 連続禁止\nmemo: S04: night rule\n", sp.external_constraint);
            DataGridView levels = (DataGridView)window<solve_form>(f).Controls.Find("dataGridView1", true)[0];
            Assert.Contains(levels.Rows.Cast<DataGridViewRow>(), x => Convert.ToInt32(x.Cells[0].Value) == 2 && (string)x.Cells[1].Value == "ext");
            Assert.Contains(levels.Rows.Cast<DataGridViewRow>(), x => Convert.ToInt32(x.Cells[0].Value) == 4 && (string)x.Cells[1].Value == "ext");
            f.Close();
        }

        [Fact]
        public void Soft_level_weight_changed_in_the_solving_window_is_stored_and_a_non_number_is_refused()
        {
            Form1 f = TestApp.Start();
            solving_parameters sp = f.get_singleA().get_solving_parameters();
            // The external text is set before the solving window opens, so the window already
            // lists level 4.
            sp.set_external_constraint("S04: x");
            f.gen_solve_form(1);
            solve_form w = window<solve_form>(f);
            DataGridView levels = (DataGridView)w.Controls.Find("dataGridView1", true)[0];
            DataGridViewRow r = levels.Rows.Cast<DataGridViewRow>().Single(x => Convert.ToInt32(x.Cells[0].Value) == 4);
            Button set = find<Button>(w);

            // Column 5 holds the weight; a non-number is refused with one message, a red cell, and
            // the weight for ("ext", 4) staying 0.
            r.Cells[5].Value = "heavy";
            var texts = Dialogs.Dismiss(() => set.PerformClick());
            Assert.Equal("(1)" + S(f, "valueisinvalid"), texts.Single());
            Assert.Equal(Color.Red, r.Cells[5].Style.BackColor);
            Assert.Equal(0, sp.convert_to_weight("ext", 4));

            r.Cells[5].Value = "40";
            set.PerformClick();
            Assert.Equal(40, sp.convert_to_weight("ext", 4));
            // Storing 40 sets the weight while the map entry's value for level 4 stays 3.
            Assert.Equal(3, sp.solving_map[4]["ext"].value);
            f.Close();
        }

        [Fact]
        public void Pair_group_tab_is_inserted_coloured_and_deleted_and_the_last_one_stays()
        {
            Form1 f = TestApp.Start();
            f.gen_pair_form(1);
            pair_force_form w = window<pair_force_form>(f);
            TabControl tc = find<TabControl>(w);
            pair_constraints pcs = f.get_singleA().get_pair_constraints();
            // The second group is kept by reference, to check by identity where it ends up after
            // each insert and delete.
            pair_constraints_group second = pcs.members[1];

            // Inserting on tab 1 places a new group at index 1 and moves the old second group to
            // index 2; the new tab's text is the new group's name.
            menu(w, 1, "insert_page");
            Assert.Equal(3, pcs.members.Count);
            Assert.Equal(3, tc.TabCount);
            Assert.Same(second, pcs.members[2]);
            Assert.Equal(pcs.members[1].def_name, tc.TabPages[1].Text);

            // The colour dialog is closed through Dismiss; afterwards the group's tab colour is no
            // longer White.
            Dialogs.Dismiss(() => menu(w, 1, "set_tab_color"));
            Assert.NotEqual(Color.White, pcs.members[1].get_tab_color());

            menu(w, 1, "delete_page");
            Assert.Equal(2, pcs.members.Count);
            Assert.Same(second, pcs.members[1]);
            Assert.Equal(2, tc.TabCount);
            // After two deletes one tab is left, and deleting it is refused with the
            // cantdeletepage message, keeping one group and one tab.
            menu(w, 1, "delete_page");
            var texts = Dialogs.Dismiss(() => menu(w, 0, "delete_page"));
            Assert.Equal(S(f, "cantdeletepage"), texts.Single());
            Assert.Single(pcs.members);
            Assert.Equal(1, tc.TabCount);
            f.Close();
        }

        [Fact]
        public void Xml_export_writes_both_bounds_of_a_cover_rule_and_the_max_of_a_row_rule_with_min_0()
        {
            Form1 f = TestApp.Start();
            singleA s = f.get_singleA();
            column_constraint c = new column_constraint("cover");
            c.use = true;
            c.constraint_type = 1;
            c.primary_day_type = S(f, "alldays");
            c.staff_property_type = S(f, "all");
            c.shift_type = S(f, "dayshift");
            c.min_value = 2;
            c.max_value = 3;
            // The rules replace the first member of the first group directly, without going
            // through a window.
            s.get_column_constraints().members[0].members[0] = c;
            row_constraint r = new row_constraint("nights");
            r.use = true;
            r.constraint_type = 1;
            r.staff_property_type = S(f, "all");
            r.min_value = 0;
            r.max_value = 2;
            r.pattern = new List<ShiftLevel> { new ShiftLevel(S(f, "nightshift")) };
            r.inv_pattern = new List<bool> { false };
            s.get_row_constraints().members[0].members[0] = r;

            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            Assert.True(f.export_xml(path));
            string xml = File.ReadAllText(path);
            File.Delete(path);
            // The exact spacing inside the tags is pinned: a cover rule with min 2 and max 3
            // writes both bounds, while the row rule with min 0 writes only its max of 2.
            Assert.Contains("<Min >2</Min><Max >3</Max>", xml);
            Assert.Contains("<Max><Count>2</Count></Max>", xml);
            f.Close();
        }

        [Fact]
        public void Staff_group_aggregates_with_blank_member_slots_hold_only_what_their_members_name()
        {
            Form1 f = TestApp.Start();
            singleA s = f.get_singleA();
            List<string> persons = s.get_active_persons_list();
            // Blank member slots must not add anyone: the "OR" aggregate yields only persons[0],
            // and the "NOT" aggregate yields all other active persons, compared without order.
            s.get_group_aggregates().members.Add(new group_aggregate("OR", new List<string> { persons[0], "", "" }, "OneOf", true));
            s.get_group_aggregates().members.Add(new group_aggregate("NOT", new List<string> { persons[0], "" }, "AllBut", true));
            Assert.Equal(new[] { persons[0] }, s.get_property_persons_list("OneOf"));
            Assert.Equal(persons.Skip(1).OrderBy(p => p), s.get_property_persons_list("AllBut").OrderBy(p => p));
            f.Close();
        }

        [Fact]
        public void Same_named_rules_on_two_tabs_with_overlapping_days_or_staff_are_listed_with_their_tab_names()
        {
            Form1 f = TestApp.Start();
            singleA s = f.get_singleA();
            string all_days = S(f, "alldays");
            // Every group gets a used first rule with the same name over all days or all staff, so
            // each name appears on more than one tab.
            foreach (pair_constraints_group g in s.get_pair_constraints().members)
            {
                g.use = true;
                g.members[0].use = true;
                g.members[0].def_name = "pair";
                g.members[0].day_type = all_days;
            }
            foreach (column_constraints_group g in s.get_column_constraints().members)
            {
                g.members[0].use = true;
                g.members[0].def_name = "cover";
                g.members[0].primary_day_type = all_days;
            }
            foreach (row_constraints_group g in s.get_row_constraints().members)
            {
                g.members[0].use = true;
                g.members[0].def_name = "row";
                g.members[0].staff_property_type = S(f, "all");
            }
            // The listings are read after save_singleA; pair rules are expected in the column
            // list, each entry written as group name, a dot and rule name.
            s.get_solutions().save_singleA(s);
            StringCollection columns = new StringCollection(), rows = new StringCollection();
            s.get_saved_column_constraints(columns);
            s.get_saved_row_constraints(rows);
            foreach (pair_constraints_group g in s.get_pair_constraints().members) Assert.Contains(g.def_name + ".pair", columns.Cast<string>());
            foreach (column_constraints_group g in s.get_column_constraints().members) Assert.Contains(g.def_name + ".cover", columns.Cast<string>());
            foreach (row_constraints_group g in s.get_row_constraints().members) Assert.Contains(g.def_name + ".row", rows.Cast<string>());
            f.Close();
        }

        [Fact]
        public void Pasting_a_copied_column_ending_with_a_newline_leaves_the_cell_below_alone()
        {
            Form1 f = TestApp.Start();
            f.gen_ccf(1);
            constraint_base cb = page(window<column_constraint_form>(f), 0);
            GridControl g = cb.get_grid();
            g[4, 2].Text = "keep";
            g.CurrentCell.MoveTo(2, 2);
            // The trailing newline must not count as a third, empty line: A lands in row 2, B in
            // row 3, and row 4 keeps "keep". Paste is private, so it is reached by reflection.
            Clipboard.SetDataObject("A\nB\n");
            typeof(constraint_base).GetMethod("Paste", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(cb, new object[] { null, EventArgs.Empty });
            Assert.Equal("B", g[3, 2].Text);
            Assert.Equal("keep", g[4, 2].Text);
            f.Close();
        }
    }
}
