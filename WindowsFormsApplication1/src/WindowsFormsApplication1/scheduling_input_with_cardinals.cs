/*
 * Stacks a scheduling_input above a grid of per-task day-phase limits.
 * set_datagridview_from_singleA fills the schedule, makes horizontal scrolling of the schedule
 * move the limits grid, builds keys, and fills two rows per key. Any change of the current cell in
 * the limits grid runs save_data_grid, which saves the schedule and rebuilds days_property1 from
 * the grid. The limits columns take their widths from the schedule grid, column by column.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;

namespace WindowsFormsApplication1
{
    // The task schedule control of task_schedule_form: the task schedule input and, below it, each
    // task's maximum and minimum per day phase (task_schedules.days_property1).
    public class scheduling_input_with_cardinals : UserControl
    {
        private singleA SingleA;
        private ResourceManager rm;
        private SplitContainer splitContainer1;
        private scheduling_input scheduling_input1;
        private GridControl gridControl1;
        // One (task, attribute) per pair of rows: the maximum row, then the minimum row.
        private List<string2> keys = new List<string2>();

        public scheduling_input_with_cardinals()
        {
            InitializeComponent();
        }

        public void set_datagridview_from_singleA(singleA SingleA_, ResourceManager rm_, Form1 form1, bool phase_mode)
        {
            SingleA = SingleA_;
            rm = rm_;
            scheduling_input1.set_datagridview_from_singleA(SingleA, rm, form1, phase_mode);
            data_grid dg = scheduling_input1.get_data_grid();
            // Scrolling works one way only: the schedule drives the limits grid.
            dg.horizontalscrollHandler = (s, e) => gridControl1.LeftColIndex = dg.get_grid().LeftColIndex;
            dg.leftcolchangedHandler = dg.horizontalscrollHandler;

            // The tasks' limits as stored, then every task without any with the attribute "all".
            keys.Clear();
            foreach (string_string2_list ss in SingleA.get_task_schedules().days_property1)
            {
                // Entries with an empty task name are skipped.
                if (ss.task_name != "")
                {
                    foreach (string attribute in ss.Dic.Keys)
                    {
                        keys.Add(new string2(ss.task_name, attribute));
                    }
                }
            }
            foreach (string task in SingleA.get_primitive_task_collections(false))
            {
                if (!keys.Exists(k => k.first == task))
                {
                    keys.Add(new string2(task, rm.GetString("all")));
                }
            }

            int cols = SingleA.get_active_columns();
            // Row 0 is the header, so 3 keys use rows 0 to 6.
            gridControl1.RowCount = keys.Count * 2;
            // For example, with day_offset 2 and 10 active columns, ColCount is 11, so the day
            // columns are 2 to 11.
            gridControl1.ColCount = cols + data_grid.day_offset - 1;
            // The task name column stays in view while scrolling.
            gridControl1.Cols.FrozenCount = 1;
            gridControl1[0, 0].Text = rm.GetString("taskname");
            gridControl1[0, 1].Text = rm.GetString("attribute");
            for (int k = 0; k < keys.Count; k++)
            {
                List<string2> values = null;
                foreach (string_string2_list ss in SingleA.get_task_schedules().days_property1)
                {
                    // If several entries match, the last one wins.
                    if (ss.task_name == keys[k].first && ss.Dic.ContainsKey(keys[k].second))
                    {
                        values = ss.Dic[keys[k].second];
                    }
                }
                // Key 0 uses rows 1 and 2, key 1 uses rows 3 and 4.
                int r = 1 + k * 2;
                gridControl1[r, 0].Text = keys[k].first;
                gridControl1[r + 1, 0].Text = keys[k].first;
                gridControl1[r, 1].Text = keys[k].second + " " + rm.GetString("max");
                gridControl1[r + 1, 1].Text = keys[k].second + " " + rm.GetString("min");
                gridControl1[r, 1].CellType = GridCellTypeName.Header;
                gridControl1[r + 1, 1].CellType = GridCellTypeName.Header;
                for (int i = 0; i < cols; i++)
                {
                    // Phases with no stored value are shown blank.
                    bool has = values != null && values.Count > i;
                    gridControl1[r, data_grid.day_offset + i].Text = has ? values[i].first : "";
                    gridControl1[r + 1, data_grid.day_offset + i].Text = has ? values[i].second : "";
                }
            }
            set_column_widths();
        }

        public void set_default_cell_width(int w)
        {
            scheduling_input1.set_default_cell_width(w);
            set_column_widths();
        }

        // Stores the task schedule and the limits. Limits that are not numbers, or a maximum below
        // its minimum, are shown by task_schedules.eval_macro and the stored limits stay as they were.
        public void save_data_grid()
        {
            scheduling_input1.save_data_grid();
            List<string_string2_list> list = new List<string_string2_list>();
            for (int k = 0; k < keys.Count; k++)
            {
                int r = 1 + k * 2;
                List<string2> values = new List<string2>();
                // Reads the same columns from day_offset to ColCount that were filled; blank cells
                // are stored as empty strings.
                for (int c = data_grid.day_offset; c <= gridControl1.ColCount; c++)
                {
                    values.Add(new string2(gridControl1[r, c].Text.Trim(), gridControl1[r + 1, c].Text.Trim()));
                }
                // Keys of the same task are merged into one entry, with one dictionary item per
                // attribute.
                string_string2_list ss = list.Find(x => x.task_name == keys[k].first);
                if (ss == null)
                {
                    ss = new string_string2_list(keys[k].first, new Dictionary<string, List<string2>>());
                    list.Add(ss);
                }
                ss.Dic[keys[k].second] = values;
            }
            task_schedules ts = SingleA.get_task_schedules();
            // The old list is kept so it can be put back if eval_macro rejects the new one.
            List<string_string2_list> old = ts.days_property1;
            ts.set_days_property(list);
            if (!ts.eval_macro(SingleA, rm))
            {
                ts.set_days_property(old);
            }
        }

        // The limit columns line up with the task schedule's day phase columns.
        private void set_column_widths()
        {
            data_grid dg = scheduling_input1.get_data_grid();
            // Column c takes the schedule grid's width for column c, including the header columns.
            for (int c = 0; c <= gridControl1.ColCount; c++)
            {
                gridControl1.ColWidths[c] = dg.get_column_width(c);
            }
        }

        private void InitializeComponent()
        {
            this.splitContainer1 = new SplitContainer();
            this.scheduling_input1 = new scheduling_input();
            this.gridControl1 = new GridControl();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Orientation = Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.scheduling_input1);
            this.splitContainer1.Panel2.Controls.Add(this.gridControl1);
            this.splitContainer1.Size = new Size(1170, 399);
            this.splitContainer1.SplitterDistance = 280;
            this.splitContainer1.Name = "splitContainer1";
            // 
            // scheduling_input1
            // 
            this.scheduling_input1.Dock = DockStyle.Fill;
            this.scheduling_input1.Name = "scheduling_input1";
            // 
            // gridControl1
            // 
            this.gridControl1.Dock = DockStyle.Fill;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.CurrentCellChanged += (s, e) => save_data_grid();
            // 
            // scheduling_input_with_cardinals
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "scheduling_input_with_cardinals";
            this.Size = new Size(1170, 399);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
