/*
 * xUnit tests that open the wizard through Ui and use Ui.Get to read its non-public controls and
 * fields. They check page titles, layout, message boxes and the auto-install countdown. Each test
 * shows a fresh Form1, polls until the form or a box appears, and disposes the form in finally
 * even when an assertion fails. Clicks that open a modal box go through Ui.Post, so the test
 * thread can go on to find and answer the box.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FlatCtrl;
using InstallFSP;
using Xunit;

namespace Toolkit.Tests
{
    public class WizardTests
    {
        private static string Text(Control control)
        {
            // Reads the text on the UI thread, since the tests themselves run on another thread.
            return Ui.Run(() => control.Text);
        }

        [Fact]
        public void StartsOnPrepareAndTheLanguageRadiosRelabel()
        {
            Form1 form = Ui.OpenWizard(null);
            try
            {
                Label title = Ui.Get<Label>(form, "labDisplayInfo");
                Button next = Ui.Get<Button>(form, "btnNext");
                Button exit = Ui.Get<Button>(form, "btnExit");
                PackageSelect page = Ui.Get<PackageSelect>(form, "packageSelect1");
                Label language = Ui.Get<Label>(page, "label4");
                // The title is polled because Show was only posted and may not have run yet; the
                // Previous button is hidden on this first page.
                Assert.True(Wait.Until(() => Text(title) == "准备工作", 10), "page 1 was not shown");
                Assert.False(Ui.Run(() => Ui.Get<Button>(form, "btnPrevious").Visible));
                Assert.Equal(1, Ui.Get<int>(form, "copyRightType"));

                Ui.Run(() => Ui.Get<RadioButton>(page, "radEnglish").PerformClick());
                Assert.Equal("Prepare", Text(title));
                Assert.Equal(new[] { "Next", "Exit" }, new[] { Text(next), Text(exit) });
                Assert.Equal(GlobalData.GetMessage(1006), Text(language));
                Assert.Equal(0, Ui.Get<int>(form, "copyRightType"));

                Ui.Run(() => Ui.Get<RadioButton>(page, "radChinese").PerformClick());
                Assert.Equal(new[] { "准备工作", "下一步", "退出" }, new[] { Text(title), Text(next), Text(exit) });
                Assert.Equal(1, Ui.Get<int>(form, "copyRightType"));
            }
            finally
            {
                Ui.Close(form);
            }
        }

        [Fact]
        public void EveryPageKeepsItsControlsInsideIt()
        {
            Form1 form = Ui.OpenWizard(null);
            try
            {
                Assert.True(Wait.Until(() => Ui.Run(() => form.Visible), 10));
                Assert.Equal(new System.Drawing.Size(772, 486), Ui.Run(() => form.ClientSize));
                foreach (string name in new[] { "packageSelect1", "packageConfig1", "waitFinish1" })
                {
                    Control page = Ui.Get<Control>(form, name);
                    Ui.Run(() =>
                    {
                        Assert.True(form.ClientRectangle.Contains(page.Bounds), name + " leaves the window");
                        // The page is made visible for the check because a control's Visible reads
                        // false while its parent is hidden, and the filter below would then skip
                        // every control.
                        page.Visible = true;
                        foreach (Control control in Descendants(page).Where(c => c.Visible && c.Width > 1))
                        {
                            // Bounds are relative to each control's own parent, so they go through
                            // screen coordinates into the page's; a button at 10,10 inside a
                            // borderless panel at 100,50 on the page is checked as 110,60.
                            System.Drawing.Rectangle bounds = page.RectangleToClient(control.Parent.RectangleToScreen(control.Bounds));
                            Assert.True(page.ClientRectangle.Contains(bounds), control.Name + " of " + name + " lies outside it: " + bounds);
                        }
                        // Restores the start state, where only packageSelect1 is shown.
                        page.Visible = name == "packageSelect1";
                    });
                }
            }
            finally
            {
                Ui.Close(form);
            }
        }

        /// <summary>
        /// Depth first, with each control yielded before its own children.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<Control> Descendants(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in Descendants(child))
                {
                    yield return grandChild;
                }
            }
        }

        [Fact]
        public void ExitAsksAndNoKeepsTheWizardOpen()
        {
            Form1 form = Ui.OpenWizard(null);
            try
            {
                Assert.True(Wait.Until(() => Ui.Run(() => form.Visible), 10));
                // Exit is posted because its click opens a modal box, and Invoke would not return
                // until that box was answered.
                Ui.Post(() => Ui.Get<Button>(form, "btnExit").PerformClick());
                FlatBox box = Ui.WaitBox(10);
                Assert.NotNull(box);
                Assert.Equal(GlobalData.GetMessage(1048), Ui.BoxText(box));
                // The box's Text is its caption, checked against message 1049, while its label
                // holds message 1048.
                Assert.Equal(GlobalData.GetMessage(1049), Text(box));
                Ui.Click(box, GlobalData.GetMessage(5008));
                Assert.True(Ui.Run(() => form.Visible));
            }
            finally
            {
                Ui.Close(form);
            }
        }

        [Fact]
        public void AWorkerThreadsQuestionStaysOnTopAndAnswersYesOrNo()
        {
            Form1 form = Ui.OpenWizard(null);
            try
            {
                Assert.True(Wait.Until(() => Ui.Run(() => form.Visible), 10));
                foreach (DialogResult expected in new[] { DialogResult.OK, DialogResult.Cancel })
                {
                    DialogResult answer = DialogResult.None;
                    // The worker thread blocks inside ShowYesNoBox until a button is clicked; Join
                    // then allows up to 10 s for the answer to be stored before it is compared.
                    System.Threading.Thread worker = new System.Threading.Thread(() => answer = FlatBox.ShowYesNoBox("continue?", GlobalData.GetMessage(4036), true));
                    worker.Start();
                    FlatBox box = Ui.WaitBox(10);
                    Assert.NotNull(box);
                    Assert.True(Ui.Run(() => box.TopMost));
                    // OK is given by the button labelled with message 5007 and Cancel by 5008, and
                    // the loop tries both answers in turn on the same form.
                    Ui.Click(box, GlobalData.GetMessage(expected == DialogResult.OK ? 5007 : 5008));
                    Assert.True(worker.Join(10000));
                    Assert.Equal(expected, answer);
                }
            }
            finally
            {
                Ui.Close(form);
            }
        }

        [Fact]
        public void AutoInstallCountsDownThenStepsOnByItself()
        {
            // wait_second=2 sets the countdown length, so the box first shows 2 and then 1 in its
            // text, and it must close by itself within five seconds after that.
            Form1 form = Ui.OpenWizard("[windows]\nauto_install=true\nlanguage=Chinese\nwait_second=2\n");
            try
            {
                FlatBox countdown = Ui.WaitBox(10);
                Assert.NotNull(countdown);
                Assert.Contains("2秒后", Ui.BoxText(countdown));
                Assert.True(Wait.Until(() => Ui.BoxText(countdown).Contains("1秒后"), 5), "the countdown did not go on");
                Assert.True(Wait.Until(() => !Ui.Run(() => countdown.Visible), 5), "the countdown did not close itself");

                // It answered OK: the wizard clicks Next by itself, and page 1 has no package.
                FlatBox error = Ui.WaitBox(15);
                Assert.NotNull(error);
                Assert.Equal(GlobalData.GetMessage(1002), Ui.BoxText(error));
                // timer1 is switched off on the UI thread before the error box is answered; Click
                // then allows up to 10 s for the box to hide.
                Ui.Run(() => Ui.Get<Timer>(form, "timer1").Enabled = false);
                Ui.Click(error, GlobalData.GetMessage(2047));
            }
            finally
            {
                Ui.Close(form);
            }
        }
    }
}
