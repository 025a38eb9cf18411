/*
 * Drives the schedule input window of the main form the way a user would: palette entries, request
 * levels, locks, clear, copy and paste, random fill, undo by one step or by selection, CSV output
 * and printing. The grid's menu handlers are called through Ui.Call with a new menu item as
 * sender. Results are read from the project's schedules, a list of persons each holding one
 * ShiftLevel per day. Stored data is checked after save_file and open_file on a unique temp path.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using WindowsFormsApplication1;
using Xunit;
using static Tests.Ui;

namespace Tests
{
    public class SchedulingTests
    {
        static scheduling_input OpenInput(Form1 f)
        {
            // Single throws unless exactly one scheduling_form is open, so a second call after
            // open_file needs the old window to be gone.
            f.gen_scheduling_form(1);
            Application.DoEvents();
            return Find<scheduling_input>(f.MdiChildren.OfType<scheduling_form>().Single());
        }

        // Enters a shift at a grid cell as a user does: the cell, then the shift on the palette.
        static void Enter(scheduling_input si, int row, int col, string shift)
        {
            si.get_data_grid().get_grid().CurrentCell.MoveTo(row, col);
            // The palette button is chosen by its tooltip, which must equal the shift name; First
            // throws when no button matches.
            Find<ToolStrip>(si).Items.OfType<ToolStripButton>().First(b => b.ToolTipText == shift).PerformClick();
            Application.DoEvents();
        }

        static void Undo(scheduling_input si)
        {
            // Clicking the split button's button part undoes one step.
            Find<ToolStrip>(si).Items.OfType<ToolStripSplitButton>().Single().PerformButtonClick();
        }

        // Grid rows 3.. are staff, columns 2.. are days.
        static ShiftLevel Input(Form1 f, int person, int day)
        {
            // Grid row 3 is person 0 and column 2 is day 0, so Input(f, 0, 1) reads the entry made
            // at grid cell (3, 3).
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
            // The handler gets a menu item whose text is the level resource followed by 2, and the
            // entry at that cell is later expected to carry level 2.
            Call(dg, "make_soft_constraint_level", new ToolStripMenuItem(f.get_resource_manager().GetString("level") + "2"), EventArgs.Empty);
            Enter(si, 4, 2, "夜勤");
            dg.get_grid().CurrentCell.MoveTo(4, 2);
            Call(dg, "set_lock_on_selected_portions", new ToolStripMenuItem(), EventArgs.Empty);
            Enter(si, 5, 2, "早番");
            Application.DoEvents();
            Assert.Equal("早番", Input(f, 2, 0).shift);
            // Undo takes back the last entry, at person 2, day 0, which must then be empty after
            // reopening.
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
    

        [Fact]
        public void Grid_actions_clear_lock_paste_random_fill_and_undo_by_selection_change_the_input()
        {
            Form1 f = TestApp.Start();
            scheduling_input si = OpenInput(f);
            data_grid dg = si.get_data_grid();
            GridControl g = dg.get_grid();
            Enter(si, 3, 2, "日勤");
            Enter(si, 4, 2, "夜勤");
            g.CurrentCell.MoveTo(3, 2);
            Call(dg, "set_lock_on_selected_portions", new ToolStripMenuItem(), EventArgs.Empty);
            // Clear all keeps the locked entry of person 0 and empties the unlocked one of person
            // 1.
            Call(dg, "clear_all", new ToolStripMenuItem(), EventArgs.Empty);
            Application.DoEvents();
            Assert.True(Input(f, 0, 0).get_locked());
            Assert.Equal("", Input(f, 1, 0).shift);
            Call(dg, "set_unlock_all", new ToolStripMenuItem(), EventArgs.Empty);
            g.CurrentCell.MoveTo(3, 2);
            Call(dg, "Copy", new ToolStripMenuItem(), EventArgs.Empty);
            g.CurrentCell.MoveTo(6, 5);
            // Copying from (3, 2) and pasting at (6, 5) puts person 0's day 0 entry at person 3,
            // day 3.
            Call(dg, "Paste", new ToolStripMenuItem(), EventArgs.Empty);
            Application.DoEvents();
            Assert.False(Input(f, 0, 0).get_locked());
            Assert.Equal("日勤", Input(f, 3, 3).shift);

            // Random fill: a day property, then a shift and a count.
            singleA s = f.get_singleA();
            string days = s.get_date_aggregates().members.First(m => m.use).def_name;
            // The item text gives the shift and a count, and its Tag names the first in-use day
            // aggregate. Afterwards some person must hold exactly two of that shift and no one
            // more.
            Call(dg, "add_initial_assign3", new ToolStripMenuItem("早番 2") { Tag = days }, EventArgs.Empty);
            Application.DoEvents();
            Assert.Contains(s.get_schedules().members, p => p.Count(x => x.shift == "早番") == 2);
            Assert.DoesNotContain(s.get_schedules().members, p => p.Count(x => x.shift == "早番") > 2);

            // Undo by selection: one undo step per entry of the selection.
            g.Model.SelectedRanges.Add(GridRangeInfo.Cells(3, 2, 8, 12));
            int entries = s.get_schedules().members.Take(6).Sum(p => p.Take(11).Count(x => x.shift != ""));
            // The undo button's second drop-down item starts undo by selection. The loop then
            // undoes once per counted entry, after which the region must be empty.
            Find<ToolStrip>(si).Items.OfType<ToolStripSplitButton>().Single().DropDownItems[1].PerformClick();
            for (int i = 0; i < entries; i++)
            {
                Undo(si);
            }
            Assert.Equal(0, s.get_schedules().members.Take(6).Sum(p => p.Take(11).Count(x => x.shift != "")));
            f.Close();
        }

        [Fact]
        public void Grid_writes_csv_next_to_the_project_and_prints_its_pages()
        {
            Form1 f = TestApp.Start();
            scheduling_input si = OpenInput(f);
            data_grid dg = si.get_data_grid();
            Enter(si, 3, 2, "日勤");
            string dir = Path.Combine(Path.GetTempPath(), "sched_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            f.save_file(Path.Combine(dir, "roster.snp"));
            // The CSV is written next to the saved project with the same base name. Its third line
            // must begin with the first staff row and its entry.
            Call(dg, "csv", new ToolStripMenuItem(), EventArgs.Empty);
            string[] lines = File.ReadAllLines(Path.Combine(dir, "roster.csv"));
            Assert.StartsWith("スタッフ名1,,日,", lines[2]);

            // No printer here: the print dialog is cancelled, and the test draws the pages itself (Mono's
            // PrintDocument.Print asks the printer for its paper before any PrintController runs).
            bool asked = false;
            Timer t = new Timer { Interval = 50 };
            t.Tick += (o, e) =>
            {
                foreach (Form d in Application.OpenForms.Cast<Form>().Where(x => x.Modal).ToList())
                {
                    asked = true;
                    d.DialogResult = DialogResult.Cancel;
                    d.Close();
                }
            };
            t.Start();
            Call(dg, "print", new ToolStripMenuItem(), EventArgs.Empty);
            // Disposing the timer also stops it; the print call has already returned by then.
            t.Dispose();
            Assert.True(asked);
            // OnBeginPrint and OnPrintPage are called directly. Each page is drawn into an 850 by
            // 1100 bitmap with a 50-pixel margin on every side, leaving 750 by 1000 inside.
            GridPrintDocument doc = new GridPrintDocument(dg.get_grid(), true);
            Call(doc, "OnBeginPrint", new PrintEventArgs());
            int pages = 0;
            PrintPageEventArgs pe;
            do
            {
                using (Bitmap page = new Bitmap(850, 1100))
                using (Graphics gr = Graphics.FromImage(page))
                {
                    gr.Clear(Color.White);
                    pe = new PrintPageEventArgs(gr, new Rectangle(50, 50, 750, 1000), new Rectangle(0, 0, 850, 1100), new PageSettings());
                    Call(doc, "OnPrintPage", pe);
                    // The pixel just inside the margin's top-left corner must have been drawn on.
                    Assert.NotEqual(Color.White.ToArgb(), page.GetPixel(52, 52).ToArgb());
                }
                pages++;
            } while (pe.HasMorePages && pages < 10);
            Assert.False(pe.HasMorePages);
            f.Close();
            Directory.Delete(dir, true);
        }
    }
}
