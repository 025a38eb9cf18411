/*
 * Shows each pair constraint group of the project on its own tab of an owner-drawn TabControl,
 * each tab holding a pair_constraint_page. make_tabpage inserts a page into tm at a given index
 * but appends its tab at the end, so tabpage_reorder rebuilds the tab order from tm and renumbers
 * the pages. insert_page and delete_page change the project's group list and tm at the same index
 * before reordering. Tab colours are read from the project's groups on every redraw.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using System.Windows.Forms;

namespace WindowsFormsApplication1
{
    /// <summary>
    /// The pair constraint window: one tab per pair_constraints_group. Tab i, tm[i] and members[i]
    /// always describe the same group.
    /// </summary>
    public class pair_force_form : tool_window
    {
        private singleA SingleA;
        private ResourceManager rm;
        private Form1 form1;
        /// <summary>
        /// Set from outside the form; save_widths saves it only while the page is still in tm.
        /// </summary>
        public pair_constraint_page column_width_changed_page;
        TabControl tabControl1;
        List<pair_constraint_page> tm = new List<pair_constraint_page>();

        public pair_force_form(singleA SingleA_, ResourceManager rm_, Form1 form1_)
        {
            SingleA = SingleA_;
            rm = rm_;
            form1 = form1_;
            InitializeComponent();
            this.Text = rm.GetString("menu_pairconstraints");
            set_datagridview_from_singleA(SingleA, rm);
        }

        void tabControl1_DrawItem(object sender, DrawItemEventArgs e)
        {
            string tabName = ((TabControl)sender).TabPages[e.Index].Text;
            // The selected tab's caption is red and the others are black.
            System.Drawing.Brush itemBrush = (e.State & DrawItemState.Selected) == DrawItemState.Selected ? System.Drawing.Brushes.Red : System.Drawing.Brushes.Black;
            // e.Index is a tab index used as a group index, which holds only while tabs, tm and
            // members stay aligned.
            var itemColor = new System.Drawing.SolidBrush(SingleA.get_pair_constraints().members[e.Index].get_tab_color());
            var stringFormat = new System.Drawing.StringFormat();
            stringFormat.Alignment = System.Drawing.StringAlignment.Center;
            stringFormat.LineAlignment = System.Drawing.StringAlignment.Center;
            e.Graphics.FillRectangle(itemColor, e.Bounds);
            e.Graphics.DrawString(tabName, e.Font, itemBrush, e.Bounds, stringFormat);
        }

        public void solving_parameter_update()
        {
            form1.solving_parameter_update();
        }

        public void tab_color_update()
        {
            // Refresh repaints the tabs, so DrawItem reads the new group colours.
            tabControl1.Refresh();
        }

        /// <summary>
        /// For example, inserting at 1 into pages A,B gives tm A,X,B but tabs A,B,X; this turns the
        /// tabs into A,X,B with page numbers 0, 1 and 2.
        /// </summary>
        void tabpage_reorder()
        {
            // The count is read first because it shrinks with each removal.
            int tm_count = tabControl1.TabPages.Count;
            for (int i = 0; i < tm_count; i++)
            {
                tabControl1.TabPages.RemoveAt(0);
            }
            for (int i = 0; i < tm.Count; i++)
            {
                tm[i].set_page_no(i);
                tabControl1.TabPages.Add(tm[i].tabpage);
            }
        }

        public void insert_page(int page, bool phase_mode = false)
        {
            // The group is created first, so members[page] exists when the new tab is drawn and
            // filled.
            var group = SingleA.insert_pair_group(page, rm, phase_mode);
            var ret = make_tabpage(page, group);
            tabpage_reorder();
            // The page is filled only after reordering has given it its final number.
            ret.set_datagridview_from_singleA(SingleA, rm, group);
        }

        public void delete_page(int page)
        {
            // At least one group is kept.
            if (SingleA.get_pair_constraints().members.Count <= 1)
            {
                MessageBox.Show(rm.GetString("cantdeletepage"));
                return;
            }
            // The tab, the page and the group are removed at the same index, so the three lists
            // stay aligned.
            tabControl1.TabPages.Remove(tm[page].tabpage);
            tm.RemoveAt(page);
            SingleA.get_pair_constraints().delete_row_group(page);
            tabpage_reorder();
            solving_parameter_update();
        }

        pair_constraint_page make_tabpage(int i, pair_constraints_group ccg)
        {
            var tp = new TabPage();
            var ctp = new pair_constraint_page(tp, i, this);
            ctp.Dock = DockStyle.Fill;
            tm.Insert(i, ctp);
            tp.Controls.Add(ctp);
            tp.Text = ccg.def_name;
            tp.UseVisualStyleBackColor = true;
            tabControl1.TabPages.Add(tp);
            return ctp;
        }

        public void set_datagridview_from_singleA(singleA SingleA, ResourceManager rm)
        {
            // Pages are made in member order and each tab is appended, so tab order already
            // matches without a reorder.
            int i = 0;
            foreach (var c in SingleA.get_pair_constraints().members)
            {
                make_tabpage(i, c).set_datagridview_from_singleA(SingleA, rm, c);
                i++;
            }
        }

        protected override void save_widths()
        {
            // A page deleted after its widths changed is not saved.
            if (column_width_changed_page != null && tm.Contains(column_width_changed_page))
            {
                column_width_changed_page.Save();
            }
        }

        void InitializeComponent()
        {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.Size = new System.Drawing.Size(1000, 449);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.tabControl1_DrawItem);
            // 
            // pair_force_form
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 449);
            this.Controls.Add(this.tabControl1);
            this.Name = "pair_force_form";
            this.ResumeLayout(false);
        }
    }
}
