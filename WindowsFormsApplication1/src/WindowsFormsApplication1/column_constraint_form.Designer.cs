using System;
using System.Windows.Forms;
using System.Resources;
using System.Drawing;

namespace WindowsFormsApplication1
{
    public partial class column_constraint_form : System.Windows.Forms.Form
    {
        private System.Windows.Forms.TabControl tabControl1;
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(column_constraint_form));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Dock = DockStyle.Fill;

            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(829, 468);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.DrawItem += new DrawItemEventHandler(tabControl1_DrawItem);

            // 
            // column_constraint_form
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(829, 468);
            this.Controls.Add(this.tabControl1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "column_constraint_form";
            this.Text = "column_constraint";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.column_constraint_form_FormClosing);
            this.Load += new System.EventHandler(this.column_constraint_form_Load);
            this.ResumeLayout(false);

        }

    }
}
