using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using WindowsFormsApplication1;
using Xunit;

namespace Tests
{
    public class SchedulingTests
    {
        static T Find<T>(Control root) where T : Control
        {
            foreach (Control c in root.Controls)
            {
                if (c is T) return (T)c;
                T t = Find<T>(c);
                if (t != null) return t;
            }
            return null;
        }

        static object Call(object o, string method, params object[] args)
        {
            return o.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null,
                args.Select(a => a.GetType()).ToArray(), null).Invoke(o, args);
        }

        static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        static scheduling_input OpenInput(Form1 f)
        {
            f.gen_scheduling_form(1);
            Application.DoEvents();
            return Find<scheduling_input>(f.MdiChildren.OfType<scheduling_form>().Single());
        }

        // Enters a shift at a grid cell as a user does: the cell, then the shift on the palette.
        static void Enter(scheduling_input si, int row, int col, string shift)
        {
            si.get_data_grid().get_grid().CurrentCell.MoveTo(row, col);
            Find<ToolStrip>(si).Items.OfType<ToolStripButton>().First(b => b.ToolTipText == shift).PerformClick();
            Application.DoEvents();
        }

        static void Undo(scheduling_input si)
        {
            Find<ToolStrip>(si).Items.OfType<ToolStripSplitButton>().Single().PerformButtonClick();
        }

        // Grid rows 3.. are staff, columns 2.. are days.
        static ShiftLevel Input(Form1 f, int person, int day)
        {
            return f.get_singleA().get_schedules().members[person][day];
        }

        [Fact]
        public void Schedule_input_request_lock_and_undo_are_stored_and_kept_through_save_and_open()
        {
            Form1 f = TestApp.Start();
            scheduling_input si = OpenInput(f);
            data_grid dg = si.get_data_grid();
            Enter(si, 3, 3, "日勤");
            dg.get_grid().CurrentCell.MoveTo(3, 3);
            Call(dg, "make_soft_constraint_level", new ToolStripMenuItem(f.get_resource_manager().GetString("level") + "2"), EventArgs.Empty);
            Enter(si, 4, 2, "夜勤");
            dg.get_grid().CurrentCell.MoveTo(4, 2);
            Call(dg, "set_lock_on_selected_portions", new ToolStripMenuItem(), EventArgs.Empty);
            Enter(si, 5, 2, "早番");
            Application.DoEvents();
            Assert.Equal("早番", Input(f, 2, 0).shift);
            Undo(si);

            string path = Path.Combine(Path.GetTempPath(), "sched_" + Guid.NewGuid().ToString("N") + ".snp");
            f.save_file(path);
            Assert.True(f.open_file(path));
            Assert.Equal("日勤", Input(f, 0, 1).shift);
            Assert.Equal(2, Input(f, 0, 1).level);
            Assert.Equal("夜勤", Input(f, 1, 0).shift);
            Assert.True(Input(f, 1, 0).get_locked());
            Assert.Equal("", Input(f, 2, 0).shift);
            // The reopened window shows the lock.
            Assert.Equal("locked", OpenInput(f).get_data_grid().get_grid()[4, 2].Tag);
            f.Close();
            File.Delete(path);
        }
    }
}
