/*
 * Runs all Windows Forms work of the tests on one background STA thread with its own message loop.
 * The first read of marshal starts that thread and waits until a hidden control has a handle. Run
 * and Post then send delegates there through Invoke and BeginInvoke. Get and Call reach the
 * wizard's non-public members by reflection, and the box helpers find, read and click an open
 * FlatBox by polling through Wait.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using FlatCtrl;
using InstallFSP;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Toolkit.Tests
{
    /// <summary>
    /// One Windows Forms thread for the whole run: the wizard's windows are made and driven on it.
    /// </summary>
    static class Ui
    {
        private static Control marshalControl;

        private static Control marshal
        {
            get
            {
                // The lock ensures that when several threads arrive first, only one UI thread is
                // started.
                lock (typeof(Ui))
                {
                    if (marshalControl == null)
                    {
                        Start();
                    }
                }
                return marshalControl;
            }
        }

        private static void Start()
        {
            ManualResetEvent ready = new ManualResetEvent(false);
            Thread thread = new Thread(() =>
            {
                Control control = new Control();
                // CreateControl gives the control its window handle on this thread, which Invoke
                // and BeginInvoke need; ready is set only afterwards, so Start returns only once
                // the handle exists.
                control.CreateControl();
                marshalControl = control;
                ready.Set();
                // Application.Run with no form keeps pumping messages on this thread for the rest
                // of the run; IsBackground lets the test host exit while it does.
                Application.Run();
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.WaitOne();
        }

        public static T Run<T>(Func<T> func)
        {
            return (T)marshal.Invoke(func);
        }

        public static void Run(Action action)
        {
            marshal.Invoke(action);
        }

        /// <summary>Queues the action, for one that opens a modal box.</summary>
        public static void Post(Action action)
        {
            marshal.BeginInvoke(action);
        }

        public static T Get<T>(object owner, string field)
        {
            // Walks from the runtime type up through its base types, since a private field
            // declared on a base class is not found through the derived type. If no type declares
            // the field, the walk goes past object and ends with an exception instead of a value.
            for (Type type = owner.GetType(); ; type = type.BaseType)
            {
                FieldInfo info = type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (info != null)
                {
                    return (T)info.GetValue(owner);
                }
            }
        }

        public static void Call(object owner, string method, params object[] args)
        {
            owner.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, args);
        }

        /// <summary>The open message box, once one shows, or null after the time.</summary>
        public static FlatBox WaitBox(int seconds)
        {
            FlatBox box = null;
            // Each poll asks the UI thread for the first visible FlatBox among the open forms and
            // stores it in box, so the value returned is that of the last poll.
            Wait.Until(() => (box = Run(() => Application.OpenForms.OfType<FlatBox>().FirstOrDefault(b => b.Visible))) != null, seconds);
            return box;
        }

        public static string BoxText(FlatBox box)
        {
            return Run(() => box.Controls.OfType<Label>().First().Text);
        }

        public static void Click(FlatBox box, string button)
        {
            Run(() => box.Controls.OfType<Button>().First(b => b.Text == button).PerformClick());
            Assert.True(Wait.Until(() => !Run(() => box.Visible), 10), "the box did not close");
        }

        /// <summary>A new wizard window, shown, in the folder that the wizard starts from.</summary>
        public static Form1 OpenWizard(string configIni)
        {
            string config = Path.Combine(Util.GetStartPath(), "config.ini");
            File.Delete(config);
            if (configIni != null)
            {
                File.WriteAllText(config, configIni);
            }
            // These globals are static, so they are reset here to keep one test's settings and
            // language from carrying into the next form.
            GlobalData.sysConfigData = new System.Collections.Hashtable();
            GlobalData.useEnglish = false;
            Form1 form = null;
            Run(() => { form = new Form1(); });
            // Show is posted rather than invoked so that OpenWizard returns even when showing the
            // form opens a modal box, as the auto-install countdown does.
            Post(() => form.Show());
            return form;
        }

        public static void Close(Form1 form)
        {
            Run(() => form.Dispose());
        }
    }
}
