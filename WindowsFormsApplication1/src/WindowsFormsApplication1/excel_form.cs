/*
 * A window that hosts the macro definition page as its first tab and can add numbered excel_page
 * tabs after it when asked. The constructor needs the singleA and ResourceManager before anything
 * else: it sets the localized titles and hands both to define_page1, which fills its grid. A user
 * close only hides the window, so the same instance with its tabs can be shown again, while column
 * widths and window position are saved on each closing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using System.Data.OleDb;
using Syncfusion.Windows.Forms.Grid;
using ExtensionMethods;
using ClassLibrary1;

namespace WindowsFormsApplication1
{
    public class excel_form : Form
    {
        private singleA SingleA;
        /// <summary>
        /// Extra pages by index; tm[i] sits in tab i + 1 because tabPage1 holds the definition
        /// page.
        /// </summary>
        private List<excel_page> tm = new List<excel_page>();
        private ResourceManager rm;
        private SaveWindowPosition swp;
        private Form1 form1;
        private IContainer components;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private define_page define_page1;
        public excel_form(singleA SingleA_, ResourceManager rm_, Form1 form1_)
        {
            SingleA = SingleA_;
            rm = rm_;
            form1 = form1_;
            InitializeComponent();
            this.Text = rm.GetString("macrodef");
            set_datagridview_from_singleA(SingleA, rm);

            tabPage1.Text = rm.GetString("macrodef");
            define_page1.set_datagridview_from_singleA(SingleA, this, rm);
        }
        /// <summary>
        /// Builds tab i and inserts its page at position i of tm, so i must not exceed tm.Count.
        /// Titles are 1-based: i = 0 gives the excel name followed by 1.
        /// </summary>
        private excel_page make_tabpage(int i)
        {
            TabPage tp = new TabPage();
            excel_page tmp = new excel_page(tp, i, this,rm);
            tmp.Dock = DockStyle.Fill;
            tm.Insert(i, tmp);
            tp.Controls.Add(tmp);
            tp.TabIndex = i + 1;
            tp.Text = rm.GetString("excel") + (i + 1).ToString();
            tp.UseVisualStyleBackColor = true;
            tabControl1.Controls.Add(tp);
            tmp.PerformLayout();
            return tm[i];
        }
        private excel_page get_page(int i)
        {
            // Returns the existing page or creates it; only i equal to tm.Count can be created,
            // because make_tabpage inserts at i.
            if (tm.Count() > i)
            {
                return tm[i];
            }
            else
            {
                return(make_tabpage(i));
            }
        }
        public void set_datagridview_from_singleA(singleA SingleA, ResourceManager rm)
        {
        }

        private void excel_form_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // Cancelling a user close keeps the form alive for reuse; closes for other reasons
                // go ahead.
                e.Cancel = true;
                Hide();
            }
            define_page1.Save();
            
            // swp is created only in the Load handler, so it can still be null here.
            if (swp!=null)
            {
                swp.Save();
            }
        }

        private void excel_form_Load(object sender, EventArgs e)
        {
            swp = new SaveWindowPosition(this);
            swp.Load();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(excel_form));
            this.tabControl1 = new TabControl();
            this.tabPage1 = new TabPage();
            this.define_page1 = new define_page();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Dock = DockStyle.Fill;
            this.tabControl1.Location = new Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(766, 387);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.define_page1);
            this.tabPage1.Location = new Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new Padding(3);
            this.tabPage1.Size = new Size(758, 361);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // define_page1
            // 
            this.define_page1.Dock = DockStyle.Fill;
            this.define_page1.Location = new Point(3, 3);
            this.define_page1.Name = "define_page1";
            this.define_page1.Size = new Size(752, 355);
            this.define_page1.TabIndex = 0;
            // 
            // excel_form
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(766, 387);
            this.Controls.Add(this.tabControl1);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "excel_form";
            this.Text = "excel_form";
            this.FormClosing += new FormClosingEventHandler(this.excel_form_FormClosing);
            this.Load += new EventHandler(this.excel_form_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
