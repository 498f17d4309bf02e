namespace GalviDex.NORDERIA.WT_URI_Handler
{
    partial class SimpleActionProgressReporterForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SimpleActionProgressReporterForm));
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.btnOk = new GalviDex.Base.UI.Controls.WTButton();
            this.wtTextBox1 = new GalviDex.Base.UI.Controls.WTTextBox();
            this.btnDetails = new GalviDex.Base.UI.Controls.WTCheckBox();
            this.SuspendLayout();
            // 
            // progressBar
            // 
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.progressBar.BackColor = System.Drawing.SystemColors.Window;
            this.progressBar.Location = new System.Drawing.Point(12, 12);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(507, 23);
            this.progressBar.TabIndex = 6;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.BaseFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.btnOk.Font = null;
            this.btnOk.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(66)))), ((int)(((byte)(66)))), ((int)(((byte)(66)))));
            this.btnOk.Location = new System.Drawing.Point(573, 12);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 5;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // wtTextBox1
            // 
            this.wtTextBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.wtTextBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.wtTextBox1.Location = new System.Drawing.Point(12, 47);
            this.wtTextBox1.Multiline = true;
            this.wtTextBox1.Name = "wtTextBox1";
            this.wtTextBox1.Size = new System.Drawing.Size(636, 368);
            this.wtTextBox1.TabIndex = 9;
            // 
            // btnDetails
            // 
            this.btnDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDetails.Appearance = System.Windows.Forms.Appearance.Button;
            this.btnDetails.AutoSize = true;
            this.btnDetails.Location = new System.Drawing.Point(525, 12);
            this.btnDetails.Name = "btnDetails";
            this.btnDetails.Size = new System.Drawing.Size(42, 23);
            this.btnDetails.TabIndex = 10;
            this.btnDetails.Text = "INFO";
            this.btnDetails.UseVisualStyleBackColor = true;
            this.btnDetails.CheckedChanged += new System.EventHandler(this.btnDetails_CheckedChanged);
            // 
            // SimpleActionProgressReporterForm
            // 
            this.AcceptButton = this.btnOk;
            this.ClientSize = new System.Drawing.Size(660, 427);
            this.Controls.Add(this.btnDetails);
            this.Controls.Add(this.wtTextBox1);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximumSize = new System.Drawing.Size(676, 466);
            this.MinimumSize = new System.Drawing.Size(676, 86);
            this.Name = "SimpleActionProgressReporterForm";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.ProgressBar progressBar;
        private Base.UI.Controls.WTButton btnOk;
        private Base.UI.Controls.WTTextBox wtTextBox1;
        private Base.UI.Controls.WTCheckBox btnDetails;
    }
}
