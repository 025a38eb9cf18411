/*
 * Edits a schedule grid with a toolbar that holds an undo split button and one palette button per
 * label. Each call to set_datagridview_from_singleA rebuilds the palette, replaces data_grid1 with
 * a new grid wired to this control's handlers, and clears undo. A palette click or a double click
 * writes the selected entry into the grid. Before the grid changes cells or a filter, it calls a
 * handler that pushes a step and queues a save. Undo pops one step, restores cells or the filter,
 * and saves at once. The palette and undo need data_grid1 and SingleA, which are set only by
 * set_datagridview_from_singleA.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;

namespace WindowsFormsApplication1
{
    // The schedule input control around data_grid: what a click enters, and the undo stack.
    public class scheduling_input : UserControl
    {
        // One grid cell's shift entry, kept for undo.
        public class ShiftLevelPos
        {
            /// <summary>
            /// i and j locate the cell in the way data_grid uses them; C is the cell's back colour.
            /// </summary>
            public ShiftLevel SL;
            public int i;
            public int j;
            public Color C;
            public ShiftLevelPos(ShiftLevel SL_, int i_, int j_, Color C_)
            {
                SL = SL_;
                i = i_;
                j = j_;
                C = C_;
            }
            /// <summary>
            /// Uses white when the caller has no colour.
            /// </summary>
            public ShiftLevelPos(ShiftLevel SL_, int i_, int j_) : this(SL_, i_, j_, Color.White)
            {
            }
        }
        // One undo step; all_cells marks a whole-grid snapshot.
        public class undo_class
        {
            public List<ShiftLevelPos> lists;
            /// <summary>
            /// Passed back with the cells to data_grid.stack_to_cell.
            /// </summary>
            public int top_row;
            public int left_col;
            public bool all_cells;
            public undo_class(List<ShiftLevelPos> lists_, int top_row_, int left_col_, bool all_cells_)
            {
                lists = lists_;
                top_row = top_row_;
                left_col = left_col_;
                all_cells = all_cells_;
            }
        }

        private singleA SingleA;
        private ResourceManager rm;
        private Form1 form1;
        private bool phase_mode;
        private data_grid data_grid1;
        private ToolStrip toolStrip1;
        private ToolStripSplitButton undo_button;
        private List<label_tag_class> label_list = new List<label_tag_class>();
        // The palette entry that a click on a cell enters (an image index, -1 clears).
        private int selected_image = -1;
        /// <summary>
        /// Kept here so a rebuilt grid gets the latest width, including one set before any grid
        /// exists.
        /// </summary>
        private int default_cell_width = data_grid.default_cellwidth_;
        // Undo steps, last first: cell snapshots (undo_class) and earlier filters (string2 key, word).
        private Stack<object> undo_stack = new Stack<object>();

        public scheduling_input()
        {
            InitializeComponent();
        }

        // data_grid packs a soft level into the image index (level * labels + label), levels 0 to 7.
        public static ImageList make_image_list(List<label_tag_class> labels)
        {
            ImageList im = new ImageList();
            im.ColorDepth = ColorDepth.Depth32Bit;
            im.ImageSize = new Size(32, 32);
            // For example, with 3 labels, label 1 at level 2 is image 2 * 3 + 1 = 7; level 0 shows
            // the plain label and higher levels add the digit.
            for (int level = 0; level <= 7; level++)
            {
                foreach (label_tag_class ltc in labels)
                {
                    int height = 0;
                    string text = level == 0 ? ltc.label : ltc.label + level.ToString();
                    im.Images.Add(gloval.get_bitmap(32, text, ltc.label_color, true, ref height, 0));
                }
            }
            return im;
        }

        public data_grid get_data_grid()
        {
            return data_grid1;
        }

        // Builds the palette and a new grid from the project's schedule input (task schedule in phase mode).
        public void set_datagridview_from_singleA(singleA SingleA_, ResourceManager rm_, Form1 form1_, bool phase_mode_)
        {
            SingleA = SingleA_;
            rm = rm_;
            form1 = form1_;
            phase_mode = phase_mode_;
            // Steps from an earlier grid are dropped, because the grid they refer to is about to
            // be replaced.
            undo_stack.Clear();
            undo_button.Text = rm.GetString("undo");
            // The three dropdown items are looked up by position, in the order InitializeComponent
            // adds them.
            undo_button.DropDownItems[0].Text = rm.GetString("undo_by_each_staff_and_day");
            undo_button.DropDownItems[1].Text = rm.GetString("selected_portions");
            undo_button.DropDownItems[2].Text = rm.GetString("selected_portions_auto_shift");

            SingleA.make_label_tag_class(label_list, true, phase_mode ? label_tag_class.Type.SCHEDULE_TASK : label_tag_class.Type.SCHEDULE_INPUT);
            ImageList im = make_image_list(label_list);
            // Item 0 is the undo button; every earlier palette button is removed so the palette is
            // not duplicated.
            while (toolStrip1.Items.Count > 1)
            {
                toolStrip1.Items.RemoveAt(1);
            }
            for (int i = 0; i < label_list.Count; i++)
            {
                ToolStripButton b = new ToolStripButton();
                b.DisplayStyle = ToolStripItemDisplayStyle.Image;
                // Only images 0 to label_list.Count - 1 are used, which are the level 0 images.
                b.Image = im.Images[i];
                b.ToolTipText = label_list[i].shift_name;
                // The first entry is the empty label: it clears the cell.
                b.Tag = i == 0 ? -1 : i;
                b.Click += new EventHandler(palette_Click);
                toolStrip1.Items.Add(b);
            }

            // The old grid is taken out and disposed so only one grid sits in the control.
            if (data_grid1 != null)
            {
                Controls.Remove(data_grid1);
                data_grid1.Dispose();
            }
            data_grid1 = new data_grid();
            data_grid1.Dock = DockStyle.Fill;
            // The three snapshot handlers go through push, which also saves; the three list
            // handlers below push many steps without saving.
            data_grid1.undoCellHandler = (s, e) => push(data_grid1.cell_to_stack());
            data_grid1.undoCellAllHandler = (s, e) => push(data_grid1.cell_to_stack_all());
            // The filter step records the current filter name and option as a string2, which
            // undo_Click tells apart from undo_class.
            data_grid1.undoFilterHandler = (s, e) => push(new string2(SingleA.get_solutions().get_filter_name(), SingleA.get_solutions().get_filter_option()));
            data_grid1.undoStackByCellHandler = new EventHandler(undo_by_each_staff_and_day);
            data_grid1.undoStackBySelectedHandler = new EventHandler(undo_by_selected_portions);
            data_grid1.undoStackBySelectedAutoHandler = new EventHandler(undo_by_selected_portions_auto);
            data_grid1.send_assumptionHandler = (s, e) => save_data_grid();
            // A double click enters the current palette choice, just as a palette click does.
            data_grid1.dblclickHandler = (s, e) => data_grid1.set_cell_data(selected_image, 0);
            Controls.Add(data_grid1);
            // Bringing the grid to the front makes WinForms dock it last, so it fills the space
            // under the toolbar.
            data_grid1.BringToFront();

            // In phase mode the task schedule is edited, and the schedules are also passed to the
            // grid as a second list.
            List<List<ShiftLevel>> input = phase_mode ? SingleA.get_task_schedules().members : SingleA.get_schedules().members;
            data_grid1.set_default_cellwidth(default_cell_width);
            data_grid1.set_datagridview_from_singleA(SingleA, SingleA, rm, im, label_list, input,
                SingleA.get_schedules().members, form1, default_cell_width, phase_mode);
            // data_grid draws the entries without their locks; they are marked as set_cell_data marks them.
            GridControl g = data_grid1.get_grid();
            // input is indexed [person][day]; each cell sits at person + person_offset, day +
            // day_offset.
            for (int p = 0; p < input.Count; p++)
            {
                for (int d = 0; d < input[p].Count; d++)
                {
                    if (input[p][d].get_locked())
                    {
                        g[p + data_grid.person_offset, d + data_grid.day_offset].Tag = "locked";
                        g[p + data_grid.person_offset, d + data_grid.day_offset].BackColor = Color.Yellow;
                    }
                }
            }
        }

        public void set_default_cell_width(int w)
        {
            default_cell_width = w;
            // Before the first build the width is only stored.
            if (data_grid1 != null)
            {
                data_grid1.set_default_cellwidth(w);
                data_grid1.set_cell_width(w);
            }
        }

        // Stores the grid in the project (schedules, or task_schedules in phase mode).
        public void save_data_grid()
        {
            data_grid1.save_datagrid();
        }

        public void display_diff(History His)
        {
            data_grid1.display_diff(SingleA, His, true);
        }

        // The grid asks for a snapshot before it changes cells; the cells are stored once the change is done.
        private void push(object step)
        {
            undo_stack.Push(step);
            BeginInvoke(new MethodInvoker(save_data_grid));
        }

        private void push_list(List<undo_class> steps)
        {
            // Steps are pushed in list order, so the last step in the list is the first to be
            // undone.
            foreach (undo_class uc in steps)
            {
                undo_stack.Push(uc);
            }
        }

        private void palette_Click(object sender, EventArgs e)
        {
            // The Tag is -1 for the clearing entry, otherwise the label index.
            selected_image = (int)((ToolStripButton)sender).Tag;
            data_grid1.set_cell_data(selected_image, 0);
        }

        private void undo_Click(object sender, EventArgs e)
        {
            // An empty stack makes undo do nothing.
            if (undo_stack.Count == 0)
            {
                return;
            }
            object step = undo_stack.Pop();
            // Any other step is the string2 filter pushed by undoFilterHandler.
            if (step is undo_class)
            {
                data_grid1.stack_to_cell((undo_class)step);
            }
            else
            {
                data_grid1.undo_show_filter(((string2)step).first, ((string2)step).second);
            }
            // Unlike push, undo saves at once, since the cells are already restored.
            save_data_grid();
        }

        // The undo stack gets one step per entry, so each undo empties one more cell.
        private void undo_by_each_staff_and_day(object sender, EventArgs e)
        {
            // Called from the first dropdown item, or from the grid through
            // undoStackByCellHandler.
            push_list(data_grid1.get_undo_list_by_all_cells());
        }

        private void undo_by_selected_portions(object sender, EventArgs e)
        {
            // Called from the second dropdown item, or from the grid through
            // undoStackBySelectedHandler.
            push_list(data_grid1.get_undo_list_by_selected_portions());
        }

        private void undo_by_selected_portions_auto(object sender, EventArgs e)
        {
            // Called from the third dropdown item, or from the grid through
            // undoStackBySelectedAutoHandler.
            push_list(data_grid1.get_undo_list_by_selected_portions_auto());
        }

        /// <summary>
        /// The dropdown items are added with empty text; set_datagridview_from_singleA names them
        /// by index, so their order must stay the same.
        /// </summary>
        private void InitializeComponent()
        {
            this.toolStrip1 = new ToolStrip();
            this.undo_button = new ToolStripSplitButton();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // undo_button
            // 
            this.undo_button.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.undo_button.Name = "undo_button";
            this.undo_button.ButtonClick += new EventHandler(this.undo_Click);
            this.undo_button.DropDownItems.Add("", null, new EventHandler(this.undo_by_each_staff_and_day));
            this.undo_button.DropDownItems.Add("", null, new EventHandler(this.undo_by_selected_portions));
            this.undo_button.DropDownItems.Add("", null, new EventHandler(this.undo_by_selected_portions_auto));
            // 
            // toolStrip1
            // 
            this.toolStrip1.ImageScalingSize = new Size(32, 32);
            this.toolStrip1.Items.Add(this.undo_button);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Dock = DockStyle.Top;
            // 
            // scheduling_input
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.toolStrip1);
            this.Name = "scheduling_input";
            this.Size = new Size(763, 538);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
