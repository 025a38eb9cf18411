/*
 * Checks the project model that an unshown Form1 creates: the default period, shifts, staff and
 * constraint groups. It also checks how check_constraint finds a constraint by name and reports
 * its kind, group and index through ref arguments.
 */
using System;
using WindowsFormsApplication1;
using Xunit;

namespace Tests
{
    public class ModelTests
    {
        [Fact]
        public void New_project_holds_next_months_days_shifts_staff_and_constraint_groups()
        {
            Form1 f = new Form1();
            singleA s = f.get_singleA();
            // AddMonths keeps the result within the next month: on the 31st of a month followed by
            // a 30-day month it gives the 30th. start is therefore always the first of the next
            // month, and finish is that month's last day.
            DateTime next = DateTime.Today.AddMonths(1);
            DateTime start = new DateTime(next.Year, next.Month, 1);
            Assert.Equal(start, s.get_date_objects().get_datetime("StartDate"));
            Assert.Equal(start.AddMonths(1).AddDays(-1), s.get_date_objects().get_datetime("FinishDate"));
            Assert.Equal(DateTime.DaysInMonth(start.Year, start.Month), s.get_this_month_days());
            Assert.Contains(f.get_resource_manager().GetString("dayshift"), s.get_active_shift_list());
            Assert.Contains(f.get_resource_manager().GetString("nightshift"), s.get_active_shift_list());
            Assert.NotEmpty(s.get_active_persons_list());
            Assert.Equal(2, s.get_column_constraints().members.Count);
            Assert.Equal(2, s.get_row_constraints().members.Count);
            Assert.Equal(2, s.get_pair_constraints().members.Count);
            f.Dispose();
        }

        [Fact]
        public void Constraint_names_are_classified_as_column_row_and_pair()
        {
            Form1 f = new Form1();
            singleA s = f.get_singleA();
            column_constraints_group cg = s.get_column_constraints().members[1];
            cg.members[2].use = true;
            cg.members[2].def_name = "夜勤人数";
            row_constraints_group rg = s.get_row_constraints().members[0];
            rg.members[1].use = true;
            rg.members[1].def_name = "連続夜勤";
            pair_constraints_group pg = s.get_pair_constraints().members[0];
            pg.members[0].use = true;
            pg.members[0].def_name = "同勤禁止";

            // The ref arguments start with values a match must overwrite. t starts as ROW, so a
            // COLUMN result shows it was set.
            string gr = "";
            int no = -1, person = -1, day = -1;
            macro.Type t = macro.Type.ROW;
            // Column and pair constraints are named as group name, a dot, then constraint name,
            // while a row constraint is found by its own name. The index reported is the
            // constraint's place in its group, 2 here for members[2].
            Assert.True(s.check_constraint(cg.def_name + ".夜勤人数", "", "", ref gr, ref no, ref t, ref person, ref day));
            Assert.Equal(macro.Type.COLUMN, t);
            Assert.Equal(cg.def_name, gr);
            Assert.Equal(2, no);
            Assert.True(s.check_constraint("連続夜勤", "", "", ref gr, ref no, ref t, ref person, ref day));
            Assert.Equal(macro.Type.ROW, t);
            Assert.Equal(rg.def_name, gr);
            Assert.Equal(1, no);
            Assert.True(s.check_constraint(pg.def_name + ".同勤禁止", "", "", ref gr, ref no, ref t, ref person, ref day));
            Assert.Equal(macro.Type.PAIR, t);
            Assert.Equal(0, no);
            // A constraint that is not in use is not found.
            rg.members[1].use = false;
            Assert.False(s.check_constraint("連続夜勤", "", "", ref gr, ref no, ref t, ref person, ref day));
            f.Dispose();
        }
    }
}
