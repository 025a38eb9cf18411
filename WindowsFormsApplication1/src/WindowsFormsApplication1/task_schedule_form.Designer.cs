namespace WindowsFormsApplication1
{
    partial class task_schedule_form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.scheduling_input_with_cardinals1 = new WindowsFormsApplication1.scheduling_input_with_cardinals();
            this.SuspendLayout();
            // 
            // scheduling_input_with_cardinals1
            // 
            this.scheduling_input_with_cardinals1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scheduling_input_with_cardinals1.Location = new System.Drawing.Point(0, 0);
            this.scheduling_input_with_cardinals1.Name = "scheduling_input_with_cardinals1";
            this.scheduling_input_with_cardinals1.Size = new System.Drawing.Size(1170, 399);
            this.scheduling_input_with_cardinals1.TabIndex = 0;
            // 
            // task_schedule_form
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1170, 399);
            this.Controls.Add(this.scheduling_input_with_cardinals1);
            this.Name = "task_schedule_form";
            this.Text = "task_schedule_form";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.task_schedule_form_FormClosing);
            this.Load += new System.EventHandler(this.task_schedule_form_Load);
            this.Leave += new System.EventHandler(this.task_schedule_form_Leave);
            this.ResumeLayout(false);

        }

        #endregion

        private scheduling_input_with_cardinals scheduling_input_with_cardinals1;
    }
}
