/*
 * Shows each solution held by SingleA on its own tab page, with one solution_page per solution
 * kept in tm in the same order as the tabs. Layout changes made on one page, such as split ratios,
 * fonts and cell widths, are passed through this form to the other pages. The form also stores the
 * split ratios so that pages set up later start with them. Command options are written to the
 * solutions object first and then to every page. When the user closes the form it is only hidden,
 * and its window position is read on Load and saved on closing.
 */
namespace WindowsFormsApplication1
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Resources;
    using System.Text;
    using System.Windows.Forms;

    // タブページ群にソリューションを表示するフォームのクラス
    public partial class solution_form : Form
    {
        /// <summary>
        /// Source of the solutions that are mapped to pages, and of the phase mode used for the
        /// Excel export.
        /// </summary>
        private singleA SingleA;
        private ResourceManager rm;

        /// <summary>
        /// Stays null until solution_form_Load runs, which is why the closing handler checks it
        /// before saving.
        /// </summary>
        private SaveWindowPosition swp = null;      // アプリケーションの前回終了時の ウィンドウの座標を格納するためのクラスのインスタンス

        public Form1 form1;                         // 親フォームへの参照

        // 注意点:すべてのソリューションタブページコントロールで分割位置は同じとする
        public double initial_dis1 = 0.8;
        /// <summary>
        /// Both ratios are handed to every page in set_datagridview_from_singleA and updated by the
        /// set_split distance methods, so pages filled later use the latest values.
        /// </summary>
        public double initial_dis2 = 0.2;

        // タブコントロールの多重化
        private List<solution_page> tm = new List<solution_page>();

        public solution_form(singleA SingleA_, ResourceManager rm_, Form1 form1_)
        {
            SingleA = SingleA_;
            rm = rm_;
            form1 = form1_;
            // Must run before the mapping below, because pages are added to tabControl1, which is
            // created here; the title is set afterwards to replace the designer text.
            InitializeComponent();

            // フォームのタイトルを設定する
            this.Text = rm.GetString("solutions");

            // solutions を解とタブページのテーブルにマップする
            set_datagridview_from_singleA(SingleA, rm);
        }

        // タブページをタブページ群から取り外す
        public void clear_tab_pages()
        {
            // Emptying tm as well means the next mapping builds fresh pages starting from index 0.
            tabControl1.Controls.Clear();
            tm.Clear();
        }

        // 最初のタブページの値を excel 出力する
        public void solution_excel_export()
        {
            foreach (var sp in tm)      // すべてのタブページに対して
            {
                sp.excel_export(SingleA.get_phase_mode());
                // Ends the loop after the first page, so only that page is exported, and nothing
                // is exported when there are no pages.
                break;
            }
        }
        // すべてのタブページにセルのサイズをセットする
        public void set_cell_size(int w)
        {
            foreach (var sp in tm)      // すべてのタブページに対して
            {
                sp.set_cell_size(w);
            }
        }
        // すべてのタブページに上の行の大きさを指定する
        public void set_split1_distance(solution_page except, double dis)
        {
            // The new ratio is stored before the loop; the page given as except is not updated by
            // this method.
            initial_dis1 = dis;
            foreach (var sp in tm)      // すべてのタブページに対して
            {
                if (sp != except)
                {
                    sp.set_split1_distance(dis);
                }
            }
        }
        // すべてのタブページに左の列の大きさを指定する
        public void set_split2_distance(solution_page except, double dis)
        {
            initial_dis2 = dis;
            foreach (var sp in tm)      // すべてのタブページに対して
            {
                if (sp != except)
                {
                    sp.set_split2_distance(dis);
                }
            }
        }
        // 差分解を表示する
        public void display_diff(History His)
        {
            form1.update_schedule(this, true);
            form1.display_diff(His);
        }
        // グラフ表示を更新する
        public void update_schedule_form()
        {
            form1.update_schedule(this, true);
        }

        // すべてのタブページの command_option を設定する
        public void propagate_grid2(List<command_options> co, solution_page except)
        {
            // solutions               に 可能解のコマンドを格納
            SingleA.get_solutions().set_grid2_commands(co);

            // すべてのタブページの表示を 可能解のコマンドに反映
            foreach (var sp in tm)      // すべてのタブページに対して
            {
                // The except argument is not used here, so every page, including the one that made
                // the change, receives co.
                sp.set_grid2_commands(co);
            }
        }

        // すべてのタブページの command_option を設定する
        public void propagate_grid1(List<command_options> co, solution_page except)
        {
            // solutions               に 可能解のコマンドを格納
            SingleA.get_solutions().set_grid1_commands(co);

            // すべてのタブページの表示を 可能解のコマンドに反映
            foreach (var sp in tm)      // すべてのタブページに対して
            {
                sp.set_grid1_commands(co);
            }
        }
        // すべてのタブページにデフォルトフォントを設定する
        public void set_default_font(solution_page except, bool en)
        {
            foreach (var sp in tm)      // すべてのタブページに対して
            {
                if (sp != except)
                {
                    sp.set_default_font(en);
                }
            }
        }
        // すべてのタブページのデフォルトセルの大きさを設定する
        public void set_default_cell_width(int w)
        {
            foreach (var sp in tm)      // すべてのタブページに対して
            {
                sp.set_default_cell_width(w);
            }
        }
        // セルのデフォルト値を返す
        public int get_default_cell_width()
        {
            // Returned when there are no pages; otherwise the first page's value replaces it.
            int r = 40;

            foreach (var sp in tm)      // すべてのタブページに対して
            {
                r = sp.get_default_cell_width();
                break;
            }
            return r;
        }
        #region タブページの多重化処理

        // タブページを生成する
        private solution_page make_tabpage(int i)
        {
            TabPage tp = new TabPage();

            solution_page sp = new solution_page(tp, i, this);
            sp.Dock = DockStyle.Fill;

            int w = form1.get_default_cell_width_sol();
            sp.set_default_cell_width(w);

            // get_page only calls this when i is at least tm.Count, and the mapping asks for
            // indexes in ascending order, so i equals the count. For example, with 2 pages, index
            // 2 becomes the third entry.
            tm.Insert(i, sp);           // insert で生成しないと追加するとき指定できない
            tp.Controls.Add(sp);

            tp.TabIndex = i;
            // Labels are 1-based, so i = 0 gives the "solution" resource string followed by "1".
            tp.Text = rm.GetString("solution") + (i + 1).ToString();
            tp.UseVisualStyleBackColor = true;
            tabControl1.Controls.Add(tp);
            sp.PerformLayout();     // タブページを生成時にセルの大きさをセット

            return sp;
        }
        // i 番目のタブページを返す
        private solution_page get_page(int i)
        {
            if (tm.Count > i)
            {
                return tm[i];       // i 個までの追加はいつでもＯＫ
            }
            else
            {
                return make_tabpage(i);
            }
        }
        // solutions を解とタブページのテーブルにマップする
        public void set_datagridview_from_singleA(singleA SingleA, ResourceManager rm)
        {
            solutions sols = SingleA.get_solutions();

            // タブページがタブページ群に無ければそれらを生成する
            int j = 0;
            // The first pass makes sure a page exists for every solution, and the second pass
            // fills them. Pages left over from a longer earlier list are not removed here.
            foreach (solution k in sols.members)
            {
                get_page(j);
                j++;
            }
            j = 0;
            foreach (solution k in sols.members)
            {
                get_page(j).set_datagridview_from_singleA(SingleA, j, rm, k, form1, initial_dis1, initial_dis2);
                j++;
            }
        }

        #endregion

        #region フォーム関数

        // フォームが閉じたとき
        private void solution_form_FormClosing(object sender, FormClosingEventArgs e)
        {
            // ユーザーのフォーム操作により閉じられたとき
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // Only a close started by the user is cancelled; other close reasons let the form
                // close. The position is saved in both cases.
                e.Cancel = true;    // フォームを破棄せず非表示にする
                this.Hide();
            }
            // フォームの位置を保存
            if (swp != null)
            {
                swp.Save();
            }
        }

        // フォームが表示されたとき
        private void solution_form_Load(object sender, EventArgs e)
        {
            // フォームの位置を読込
            swp = new SaveWindowPosition(this);
            swp.Load();

            // デフォルトセルの大きさを設定する
            int w = form1.get_default_cell_width_sol();
            // Reapplies the width from form1 to pages already created in the constructor.
            set_default_cell_width(w);
        }

        #endregion

        #region 残り

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
