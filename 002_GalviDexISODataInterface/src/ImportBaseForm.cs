/*
 * Window that drives an ISO data import. Once it is shown, it checks the DWG converter and the
 * part-data DLL, then takes a file from a dialog or from ISODataInterface.InFile and runs an
 * ISOJob on it. The job's ToolItemImported event advances the progress bar and adds each tool's
 * outcome to the list. Derived forms supply the proxy, the job and the data folder through the
 * virtual members. In command-line mode the form expands its details and closes itself three
 * seconds after a run with no failures.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GalviDex.Base;
using GalviDex.ISOPartDataProxy;

namespace GalviDex.ISODataInterface
{
    public class ImportBaseForm : WTForm
    {
        private static readonly Logger log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private ISOJob isoJob;
        private IContainer components;
        private TextBox textBox1;
        private Button btnBrowse;
        private ListBox lboxStatus;
        private TextBox txtStatus;
        private Button btnMore;
        private ProgressBar pbar;

        protected readonly IsoDataSettings isoDataSettings = IsoDataSettings.GetInstance();

        /// <summary>
        /// CheckAndStart reads this proxy's DLL path and name, so a derived form must return a
        /// proxy here.
        /// </summary>
        protected virtual ISOPartDataProxy.ISOPartDataProxy partDataProxy => null;

        protected virtual ISOJob GetISOJob(string isoFileName)
        {
            return new ISOJob(isoFileName);
        }

        /// <summary>
        /// Holds the folder of the last chosen file, which the open dialog uses as its starting
        /// folder.
        /// </summary>
        protected virtual string ISOFileDataPath { get; set; }

        public ImportBaseForm()
        {
            InitializeComponent();
        }

        private void MainForm_Shown(object sender, EventArgs e)
        {
            CheckAndStart();
        }

        private void CheckAndStart()
        {
            // Skips the checks and the import when the form is opened in the designer.
            if (IsDesignMode)
            {
                return;
            }

            // A missing converter only causes a warning, and the import still runs without DWG
            // pictures.
            if (!checkDWGConverter())
            {
                ShowWarningMessageBox("DWG to DXF converter is not defined, DWG pictures won't be imported");
            }

            // A missing part-data DLL is fatal: the form closes without importing anything.
            if (!File.Exists(partDataProxy.PartDataDllPath))
            {
                ShowErrorMessageBox(string.Format("Error! {0} is not found in '{1}'", partDataProxy.PartDataDllName,
                    Path.GetDirectoryName(partDataProxy.PartDataDllPath)));
                Close();
                return;
            }

            // Start
            browseFile();
        }

        private bool checkDWGConverter()
        {
            // Locate, which can prompt the user, runs only when Installed is false.
            return ISOJob.Dwg2DxfConverter.Installed || ISOJob.Dwg2DxfConverter.Locate();
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            browseFile();
        }

        private void browseFile()
        {
            // In command-line mode the file comes straight from InFile. In dialog mode the user's
            // choice replaces it, and cancelling the dialog ends without an import.
            var fileName = ISODataInterface.InFile;

            if (ISODataInterface.IsDialogMode)
            {
                var ofd = new OpenFileDialog {Filter = "ZIP and LanriNor Protocol Files (*.zip;*.wt*)|*.zip;*.wt*", InitialDirectory = ISOFileDataPath};
                if (ofd.ShowDialog(this) != DialogResult.OK) return;
                fileName = ofd.FileName;
            }

            ISOFileDataPath = Path.GetDirectoryName(fileName);
            Import(fileName);
        }

        private void Import(string FileName)
        {
            textBox1.Text = FileName;

            txtStatus.Text = "Starting Import...";
            // Lets the status text repaint before the import blocks the UI thread.
            Application.DoEvents();

            isoJob = GetISOJob(FileName);
            // The handler is removed in the finally block, so a failing import does not leave the
            // form subscribed to this job.
            isoJob.ToolItemImported += IsoJobToolItemImported;
            try
            {
                lboxStatus.Items.Clear();

                isoJob.Import();

                // For example, 12 successes and 2 failures show "12 tools imported, there were 2
                // Errors". With no failures the suffix is empty.
                txtStatus.Text = string.Format("Job {0} finished." + Environment.NewLine + "{1} tools imported{2}",
                    isoJob.FileName, isoJob.Successful,
                    isoJob.Failed > 0 ? ", there were " + isoJob.Failed + " Errors" : "");
            }
            finally
            {
                isoJob.ToolItemImported -= IsoJobToolItemImported;
            }

            if (!ISODataInterface.IsDialogMode)
            {
                log.Info("Command-line mode detected, closing the form");

                // Simulates a click on "..." to switch from the collapsed 160-pixel height to 400,
                // so the per-tool list is visible.
                btnMore_Click(btnMore, EventArgs.Empty);
                Refresh();

                // When tools failed, the form stays open so the errors can be read. Otherwise it
                // blocks for three seconds and then closes.
                if (isoJob.Failed == 0)
                {
                    Thread.Sleep(3000);
                    Close();
                }
            }
        }

        private void IsoJobToolItemImported(object sender, ToolImportedEventArgs e)
        {
            // The maximum is refreshed from the job's item count on every event, before the bar
            // moves on by one.
            pbar.Maximum = isoJob.Items.Count();
            pbar.Increment(1);

            lboxStatus.Items.Add(e.ToolId + "..." + (e.Success ? "imported" : "not imported"));
            // Pumps messages so the bar and the list repaint during the import.
            Application.DoEvents();
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // The form starts collapsed, showing only the file box, the status box and the
            // progress bar. btnMore switches between 160 and 400.
            Height = 160;
        }

        private void btnMore_Click(object sender, EventArgs e)
        {
            if (Height == 160)
            {
                Height = 400;
            }
            else
            {
                Height = 160;
            }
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
            var resources = new ComponentResourceManager(typeof(ImportBaseForm));
            textBox1 = new TextBox();
            btnBrowse = new Button();
            lboxStatus = new ListBox();
            txtStatus = new TextBox();
            btnMore = new Button();
            pbar = new ProgressBar();
            SuspendLayout();
            // 
            // textBox1
            // 
            textBox1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            textBox1.Location = new Point(12, 15);
            textBox1.Name = "textBox1";
            textBox1.ReadOnly = true;
            textBox1.Size = new Size(404, 20);
            textBox1.TabIndex = 0;
            // 
            // btnBrowse
            // 
            btnBrowse.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnBrowse.Image = (Image)resources.GetObject("btnBrowse.Image");
            btnBrowse.Location = new Point(422, 12);
            btnBrowse.Name = "btnBrowse";
            btnBrowse.Size = new Size(23, 23);
            btnBrowse.TabIndex = 1;
            btnBrowse.UseVisualStyleBackColor = true;
            btnBrowse.Click += btnBrowse_Click;
            // 
            // lboxStatus
            // 
            lboxStatus.FormattingEnabled = true;
            lboxStatus.Location = new Point(12, 138);
            lboxStatus.Name = "lboxStatus";
            lboxStatus.Size = new Size(433, 212);
            lboxStatus.TabIndex = 2;
            // 
            // txtStatus
            // 
            txtStatus.Location = new Point(12, 41);
            txtStatus.Multiline = true;
            txtStatus.Name = "txtStatus";
            txtStatus.ReadOnly = true;
            txtStatus.Size = new Size(384, 48);
            txtStatus.TabIndex = 3;
            // 
            // btnMore
            // 
            btnMore.Location = new Point(402, 41);
            btnMore.Name = "btnMore";
            btnMore.Size = new Size(43, 23);
            btnMore.TabIndex = 4;
            btnMore.Text = "...";
            btnMore.UseVisualStyleBackColor = true;
            btnMore.Click += btnMore_Click;
            // 
            // pbar
            // 
            pbar.Location = new Point(13, 95);
            pbar.Name = "pbar";
            pbar.Size = new Size(383, 23);
            pbar.TabIndex = 5;
            // 
            // ImportBaseForm
            // 
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(457, 362);
            Controls.Add(pbar);
            Controls.Add(btnMore);
            Controls.Add(txtStatus);
            Controls.Add(lboxStatus);
            Controls.Add(btnBrowse);
            Controls.Add(textBox1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Name = "ImportBaseForm";
            Text = "WT-ISO-Interface";
            Load += MainForm_Load;
            Shown += MainForm_Shown;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
