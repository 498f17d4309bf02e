using System.Drawing;
using System.Data.SqlClient;
using System.Management;
using System.Windows.Forms;

using GalviDex.Base;
using GalviDex.Shared;

namespace GalviDex.Platform
{
    /// <summary>
    /// Класс WTTecForm отличается от родительского класса WTChildForm тем, что
    /// размещает все элементи на форме, а не занимает почти все свободное пространство родителя.
    /// </summary>
    [WTLanguageInfo("WTT")]
    [SkinInfo(UIConstants.SkinIds.General)]
    public class WTTechForm : WTChildForm
    {
        protected WTTechForm()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Titlebar fills the top 24 px. The container starts at y=25 below it, and the 1 px
        /// padding frames both.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            //
            // Titlebar
            //
            Titlebar.Help = true;
            Titlebar.Location = new System.Drawing.Point(1, 1);
            Titlebar.Size = new System.Drawing.Size(282, 24);
            //
            // WTViewContainer
            //
            WTViewContainer.Location = new System.Drawing.Point(1, 25);
            WTViewContainer.Size = new System.Drawing.Size(282, 236);
            //
            // WTTechForm
            //
            ClientSize = new System.Drawing.Size(284, 262);
            MaximumSize = new System.Drawing.Size(0, 0);
            Name = "WTTechForm";
            Padding = new Padding(1);
            ResumeLayout(false);
        }
    }
}
