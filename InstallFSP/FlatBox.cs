using System;
using System.Drawing;
using System.Windows.Forms;
using InstallFSP;

namespace FlatCtrl
{
    /// <summary>
    /// The wizard's modal message box, drawn on the flat form: the title in the drawn title bar,
    /// the message in the body and the buttons in the footer.
    /// </summary>
    public class FlatBox : FlatForm
    {
        private Label labMessage = new Label();
        private Timer countdownTimer;
        private string messageFormat;
        private int secondsLeft;

        private FlatBox(string message, string title, params string[] buttonTexts)
        {
            this.ShowLine = false;
            this.ShowInTaskbar = false;
            this.Text = title;
            this.labMessage.AutoSize = true;
            this.labMessage.MaximumSize = new Size(380, 0);
            this.labMessage.BackColor = Color.White;
            this.labMessage.Location = new Point(20, 76);
            this.labMessage.Text = message;
            this.Controls.Add(this.labMessage);
            int height = this.labMessage.GetPreferredSize(new Size(380, 0)).Height;
            this.ClientSize = new Size(420, 76 + height + 20 + 70);

            DialogResult[] results = { DialogResult.OK, DialogResult.Cancel };
            int x = this.ClientSize.Width - 20 - 75;
            for (int i = buttonTexts.Length - 1; i >= 0; i--)
            {
                Util.StyleButton button = new Util.StyleButton();
                button.BackColor = Color.FromArgb(42, 96, 142);
                button.FlatStyle = FlatStyle.Flat;
                button.ForeColor = Color.White;
                button.Size = new Size(75, 34);
                button.Location = new Point(x, this.ClientSize.Height - 52);
                button.Text = buttonTexts[i];
                button.DialogResult = results[i];
                this.Controls.Add(button);
                x -= 75 + 18;
            }
        }

        public static DialogResult Show(string message)
        {
            return Show(message, "");
        }

        public static DialogResult Show(string message, string title)
        {
            return new FlatBox(message, title, GlobalData.GetMessage(2047)).ShowDialog();
        }

        /// <summary>
        /// Yes answers DialogResult.OK and No answers DialogResult.Cancel.
        /// </summary>
        public static DialogResult ShowYesNoBox(string message, string title)
        {
            return ShowYesNoBox(message, title, false);
        }

        /// <summary>
        /// message is a format whose {0} shows the seconds left; at 0 the box answers OK itself.
        /// </summary>
        public static DialogResult ShowYesNoBox(string message, string title, int seconds)
        {
            FlatBox box = new FlatBox(string.Format(message, seconds), title, GlobalData.GetMessage(5007), GlobalData.GetMessage(5008));
            box.messageFormat = message;
            box.secondsLeft = seconds;
            box.countdownTimer = new Timer();
            box.countdownTimer.Interval = 1000;
            box.countdownTimer.Tick += box.countdown_Tick;
            box.countdownTimer.Start();
            DialogResult result = box.ShowDialog();
            box.countdownTimer.Stop();
            return result;
        }

        /// <summary>
        /// topMost keeps the box above the wizard when a worker thread asks while it is open.
        /// </summary>
        public static DialogResult ShowYesNoBox(string message, string title, bool topMost)
        {
            FlatBox box = new FlatBox(message, title, GlobalData.GetMessage(5007), GlobalData.GetMessage(5008));
            box.TopMost = topMost;
            return box.ShowDialog();
        }

        private void countdown_Tick(object sender, EventArgs e)
        {
            secondsLeft--;
            labMessage.Text = string.Format(messageFormat, secondsLeft);
            if (secondsLeft <= 0)
            {
                countdownTimer.Stop();
                this.DialogResult = DialogResult.OK;
            }
        }
    }
}
