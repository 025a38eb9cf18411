using System.ComponentModel;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;

namespace WindowsFormsApplication1
{
    partial class row_constraint_page
    {
        /// <summary> 
        /// 必要なデザイナー変数です。
        /// </summary>
        private IContainer components = null;
        private constraint_base constraint_base1;



        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナーで生成されたコード

        /// <summary> 
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.constraint_base1 = new WindowsFormsApplication1.constraint_base();
            this.SuspendLayout();
            // 
            // constraint_base1
            // 
            this.constraint_base1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.constraint_base1.Location = new System.Drawing.Point(0, 0);
            this.constraint_base1.Name = "constraint_base1";
            this.constraint_base1.Size = new System.Drawing.Size(836, 594);
            this.constraint_base1.TabIndex = 0;
            // 
            // row_constraint_page
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.constraint_base1);
            this.Name = "row_constraint_page";
            this.Size = new System.Drawing.Size(836, 594);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
