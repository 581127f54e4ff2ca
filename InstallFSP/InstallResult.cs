/*
 * Shows an install's outcome in two labels, a bold headline and a wrapping detail line. SetResult
 * stores the outcome and renders it. SetLableLanguage renders the stored outcome again, so the
 * texts taken from GlobalData.GetMessage follow a language switch; before any result is set it
 * does nothing.
 */
using System.Drawing;
using System.Windows.Forms;

namespace InstallFSP
{
    /// <summary>
    /// The install page's result panel, shown in place of the progress bar when the install ends.
    /// </summary>
    public class InstallResult : UserControl
    {
        private Label labResult = new Label();
        private Label labDetail = new Label();
        /// <summary>
        /// This stays false until SetResult runs, so a language change draws nothing while no
        /// result exists.
        /// </summary>
        private bool hasResult = false;
        private string errorMessage = "";
        private bool needTranshipment = false;
        private bool isIpv6 = false;

        public InstallResult()
        {
            this.labResult.AutoSize = true;
            this.labResult.Font = new Font("Arial", 12F, FontStyle.Bold);
            this.labResult.Location = new Point(7, 10);
            this.labDetail.AutoSize = true;
            // A maximum width with height 0 makes the auto-sized detail wrap at 675 pixels and
            // grow downward.
            this.labDetail.MaximumSize = new Size(675, 0);
            this.labDetail.Location = new Point(7, 45);
            this.Controls.Add(this.labResult);
            this.Controls.Add(this.labDetail);
        }

        public void SetLableLanguage(bool useEnglish)
        {
            if (hasResult)
            {
                showResult();
            }
        }

        /// <summary>
        /// An empty errorMessage is success; any other text is the failure's reason.
        /// </summary>
        public void SetResult(string errorMessage, bool needTranshipment, bool isIpv6)
        {
            this.errorMessage = errorMessage;
            this.needTranshipment = needTranshipment;
            this.isIpv6 = isIpv6;
            hasResult = true;
            showResult();
        }

        private void showResult()
        {
            // Only the empty string counts as success. With needTranshipment the headline uses
            // message 4045 instead of 4006, and the detail puts the web UI address between
            // messages 4007 and 4008.
            if (errorMessage == "")
            {
                labResult.ForeColor = Color.FromArgb(42, 96, 142);
                labResult.Text = GlobalData.GetMessage(needTranshipment ? 4045 : 4006);
                labDetail.Text = GlobalData.GetMessage(4007) + Util.GetWebUiUrl(isIpv6) + GlobalData.GetMessage(4008);
            }
            else
            {
                labResult.ForeColor = Color.Red;
                labResult.Text = GlobalData.GetMessage(4011);
                // On failure the reason takes the place of the web UI address, so no address is
                // shown.
                labDetail.Text = errorMessage;
            }
        }
    }
}
