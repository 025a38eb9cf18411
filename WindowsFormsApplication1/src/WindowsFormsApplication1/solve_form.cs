/*
 * Shows the project's solving parameters for editing and writes them back when Set is pressed. The
 * constructor localizes the captions, builds the grid columns, has solving_parameters rebuilt from
 * the project and then fills the grids with update_parameters. button1_Click commits any open edit
 * and checks every number cell of both grids before writing any row back, so a single bad cell
 * leaves all parameters unchanged.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

namespace WindowsFormsApplication1
{
    /// <summary>
    /// The solving parameters of the project: per soft level and constraint kind the sw_int entry
    /// (use, allowed errors, total errors, weight), the named solver parameters and the comment.
    /// Nothing is stored until Set is pressed.
    /// </summary>
    public class solve_form : tool_window
    {
        private singleA SingleA;
        private ResourceManager rm;
        private Form1 form1;
        private Button button1;
        private SplitContainer splitContainer1;
        private DataGridView dataGridView1;
        private DataGridView dataGridView2;
        private TextBox textBox1;

        public solve_form(singleA SingleA_, ResourceManager rm_, Form1 form1_)
        {
            SingleA = SingleA_;
            rm = rm_;
            form1 = form1_;
            InitializeComponent();
            this.Text = rm.GetString("menu_solve");
            set_form();
            // The levels are rebuilt from the constraints as the main window does after a change.
            SingleA.get_solving_parameters().get_solving_parameters(SingleA);
            update_parameters();
        }

        private void set_form()
        {
            button1.Text = rm.GetString("set");
            // update_parameters and button1_Click rely on this column order by index: level, kind,
            // use, value, total, weight.
            dataGridView1.Columns.Add("level", rm.GetString("softlevel"));
            dataGridView1.Columns.Add("key", rm.GetString("type"));
            dataGridView1.Columns.Add(new DataGridViewCheckBoxColumn() { Name = "use", HeaderText = rm.GetString("use") });
            dataGridView1.Columns.Add("value", rm.GetString("value"));
            dataGridView1.Columns.Add("total", rm.GetString("total_max_errors"));
            dataGridView1.Columns.Add("weight", rm.GetString("weight"));
            dataGridView1.Columns[0].ReadOnly = true;
            dataGridView1.Columns[1].ReadOnly = true;
            dataGridView2.Columns.Add("name", rm.GetString("name"));
            dataGridView2.Columns.Add("value", rm.GetString("value"));
            dataGridView2.Columns[0].ReadOnly = true;
        }

        /// <summary>
        /// Shows the project's solving parameters again, e.g. after the soft levels were rebuilt.
        /// </summary>
        public void update_parameters()
        {
            solving_parameters sp = SingleA.get_solving_parameters();
            dataGridView1.Rows.Clear();
            // Levels are shown in ascending order and parameter names are sorted, while the kinds
            // within a level keep the map's own order; both grids are cleared first so that a
            // repeated call does not add the rows twice.
            foreach (int level in new SortedSet<int>(sp.solving_map.Keys))
            {
                foreach (var kv in sp.solving_map[level])
                {
                    dataGridView1.Rows.Add(level, kv.Key, kv.Value.use, kv.Value.value, kv.Value.total_max_errors, kv.Value.weight);
                }
            }
            dataGridView2.Rows.Clear();
            foreach (string name in new SortedSet<string>(sp.parameters.Keys))
            {
                dataGridView2.Rows.Add(name, sp.get_parameter(name));
            }
            textBox1.Text = sp.get_comment();
        }

        // Every number cell must hold an integer; the first one that does not is marked red and
        // nothing is stored.
        private bool check_numbers(DataGridView g, int first_col)
        {
            // For dataGridView1 with first_col 2, the use checkbox column is skipped and columns 3
            // to 5 are parsed; an empty cell converts to "" and fails. Cells that pass are reset
            // to the default colour, which clears an earlier red mark, and the message gives the
            // row number counted from 1.
            foreach (DataGridViewRow r in g.Rows)
            {
                for (int j = first_col; j < g.ColumnCount; j++)
                {
                    int v;
                    if (g.Columns[j] is DataGridViewCheckBoxColumn) continue;
                    if (!int.TryParse(Convert.ToString(r.Cells[j].Value), out v))
                    {
                        r.Cells[j].Style.BackColor = Color.Red;
                        MessageBox.Show("(" + (r.Index + 1).ToString() + ")" + rm.GetString("valueisinvalid"));
                        return false;
                    }
                    r.Cells[j].Style.BackColor = Color.Empty;
                }
            }
            return true;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // EndEdit moves a value still being typed into its cell, so both the check and the
            // write see it.
            dataGridView1.EndEdit();
            dataGridView2.EndEdit();
            // dataGridView2 is checked only once dataGridView1 has passed.
            if (!check_numbers(dataGridView1, 2) || !check_numbers(dataGridView2, 1)) return;
            solving_parameters sp = SingleA.get_solving_parameters();
            foreach (DataGridViewRow r in dataGridView1.Rows)
            {
                int level = Convert.ToInt32(r.Cells[0].Value);
                string key = (string)r.Cells[1].Value;
                bool use = Convert.ToBoolean(r.Cells[2].Value);
                // Each row is written in two calls, one with the allowed and total error counts
                // and one with the weight, both carrying the same use flag.
                sp.set_softconstraint_parameter(level, key, use, Convert.ToInt32(r.Cells[3].Value), Convert.ToInt32(r.Cells[4].Value));
                sp.set_softconstraint_parameter(level, key, use, Convert.ToInt32(r.Cells[5].Value));
            }
            foreach (DataGridViewRow r in dataGridView2.Rows)
            {
                sp.set_parameter((string)r.Cells[0].Value, Convert.ToInt32(r.Cells[1].Value));
            }
            sp.set_comment(textBox1.Text);
        }

        private void InitializeComponent()
        {
            this.button1 = new System.Windows.Forms.Button();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.dataGridView2 = new System.Windows.Forms.DataGridView();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Dock = System.Windows.Forms.DockStyle.Top;
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(760, 30);
            this.button1.TabIndex = 0;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.dataGridView1);
            this.splitContainer1.Panel2.Controls.Add(this.dataGridView2);
            this.splitContainer1.Size = new System.Drawing.Size(760, 370);
            this.splitContainer1.SplitterDistance = 470;
            this.splitContainer1.TabIndex = 1;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersVisible = false;
            // 
            // dataGridView2
            // 
            this.dataGridView2.AllowUserToAddRows = false;
            this.dataGridView2.AllowUserToDeleteRows = false;
            this.dataGridView2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView2.Name = "dataGridView2";
            this.dataGridView2.RowHeadersVisible = false;
            // 
            // textBox1 (the comment)
            // 
            this.textBox1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox1.Size = new System.Drawing.Size(760, 60);
            this.textBox1.TabIndex = 2;
            // 
            // solve_form
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(760, 460);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.button1);
            this.Name = "solve_form";
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
