using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// One window system and one UDP port 75 for all: the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EvraRex.Tests
{
    /// <summary>
    /// Drives the program's windows on the test's own thread, as a user would.
    /// </summary>
    static class Ui
    {
        /// <summary>
        /// Runs the message loop until done holds; the bound only keeps a broken job from hanging.
        /// </summary>
        public static bool WaitFor(Func<bool> done)
        {
            for (int i = 0; i < 3000 && !done(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return done();
        }

        /// <summary>
        /// Runs action while a timer hands every window that opens meanwhile to answer, which closes
        /// it by a button. A window that answer leaves open is closed. Returns what each window said.
        /// </summary>
        public static List<string> Answering(Action action, Func<Form, bool> answer)
        {
            List<string> seen = new List<string>();
            HashSet<Form> handled = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer())
            {
                timer.Interval = 100;
                timer.Tick += delegate
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    {
                        if (!f.Visible || !handled.Add(f))
                            continue;
                        FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        seen.Add(text != null ? (string)text.GetValue(f) : f.GetType().Name);
                        if (!answer(f))
                            f.Close();
                    }
                };
                timer.Start();
                action();
            }
            return seen;
        }

        /// <summary>
        /// Opens the list's context menu over the selected row and chooses an item, if enabled.
        /// </summary>
        public static bool Choose(ListView list, string item)
        {
            ContextMenuStrip menu = list.ContextMenuStrip;
            menu.Show(list, list.SelectedItems[0].Position);
            ToolStripItem choice = menu.Items[item];
            bool enabled = choice.Enabled;
            menu.Close();
            if (enabled)
                choice.PerformClick();
            return enabled;
        }

        public static void PressKey(Control control, Keys key)
        {
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(control, new object[] { new KeyEventArgs(key) });
        }

        public static T Get<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }
    }
}
