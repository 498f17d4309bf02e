/*
 * Modal dialog that shows a progress bar, a title used as status, and a log text box that can be
 * expanded. Init shows it and blocks. Shown raises Ready, and the code started from Ready reports
 * from another thread, so every update after that point goes through SafeInvoke. OK closes the
 * form, and the INFO toggle switches between a collapsed and an expanded fixed size.
 */
using GalviDex.Base;
using GalviDex.Base.UI.Controls;
using System;
using System.Windows.Forms;
using System.Drawing;
using static GalviDex.Base.WTDebug;
using static GalviDex.Base.InvocationExtensionMethods;

namespace GalviDex.NORDERIA.WT_URI_Handler
{
    public partial class SimpleActionProgressReporterForm : Base.WTForm
    {
        /// <summary>
        /// Both sizes keep the designer width; the heights are 86 collapsed and 466 expanded.
        /// </summary>
        private readonly Size NormalSize;
        private readonly Size ExpandedSize;

        private void btnDetails_CheckedChanged(object sender, EventArgs e)
        {
            ChangeDetailsVisibility(btnDetails.Checked);
        }

        private void ChangeDetailsVisibility(bool isVisible)
        {
            if (isVisible)
            {
                // The chained assignment sets the right-most bound first. When growing, the
                // maximum rises before the minimum, and when shrinking, the minimum drops before
                // the maximum, so the two bounds never cross. All three are equal afterwards,
                // which locks the size.
                Size = MinimumSize = MaximumSize = ExpandedSize;
            }
            else
            {
                Size = MaximumSize = MinimumSize = NormalSize;
            }
        }

        public SimpleActionProgressReporterForm()
        {
            Application.EnableVisualStyles();
            InitializeComponent();

            NormalSize = new Size(Width, 86);
            ExpandedSize = new Size(Width, 466);

            btnOk.Click += (_, __) => Close();

            // The Ready event fires here, after the form is visible, so the worker starts only
            // when there is a window to report into.
            Shown += (_, __) => OnReady();

            // The form starts collapsed, showing only the bar and buttons until INFO is checked.
            Load += (_, __) => ChangeDetailsVisibility(false);
        }

        public void Init(int steps)
        {
            // These set-ups run on the UI thread before the dialog opens, so they touch the bar
            // directly.
            progressBar.Maximum = steps;
            progressBar.Style = ProgressBarStyle.Marquee;
            progressBar.MarqueeAnimationSpeed = 10;

            Init();
        }

        public void Init()
        {
            wtTextBox1.Text = "Initializing...";
            btnOk.Focus();

            // Blocks until the form closes, through OK or through TearDown.
            ShowDialog();
        }

        public void InitProgress(int steps)
        {
            progressBar.SafeInvoke(bar => bar.Maximum = steps);
        }

        public void PerformProgressStep()
        {
            progressBar.SafeInvoke(bar => { });
        }

        public void SetProgressStyle(ProgressBarStyle pbStyle)
        {
            progressBar.SafeInvoke(bar => bar.Style = pbStyle);
        }

        public void StopProgress()
        {
            progressBar.SafeInvoke(bar => bar.MarqueeAnimationSpeed = 0);
        }

        public void TearDown()
        {
            this.SafeInvoke(form => form.Close());
        }

        public void SetStatus(string msg)
        {
            // The form's title bar serves as the status line.
            this.SafeInvoke(form => form.Text = msg);
        }

        public void ReportAction(string msg)
        {
            AddLogLine(msg);
        }

        public void ReportActionSuccess(string msg)
        {
            AddLogLine(msg);
        }

        public void ReportActionFail(string msg, Exception e)
        {
            AddLogLine(msg + ": " + MessagesChainAsString(e));
        }

        public event EventHandler Ready;

        private void OnReady()
        {
            Ready?.Invoke(this, EventArgs.Empty);
        }

        private void AddLogLine(string msg)
        {
            // Each entry starts on a new line, below the initial "Initializing..." text.
            this.SafeInvoke(form => form.wtTextBox1.AppendText(Environment.NewLine + msg));
        }
    }
}
