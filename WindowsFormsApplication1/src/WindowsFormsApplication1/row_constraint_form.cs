/*
 * Shows each row constraint group held by SingleA as one tab, and each tab hosts a
 * row_constraint_page. The list tm keeps its pages in the same order as the members of
 * get_row_constraints(). Insert, delete and move operations edit both lists, and most of them then
 * rebuild the tab strip through tabpage_reorder. Tabs are drawn by the form in each group's tab
 * colour. When the user closes the form, it is only hidden, and the changed page and the window
 * position are saved.
 */
using System;
using System.Resources;
using System.Windows.Forms;

namespace WindowsFormsApplication1 {
	public class row_constraint_form : Form {
		singleA SingleA;
		ResourceManager rm;
		SaveWindowPosition swp;
		Form1 form1;
		/// <summary>
		/// Set from outside this form; FormClosing saves only the page stored here.
		/// </summary>
		public row_constraint_page column_width_changed_page;
		System.ComponentModel.IContainer components;
		TabControl tabControl1;
		/// <summary>
		/// Index n here and index n of the row constraint members refer to the same group, and
		/// after tabpage_reorder also to tab n.
		/// </summary>
		System.Collections.Generic.List<row_constraint_page> tm =
			new System.Collections.Generic.List<row_constraint_page>();

		public row_constraint_form(singleA SingleA_, ResourceManager rm_, Form1 form1_) {
			rm = rm_;
			SingleA = SingleA_;
			form1 = form1_;
			InitializeComponent();
			Text = rm.GetString("rowconstraint");
			set_datagridview_from_singleA(SingleA, rm);
		}

		/// <summary>
		/// Selects the first tab whose title equals gr_name and passes no to its page; nothing
		/// happens if no title matches.
		/// </summary>
		public void open_constraint(string gr_name, int no) {
			int page_count = tabControl1.TabPages.Count;
			for (int n = 0; n < page_count; n++) {
				if (tabControl1.TabPages[n].Text == gr_name) {
					tabControl1.SelectedIndex = n;
					tm[n].open_constraint(no);
					return;
				}
			}
		}

		/// <summary>
		/// The tab at e.Index is filled with the colour of the group at the same index. The
		/// selected tab's text is red and the others are black.
		/// </summary>
		void TabControl1_DrawItem(object sender, DrawItemEventArgs e) {
			var tabName = ((TabControl)sender).TabPages[e.Index].Text;
			System.Drawing.Brush itemBrush;
			System.Drawing.Brush itemColor;

			if ((e.State & DrawItemState.Selected) == DrawItemState.Selected) {
				itemBrush = System.Drawing.Brushes.Red;
				itemColor = new System.Drawing.SolidBrush(SingleA.get_row_constraints().members[e.Index].get_tab_color());
			} else {
				itemBrush = System.Drawing.Brushes.Black;
				itemColor = new System.Drawing.SolidBrush(SingleA.get_row_constraints().members[e.Index].get_tab_color());
			}

			var stringFormat = new System.Drawing.StringFormat();
			stringFormat.Alignment = System.Drawing.StringAlignment.Center;
			stringFormat.LineAlignment = System.Drawing.StringAlignment.Center;
			e.Graphics.FillRectangle(itemColor, e.Bounds);
			e.Graphics.DrawString(tabName, e.Font, itemBrush, e.Bounds, stringFormat);
		}

		public void solving_parameter_update() {
			form1.solving_parameter_update();
		}

		public void tab_color_update() {
			tabControl1.Refresh();
		}

		/// <summary>
		/// The count is read before the loop, so the tabs are removed from index 0 until none
		/// remain. The pages in tm are then added back in list order and renumbered 0, 1, 2 and so
		/// on.
		/// </summary>
		public void tabpage_reorder() {
			int tm_count = tabControl1.TabPages.Count;
			for (int i = 0; i < tm_count; i++) {
				tabControl1.TabPages.RemoveAt(0);
			}
			for (int i = 0; i < tm.Count; i++) {
				tm[i].set_page_no(i);
				tabControl1.TabPages.Add(tm[i].tabpage);
			}
		}

		/// <summary>
		/// The new group and its page are both placed at index page. For example, with three pages,
		/// insert_page(1) shifts the old pages 1 and 2 to indexes 2 and 3.
		/// </summary>
		public void insert_page(int page, bool phase_mode = false) {
			for (int i = page + 1; i < tm.Count; i++) {
				tm[i].set_page_no(i + 1);
			}
			var crcg = SingleA.insert_row_group(page, rm, phase_mode);
			var ret = make_tabpage(page, crcg);
			tabpage_reorder();
			ret.set_datagridview_from_singleA(SingleA, rm, crcg);
		}

		//sheet削除
		public void delete_page(int page) {
			// The last remaining group cannot be deleted.
			if (SingleA.get_row_constraints().members.Count <= 1) {
				MessageBox.Show(rm.GetString("cantdeletepage"));
				return;
			}

			for (int i = page + 1; i < tm.Count; i++) {
				tm[i].set_page_no(i - 1);
			}

			var crp = tm[page];
			// The tab, the tm entry and the group at the same index are all removed so the three
			// stay aligned.
			tabControl1.Controls.Remove(crp.tabpage);
			tm.Remove(tm[page]);
			SingleA.get_row_constraints().delete_row_group(page);

			solving_parameter_update();
		}

		/// <summary>
		/// Swaps indexes 1 and 2 for move_left(2), in tm and in the members alike. Page 0 stays
		/// where it is.
		/// </summary>
		public void move_left(int page) {
			if (page == 0)
				return;
			var o = tm[page - 1];
			tm[page - 1] = tm[page];
			tm[page] = o;
			row_constraints_group ccg = SingleA.get_row_constraints().members[page - 1];
			SingleA.get_row_constraints().members[page - 1] = SingleA.get_row_constraints().members[page];
			SingleA.get_row_constraints().members[page] = ccg;
			tabpage_reorder();
		}

		/// <summary>
		/// Swaps with the right neighbour; the last page stays where it is.
		/// </summary>
		public void move_right(int page) {
			if (page >= tm.Count - 1)
				return;
			var o = tm[page + 1];
			tm[page + 1] = tm[page];
			tm[page] = o;
			row_constraints_group ccg = SingleA.get_row_constraints().members[page + 1];
			SingleA.get_row_constraints().members[page + 1] = SingleA.get_row_constraints().members[page];
			SingleA.get_row_constraints().members[page] = ccg;
			tabpage_reorder();
		}

		row_constraint_page make_tabpage(int i, row_constraints_group ccg) {
			var tp = new TabPage();
			var ctp = new row_constraint_page(tp, i, this);
			ctp.Dock = DockStyle.Fill;
			tm.Insert(i, ctp);
			tp.Controls.Add(ctp);
			tp.TabIndex = i;
			tp.Text = ccg.def_name;
			tp.UseVisualStyleBackColor = true;
			tabControl1.Controls.Add(tp);
			ctp.PerformLayout();

			return ctp;
		}

		/// <summary>
		/// Callers walk the members from index 0, so a missing page is always created at the end of
		/// tm.
		/// </summary>
		row_constraint_page get_page(int i, row_constraints_group ccg) {
			if (tm.Count > i) {
				return tm[i];
			} else {
				return make_tabpage(i, ccg);
			}
		}

		public void set_datagridview_from_singleA(singleA SingleA, ResourceManager rm) {
			tabControl1.DrawMode = TabDrawMode.OwnerDrawFixed;
			tabControl1.DrawItem += new DrawItemEventHandler(TabControl1_DrawItem);

			var rc = SingleA.get_row_constraints();
			int i = 0;
			foreach (var c in rc.members) {
				get_page(i, c).set_datagridview_from_singleA(SingleA, rm, c);
				i++;
			}
		}

		/// <summary>
		/// Other close reasons are not cancelled and let the form close, but the saves below run
		/// either way.
		/// </summary>
		void row_constraint_form_FormClosing(object sender, FormClosingEventArgs e) {
			if (e.CloseReason == CloseReason.UserClosing) {
				e.Cancel = true;
				Hide();
			}
			var rc = SingleA.get_row_constraints();
			int i = 0;
			foreach (var c in rc.members) {
				var p = get_page(i, c);
				if (p == column_width_changed_page) {
					p.Save();
				}
				i++;
			}
			// swp is created only in Load, so it can still be null here.
			if (swp != null) {
				swp.Save();
			}
		}

		void row_constraint_form_Load(object sender, EventArgs e) {
			swp = new SaveWindowPosition(this);
			swp.Load();
		}

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(row_constraint_form));
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.Location = new System.Drawing.Point(0, 0);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(829, 449);
			this.tabControl1.TabIndex = 0;
			// 
			// row_constraint_form
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(829, 449);
			this.Controls.Add(this.tabControl1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "row_constraint_form";
			this.Text = "row_constraint_form";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.row_constraint_form_FormClosing);
			this.Load += new System.EventHandler(this.row_constraint_form_Load);
			this.ResumeLayout(false);

		}
	}
}
