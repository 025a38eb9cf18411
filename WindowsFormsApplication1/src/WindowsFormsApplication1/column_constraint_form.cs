/*
 * Keeps a tab control in step with the column constraint groups held by the singleA object. Each
 * group gets one column_constraint_page, stored in tm at the same index as the group in members
 * and shown as a tab. Insert and move change tm and the group list together, then rebuild the tabs
 * through tabpage_reorder, which renumbers every page; delete removes only the one tab. Tab
 * headers are owner-drawn in the group's colour. A user close only hides the form, while column
 * widths and window position are saved on every close.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Resources;
using System.Drawing;

namespace WindowsFormsApplication1
{
    public partial class column_constraint_form : Form
    {
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1805:DoNotInitializeUnnecessarily")]
        List<column_constraint_page> tm = new List<column_constraint_page>();
        private singleA SingleA;
        private Form1 form1;
        private SaveWindowPosition swp;
        private ResourceManager rm;
        /// <summary>
        /// When the form closes, only the page that is this same reference gets Save called; while
        /// it is null, no page is saved.
        /// </summary>
        public column_constraint_page column_width_changed_page;
        public column_constraint_form(singleA SingleA_, ResourceManager rm_, Form1 f)
        {
            rm = rm_;
            SingleA = SingleA_;
            form1 = f;
            this.InitializeComponent();
            this.Text = rm.GetString("columnconstraint");
            // Pages for every existing group are built here, before Load runs.
            set_datagridview_from_singleA(SingleA, rm);
        }
        public void open_constraint(string gr_name, int no)
        {
            // Finds the tab by its text, and the first match wins; if no tab has that name,
            // nothing changes.
            for (int i = tabControl1.TabPages.Count, j = 0;j < i;j++)
            {
                if (tabControl1.TabPages[j].Text == gr_name)
                {
                    tabControl1.SelectedIndex = j;
                    tm[j].open_constraint(no);
                    break;
                }
            }
        }
        public void tabpage_reorder()
        {
            // The count is captured once, and index 0 is removed that many times so every tab is
            // cleared; the tabs are then re-added in tm order, so each page's number equals its
            // index.
            for (int i = tabControl1.TabPages.Count, j = 0;j < i;j++)
            {
                tabControl1.TabPages.RemoveAt(0);
            }
            for (int i = 0;i < tm.Count;i++)
            {
                tm[i].set_page_no(i);
                tabControl1.TabPages.Add(tm[i].tabpage);
            }
        }
        public void solving_parameter_update()
        {
            form1.solving_parameter_update();
        }

        public void insert_page(int page, bool phase_mode_)
        {
            //新規ページを挿入して全部画面再描画
            for (int i = page + 1;i < tm.Count;i++)
            {
                tm[i].set_page_no(i + 1);
            }
            // The group is created in singleA first so its name can label the tab; make_tabpage
            // inserts the page into tm at the same index, and the reorder renumbers all pages.
            var group=SingleA.insert_column_group(page,rm, phase_mode_);
            var p = make_tabpage(page, group);
            tabpage_reorder();
            p.set_datagridview_from_singleA(SingleA, rm,group);

        }
        public void delete_page(int page)
        {
            // Deleting is refused while one group or fewer remains, so at least one page always
            // stays.
            if (SingleA.get_column_constraints().members.Count <= 1)
            {
                MessageBox.Show(rm.GetString("cantdeletepage"));
                return;
            }
            for (int i = page + 1;i < tm.Count;i++)
            {
                tm[i].set_page_no(i - 1);
            }
            var p = tm[page];
            // Only this tab is removed; the remaining tabs keep their order, so no reorder is
            // needed.
            tabControl1.Controls.Remove(p.tabpage);
            tm.Remove(tm[page]);
            SingleA.delete_column_group(page);
            solving_parameter_update();
        }
        public void tab_color_update()
        {
            tabControl1.Refresh();
        }
        /// <summary>
        /// Swaps the page with its left neighbour in both tm and members to keep them aligned; for
        /// example, move_left(2) swaps entries 1 and 2 in each list. Page 0 has no left neighbour,
        /// so nothing happens.
        /// </summary>
        public void move_left(int page)
        {
            if (page==0)
            {
                return;
            }
            var temp_page = tm[page-1];
            tm[page-1] = tm[page];
            tm[page] = temp_page;
            var temp_gr= SingleA.get_column_constraints().members[page-1];
            SingleA.get_column_constraints().members[page-1] = SingleA.get_column_constraints().members[page];
            SingleA.get_column_constraints().members[page] = temp_gr;
            tabpage_reorder();
        }
        public void move_right(int page)
        {
            // The last page has no right neighbour, so nothing happens.
            if (page >= tm.Count-1)
            {
                return ;
            }
            var temp_page = tm[page + 1];
            tm[page + 1] = tm[page];
            tm[page] = temp_page;

            var temp_gr = SingleA.get_column_constraints().members[page + 1];
            SingleA.get_column_constraints().members[page + 1] = SingleA.get_column_constraints().members[page];
            SingleA.get_column_constraints().members[page] = temp_gr;

            tabpage_reorder();
        }
        column_constraint_page make_tabpage(int i, column_constraints_group ccg)
        {
            var temp_tab_page = new TabPage();
            var page = new column_constraint_page(temp_tab_page, i,this);
            page.Dock = DockStyle.Fill;
            tm.Insert(i, page);
            temp_tab_page.Controls.Add(page);
            temp_tab_page.TabIndex = i;
            temp_tab_page.Text = ccg.def_name;
            temp_tab_page.UseVisualStyleBackColor = true;
            tabControl1.Controls.Add(temp_tab_page);
            page.PerformLayout();
            return page;
        }
        column_constraint_page get_page(int i, column_constraints_group ccg)
        {
            // An existing page is reused; otherwise a new one is made. Callers pass i rising from
            // 0, so the insert in make_tabpage lands at the end of tm.
            if (tm.Count > i)
            {
                return tm[i];
            }
            var page = make_tabpage(i, ccg);
            return page;
        }
        public void set_datagridview_from_singleA(singleA SingleA, ResourceManager rm)
        {
            // OwnerDrawFixed is needed for tabControl1_DrawItem to be called.
            tabControl1.DrawMode = TabDrawMode.OwnerDrawFixed;
            column_constraints cc = SingleA.get_column_constraints();
            int i = 0;
            foreach (var t in cc.members)
            {
                get_page(i, t).set_datagridview_from_singleA(SingleA, rm, t);
                i++;

            }
        }

        private void column_constraint_form_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A user close is cancelled and the form only hidden, so it can be shown again; other
            // close reasons go ahead. The saving below runs in both cases.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide();
            }
            column_constraints cc = SingleA.get_column_constraints();
            int i = 0;
            foreach (var t in cc.members)
            {
                column_constraint_page page = get_page(i, t);
                if (page == column_width_changed_page)
                {
                    page.Save();
                }
                i++;

            }
            if (swp != null)
            {
                swp.Save();
            }
        }

        private void tabControl1_DrawItem(object sender, DrawItemEventArgs e)
        {
            string page_title = ((TabControl)sender).TabPages[e.Index].Text;
            System.Drawing.Brush tb; System.Drawing.Brush cb;
            // The selected tab gets red text and the others black. The background is the group's
            // colour in both cases, found through e.Index in members.
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                tb = Brushes.Red;

                cb = new SolidBrush(SingleA.get_column_constraints().members[e.Index].get_tab_color());
            }
            else
            {
                tb = System.Drawing.Brushes.Black;

                cb = new SolidBrush(SingleA.get_column_constraints().members[e.Index].get_tab_color());
            }
            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;
            e.Graphics.FillRectangle(cb, e.Bounds);
            e.Graphics.DrawString(page_title, e.Font, tb, e.Bounds, sf);
        }

        private void column_constraint_form_Load(object sender, EventArgs e)
        {
            // swp is created here on Load, so the close handler checks it for null in case the
            // form closes before it has loaded.
            swp = new SaveWindowPosition(this);
            swp.Load();
        }
    }
}
