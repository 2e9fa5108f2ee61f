using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;

namespace Exam_Center.Tests
{
    /// <summary>
    /// Drives the program from a test: runs the message loop, reads a form's controls, answers the
    /// message boxes the program shows and grades with the evaluators.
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

        public static void DisposeForms()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                form.Dispose();
        }

        /// <summary>
        /// Each question's result and marks as the Result window lists them, such as "Correct:2".
        /// </summary>
        public static string[] Marks(Result result) =>
            ((DataTable)Get<DataGridView>(result, "dgv_result").DataSource).Rows.Cast<DataRow>()
                .Select(r => r["Result"] + ":" + r["Marks Obtained"]).ToArray();

        /// <summary>
        /// Grades the working copy with evaluator against one question an operation, each worth
        /// "1-1" unless marks are given; returns each question's result, or null when the
        /// evaluation fails.
        /// </summary>
        public static string[] Grade(Evaluate evaluator, string[] operations, string[] marks = null)
        {
            var questions = operations.Select((o, i) => "Question " + (i + 1)).ToList();
            var markList = (marks ?? operations.Select(o => "1-1").ToArray()).ToList();
            var operationList = operations.ToList();
            Assert.That(evaluator.initialize(ref questions, ref markList, ref operationList), Is.True);
            if (!evaluator.evaluateAnswer())
                return null;
            return evaluator.ResultTable.Rows.Cast<DataRow>().Select(r => (string)r["Result"]).ToArray();
        }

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
