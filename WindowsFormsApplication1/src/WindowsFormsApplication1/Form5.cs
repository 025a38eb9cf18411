/*
 * Edits four solving-parameter texts, one multiline TextBox each, with tabs built at runtime from
 * the keys array. set_form fills the boxes from the project with Windows line breaks. The Set
 * button writes all four back with plain '\n' breaks. It then calls
 * Form1.solving_parameter_update, so the soft levels are rebuilt and an open solving window is
 * refreshed. Nothing is stored until Set is pressed.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using System.Windows.Forms;

namespace WindowsFormsApplication1
{
    /// <summary>
    /// The external constraint texts of the solving parameters: the constraint text, the Python
    /// script and the two Python property files, one tab each. Set stores all four and rebuilds
    /// the soft levels, since levels named in the texts ("S03:", AddSoft(..., 3)) become levels.
    /// </summary>
    public class Form5 : tool_window
    {
        private singleA SingleA;
        private ResourceManager rm;
        private Form1 form1;
        private Button button1;
        private TabControl tabControl1;
        private List<TextBox> texts = new List<TextBox>();
        /// <summary>
        /// The order fixes the indexes: texts[0] to texts[3] in button1_Click and the values in
        /// set_form follow it. Each key is also the resource key of its tab title.
        /// </summary>
        static readonly string[] keys = { "externalconstraint", "externalconstraintpython", "pythonpropertyfile", "pythonpropertyfilepost" };

        public Form5(singleA SingleA_, ResourceManager rm_, Form1 form1_)
        {
            SingleA = SingleA_;
            rm = rm_;
            form1 = form1_;
            InitializeComponent();
            this.Text = rm.GetString("menu_external");
            set_form();
        }

        private void set_form()
        {
            button1.Text = rm.GetString("set");
            solving_parameters sp = SingleA.get_solving_parameters();
            string[] values = { sp.external_constraint, sp.external_constraint_python, sp.python_property_file, sp.python_property_file_post };
            // A null value becomes an empty box. "a\nb" and "a\r\nb" both become "a\r\nb", since a
            // multiline TextBox only breaks lines on "\r\n".
            for (int i = 0; i < keys.Length; i++)
            {
                TextBox t = new TextBox();
                t.Dock = DockStyle.Fill;
                t.Multiline = true;
                t.AcceptsReturn = true;
                t.AcceptsTab = true;
                t.WordWrap = false;
                t.ScrollBars = ScrollBars.Both;
                // The texts are split on '\n' when they are read.
                t.Text = (values[i] ?? "").Replace("\r\n", "\n").Replace("\n", "\r\n");
                TabPage tp = new TabPage(rm.GetString(keys[i]));
                tp.Controls.Add(t);
                tabControl1.TabPages.Add(tp);
                texts.Add(t);
            }
        }

        /// <summary>
        /// Each "\r\n" becomes "\n" again, so "a\r\nb" is stored as "a\nb". All four texts are
        /// written even if only one changed.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            solving_parameters sp = SingleA.get_solving_parameters();
            sp.set_external_constraint(texts[0].Text.Replace("\r\n", "\n"));
            sp.set_external_constraint_python(texts[1].Text.Replace("\r\n", "\n"));
            sp.set_python_property_file(texts[2].Text.Replace("\r\n", "\n"));
            sp.set_python_property_file_post(texts[3].Text.Replace("\r\n", "\n"));
            form1.solving_parameter_update();
        }

        /// <summary>
        /// tabControl1 is added before button1 so that the Fill-docked tabs take the space left
        /// below the Top-docked button. The pages themselves are added in set_form.
        /// </summary>
        private void InitializeComponent()
        {
            this.button1 = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Dock = System.Windows.Forms.DockStyle.Top;
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(700, 30);
            this.button1.TabIndex = 0;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.Size = new System.Drawing.Size(700, 420);
            this.tabControl1.TabIndex = 1;
            // 
            // Form5
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(700, 450);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.button1);
            this.Name = "Form5";
            this.ResumeLayout(false);
        }
    }
}
