/*
 * Dialog that asks whether components that already exist in the database should be overwritten or
 * skipped, showing how many there are and which component is current. Each button combines its
 * choice with the "for all" checkbox into one of four DialogResult values that the code showing
 * the dialog reads back.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GalviDex.Base;

namespace GalviDex.CaltaVo
{
    public class OverwriteForm : WTForm
    {
        private ISODataInterface.ISOJob job;
        private IContainer components;
        private Button buttonOverwrite;
        private Button buttonSkip;
        private Label labelQuestion;
        private CheckBox checkBoxAll;
        private Label labelAllComponents;
        private Label labelCurrent;

        /// <summary>
        /// InitializeComponent runs first, and these texts then replace the placeholder texts it
        /// assigned.
        /// </summary>
        public OverwriteForm(int count, string mid)
        {
            InitializeComponent();
            labelQuestion.Text = $"{count} components already exist in the LanriNor database";
            labelCurrent.Text = "Current Component: " + mid;
            labelAllComponents.Text = "Do this for all Components";
            buttonOverwrite.Text = "Overwrite these component";
            buttonSkip.Text = "Skip these component";
        }

        private void buttonOverwrite_Click(object sender, System.EventArgs e)
        {
            // Overwrite gives Retry when "all" is ticked and Yes when it is not, so a choice for
            // every component can be told apart from one for this component only.
            DialogResult = checkBoxAll.Checked ? DialogResult.Retry : DialogResult.Yes;
        }

        private void buttonSkip_Click(object sender, System.EventArgs e)
        {
            // Skip works the same way: Cancel applies to all components, Ignore to this one only.
            DialogResult = checkBoxAll.Checked ? DialogResult.Cancel : DialogResult.Ignore;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            buttonOverwrite = new Button();
            buttonSkip = new Button();
            labelQuestion = new Label();
            checkBoxAll = new CheckBox();
            labelAllComponents = new Label();
            labelCurrent = new Label();
            SuspendLayout();
            // 
            // buttonOverwrite
            // 
            buttonOverwrite.Location = new Point(36, 108);
            buttonOverwrite.Name = "buttonOverwrite";
            buttonOverwrite.Size = new Size(160, 23);
            buttonOverwrite.TabIndex = 0;
            buttonOverwrite.Text = "buttonOverwrite";
            buttonOverwrite.UseVisualStyleBackColor = true;
            buttonOverwrite.Click += buttonOverwrite_Click;
            // 
            // buttonSkip
            // 
            buttonSkip.Location = new Point(250, 108);
            buttonSkip.Name = "buttonSkip";
            buttonSkip.Size = new Size(160, 23);
            buttonSkip.TabIndex = 1;
            buttonSkip.Text = "buttonSkip";
            buttonSkip.UseVisualStyleBackColor = true;
            buttonSkip.Click += buttonSkip_Click;
            // 
            // labelQuestion
            // 
            labelQuestion.AutoSize = true;
            labelQuestion.Location = new Point(33, 23);
            labelQuestion.Name = "labelQuestion";
            labelQuestion.Size = new Size(71, 13);
            labelQuestion.TabIndex = 3;
            labelQuestion.Text = "labelQuestion";
            // 
            // checkBoxAll
            // 
            checkBoxAll.AutoSize = true;
            checkBoxAll.Location = new Point(36, 170);
            checkBoxAll.Name = "checkBoxAll";
            checkBoxAll.Size = new Size(15, 14);
            checkBoxAll.TabIndex = 4;
            checkBoxAll.UseVisualStyleBackColor = true;
            // 
            // labelAllComponents
            // 
            labelAllComponents.AutoSize = true;
            labelAllComponents.Location = new Point(57, 170);
            labelAllComponents.Name = "labelAllComponents";
            labelAllComponents.Size = new Size(99, 13);
            labelAllComponents.TabIndex = 5;
            labelAllComponents.Text = "labelAllComponents";
            // 
            // labelCurrent
            // 
            labelCurrent.AutoSize = true;
            labelCurrent.Location = new Point(33, 50);
            labelCurrent.Name = "labelCurrent";
            labelCurrent.Size = new Size(63, 13);
            labelCurrent.TabIndex = 6;
            labelCurrent.Text = "labelCurrent";
            // 
            // OverwriteForm
            // 
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(457, 211);
            Controls.Add(labelCurrent);
            Controls.Add(labelAllComponents);
            Controls.Add(checkBoxAll);
            Controls.Add(labelQuestion);
            Controls.Add(buttonSkip);
            Controls.Add(buttonOverwrite);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Name = "OverwriteForm";
            Text = "WT-MachiningCloud-Interface";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
