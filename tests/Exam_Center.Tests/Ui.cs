using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace Exam_Center.Tests
{
    /// <summary>
    /// Drives the program's windows from a test: runs the message loop, reads a form's controls
    /// and answers the message boxes the program shows.
    /// </summary>
    static class Ui
    {
        public static T Get<T>(object form, string field) =>
            (T)form.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(form);

        public static bool PumpUntil(Func<bool> done, int milliseconds = 15000)
        {
            var watch = Stopwatch.StartNew();
            while (!done())
            {
                if (watch.ElapsedMilliseconds > milliseconds)
                    return false;
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }

        public static void Pump(int milliseconds) => PumpUntil(() => false, milliseconds);

        public static T OpenForm<T>() where T : Form => Application.OpenForms.OfType<T>().FirstOrDefault();

        /// <summary>
        /// From now on, clicks the button named button on every message box that opens, and
        /// records each box's text. Dispose to stop.
        /// </summary>
        public sealed class MessageBoxes : IDisposable
        {
            public readonly List<string> Shown = new List<string>();
            private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };

            public MessageBoxes(string button)
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                    {
                        var answer = box.Controls.OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == button);
                        if (answer == null || !box.Visible)
                            continue;
                        Shown.Add(Get<string>(box, "msgbox_text"));
                        answer.PerformClick();
                    }
                };
                timer.Start();
            }

            public void Dispose() => timer.Dispose();
        }
    }
}
