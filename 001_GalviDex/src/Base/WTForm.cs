/*
 * Shows message boxes titled with Application.ProductName. IsDesignMode is true when code runs
 * inside the forms designer, where LicenseManager reports design time.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace GalviDex.Base
{
    public class WTForm : Form
    {
        /// <summary>
        /// Static and read on each call, so it needs no form instance.
        /// </summary>
        public static bool IsDesignMode => LicenseManager.UsageMode == LicenseUsageMode.Designtime;

        public static DialogResult ShowErrorMessageBox(string message)
        {
            return MessageBox.Show(message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static DialogResult ShowWarningMessageBox(string message)
        {
            return MessageBox.Show(message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }

    public static class WTForms
    {
        public static DialogResult ShowInfoOKCancelMessageBox(string message)
        {
            return MessageBox.Show(message, Application.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
        }
    }
}
