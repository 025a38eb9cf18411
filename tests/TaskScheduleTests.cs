/*
 * Drives the task schedule window and checks what save_to_singleA writes to the project's task
 * schedules, without a file round-trip. Open gives the project two day phases through set_phases
 * before opening the window, so each day spans two grid columns. Tests place tasks with the
 * toolbar, fill the limits grid, or run the private random generator. A refused save is shown by a
 * dialog and by the days_property1 list reference staying the same.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using WindowsFormsApplication1;
using Xunit;
using static Tests.Ui;

namespace Tests
{
    public class TaskScheduleTests
    {
        // A project with two day phases; the task schedule window opened as the menu opens it.
        static task_schedule_form Open(Form1 f)
        {
            singleA s = f.get_singleA();
            phases ph = s.get_phases();
            ph.set_dayphase_list(new List<phase_unit> { new phase_unit("AM", "8:00", "Gray", 0), new phase_unit("PM", "16:00", "Gray", 1) });
            s.set_phases(ph, f.get_resource_manager());
            f.gen_task_schedule_form(1);
            Application.DoEvents();
            return f.task_scheduling_form1;
        }

        // Rows 1 and 2 of the limits grid are the first task's maximum and minimum; columns follow the day phases.
        static GridControl Limits(task_schedule_form form)
        {
            return Field<GridControl>(Find<scheduling_input_with_cardinals>(form), "gridControl1");
        }

        [Fact]
        public void A_task_and_the_per_day_task_limits_are_stored_in_the_task_schedule()
        {
            Form1 f = TestApp.Start();
            task_schedule_form form = Open(f);
            singleA s = f.get_singleA();
            string all = f.get_resource_manager().GetString("all");
            // Staff member 1, day 1, phase PM: grid row 3, column 2 + 1 * 2 + 1.
            scheduling_input si = Find<scheduling_input>(form);
            si.get_data_grid().get_grid().CurrentCell.MoveTo(3, 5);
            // The toolbar button whose tooltip equals the task name places that task in the
            // current cell.
            Find<ToolStrip>(si).Items.OfType<ToolStripButton>().First(b => b.ToolTipText == "タスク1").PerformClick();
            GridControl limits = Limits(form);
            Assert.Equal("タスク1", limits[1, 0].Text);
            // Limits use the same columns as the schedule grid, so column 5 is day 1, PM here too.
            limits[1, 5].Text = "3";
            limits[2, 5].Text = "1";
            form.save_to_singleA();

            // The schedule entry index is the grid column minus 2: column 5 gives index 3.
            Assert.Equal("タスク1", s.get_task_schedules().members[0][3].shift);
            // The limit key is the task name, then the resource text for "all", then "_max" or
            // "_min".
            Assert.Equal("3", s.get_task_schedules().get_key_value_max(s, 1, "PM", "タスク1" + all + "_max", all));
            Assert.Equal("1", s.get_task_schedules().get_key_value_min(s, 1, "PM", "タスク1" + all + "_min", all));
            f.Close();
        }

        [Fact]
        public void Random_initial_tasks_land_on_the_first_phase_of_the_chosen_days()
        {
            Form1 f = TestApp.Start();
            task_schedule_form form = Open(f);
            data_grid dg = Find<scheduling_input>(form).get_data_grid();
            string saturday = f.get_resource_manager().GetString("String1Sat");
            Call(dg, "gen_random", "タスク1", 5, saturday);
            GridControl g = dg.get_grid();
            // Only the first phase of each Saturday is expected: day d maps to column 2 + d * 2,
            // so day 3 gives column 8.
            IEnumerable<int> saturdays = f.get_singleA().get_property_days(saturday).Select(d => 2 + d * 2);
            Assert.Equal(saturdays, Enumerable.Range(2, g.ColCount - 1).Where(c => g[3, c].ImageIndex >= 0));
            f.Close();
        }

        [Fact]
        public void A_task_maximum_below_its_minimum_is_shown_and_not_stored()
        {
            Form1 f = TestApp.Start();
            task_schedule_form form = Open(f);
            List<string_string2_list> before = f.get_singleA().get_task_schedules().days_property1;
            GridControl limits = Limits(form);
            // A maximum of 1 against a minimum of 3 in the same column must raise exactly one
            // dialog, whose text starts with the invalidmaxmin text followed by the task name.
            limits[1, 5].Text = "1";
            limits[2, 5].Text = "3";
            List<string> texts = Dialogs.Dismiss(() => form.save_to_singleA());
            Assert.StartsWith(f.get_resource_manager().GetString("invalidmaxmin") + "タスク1", Assert.Single(texts));
            Assert.Same(before, f.get_singleA().get_task_schedules().days_property1);
            f.Close();
        }
    }
}
