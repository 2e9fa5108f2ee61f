/*
 * Drives the exam form inside the test process, on papers made by Papers.WordExam in a new
 * temporary folder for each test. SetUp makes the papers; TearDown disposes every open form and
 * deletes the folder. Start builds the TakeExam, and the helpers read its private controls by
 * field name through Ui.Get. Tests that raise message boxes answer them with Ui.MessageBoxes and
 * pump the message loop with Ui.PumpUntil. The key-blocking test also needs xdotool and a display.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using NUnit.Framework;

namespace Exam_Center.Tests
{
    /// <summary>
    /// The Word exam, started as Program starts it: a TakeExam on a question paper, answer paper
    /// and template made by the test.
    /// </summary>
    public class WordExamTests
    {
        /// <summary>
        /// A new folder for each test; TearDown deletes it with whatever papers are left in it.
        /// </summary>
        private string folder;
        /// <summary>
        /// papers[0] is the question paper, [1] the answer paper and [2] the template, in the order
        /// WordExam returns them.
        /// </summary>
        private string[] papers;
        /// <summary>
        /// Set by Start; every control helper below reads from it.
        /// </summary>
        private TakeExam exam;

        [SetUp]
        public void StartExam()
        {
            folder = Path.Combine(Path.GetTempPath(), "word-exam-" + Guid.NewGuid());
            papers = Papers.WordExam(folder);
        }

        [TearDown]
        public void CloseWindows()
        {
            Ui.DisposeForms();
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// TakeExam takes template, answer paper, then question paper: the reverse of the papers
        /// array.
        /// </summary>
        private TakeExam Start(int seconds = 600)
        {
            exam = new TakeExam(Global.WORD, papers[2], papers[1], papers[0], seconds);
            return exam;
        }

        private Button Btn(string name) => Ui.Get<Button>(exam, name);
        private string Question() => Ui.Get<TextBox>(exam, "lbl_currentQuestion").Text;
        private string Number() => Ui.Get<Label>(exam, "lbl_questionNumber").Text;
        /// <summary>
        /// The index is zero-based, so Numbered(0) is the button labelled "1".
        /// </summary>
        private Button Numbered(int i) => Ui.Get<System.Collections.Generic.List<Button>>(exam, "questionBox")[i];

        /// <summary>
        /// The total of 10 is the second number of each marks value (1-2, 1-3, 1-4, 1-1 gives
        /// 2+3+4+1). The answer paper passes questions 1 and 3, so 2+4 = 6 is obtained.
        /// </summary>
        private static void AssertMarks(Result result)
        {
            Assert.That(Ui.Marks(result),
                Is.EqualTo(new[] { "Correct:2", "Incorrect:0", "Correct:4", "Incorrect:0" }));
            Assert.That(Ui.Get<Label>(result, "lbl_marks").Text, Is.EqualTo("Marks : 6 / 10"));
        }

        [Test]
        public void Start_ShowsOneButtonAQuestionTheFirstQuestionAndTheCountdown()
        {
            // Closed before the splash thread has shown it.
            SplashForm.ShowSplashScreen("Loading");
            SplashForm.CloseForm();

            Start(90);
            Assert.That(exam.Visible, Is.True);
            Assert.That(Ui.Get<System.Collections.Generic.List<Button>>(exam, "questionBox").Select(b => b.Text),
                Is.EqualTo(new[] { "1", "2", "3", "4" }));
            Assert.That(Number(), Is.EqualTo("Q#1"));
            Assert.That(Question(), Is.EqualTo("Make the title bold"));
            // The evaluation document is expected in the temp folder while the exam is running.
            Assert.That(File.Exists(Path.Combine(Path.GetTempPath(), Global.WORD_EVALUATIONDOC)), Is.True);

            var timer = Ui.Get<Label>(exam, "lbl_timer");
            // The 90-second limit starts at 1:30. It must count down to 1:28 within PumpUntil's
            // default 15 seconds.
            Assert.That(Ui.PumpUntil(() => timer.Text == "Timer: 1:28"), Is.True, timer.Text);
        }

        [Test]
        public void Navigation_MovesTheQuestionAndColoursTheButtons()
        {
            Start();
            Btn("btn_next").PerformClick();
            Assert.That((Number(), Question()), Is.EqualTo(("Q#2", "Make the second paragraph italic")));
            // The current question's button is blue, and a question left behind turns green.
            Assert.That((Numbered(0).BackColor, Numbered(1).BackColor), Is.EqualTo((Color.Green, Color.Blue)));

            Btn("btn_previous").PerformClick();
            Assert.That((Number(), Question()), Is.EqualTo(("Q#1", "Make the title bold")));
            Assert.That((Numbered(0).BackColor, Numbered(1).BackColor), Is.EqualTo((Color.Blue, Color.Green)));

            Numbered(3).PerformClick();
            Assert.That((Number(), Question()), Is.EqualTo(("Q#4", "Use letter paper")));
            Assert.That((Numbered(0).BackColor, Numbered(3).BackColor), Is.EqualTo((Color.Green, Color.Blue)));
            // Question 3 was never visited, so its button keeps the light gray it started with.
            Assert.That(Numbered(2).BackColor, Is.EqualTo(Color.LightGray));
        }

        [Test]
        public void FontButton_SwitchesBetweenTheCustomFontAndConsolas()
        {
            Start();
            var question = Ui.Get<TextBox>(exam, "lbl_currentQuestion");
            // Consolas is substituted where it is not installed.
            string consolas = new Font("Consolas", 14, FontStyle.Bold).Name;
            // The custom font is the first family in Global.Pfc.
            string custom = Global.Pfc.Families[0].Name;
            Assert.That(question.Font.Name, Is.EqualTo(consolas));

            // This machine's libgdiplus cannot measure a font of a private collection, so the
            // question box throws once the custom font is set, before the handler goes on.
            bool measurable = true;
            try { new Font(Global.Pfc.Families[0], 14, FontStyle.Bold).GetHeight(); }
            catch (ArgumentException) { measurable = false; }
            // The exception is swallowed only when the probe above showed the font cannot be
            // measured; otherwise it fails the test.
            try { Btn("btn_fontChange").PerformClick(); }
            catch (ArgumentException) when (!measurable) { }
            Assert.That(question.Font.Name, Is.EqualTo(custom).And.Not.EqualTo(consolas));

            if (measurable)
            {
                // A second click switches back, and the question text must come through both
                // switches unchanged.
                Btn("btn_fontChange").PerformClick();
                Assert.That(question.Font.Name, Is.EqualTo(consolas));
                Assert.That(question.Text, Is.EqualTo("Make the title bold"));
            }
        }

        [Test]
        public void Submit_GradesTheAnswerPaperAndDeletesTheExamFiles()
        {
            Start();
            // PerformClick runs the handler synchronously, so the Result form is already open when
            // it returns.
            Btn("btn_submit").PerformClick();

            var result = Ui.OpenForm<Result>();
            Assert.That(result, Is.Not.Null);
            AssertMarks(result);
            // Grading deletes all three papers, and the evaluation document under EXECDIR, and
            // hides the exam.
            Assert.That(papers.Where(File.Exists), Is.Empty);
            Assert.That(File.Exists(Global.EXECDIR + Global.WORD_EVALUATIONDOC), Is.False);
            Assert.That(exam.Visible, Is.False);
        }

        [Test]
        public void TimesUp_ShowsTheSameResults()
        {
            using (var boxes = new Ui.MessageBoxes("OK"))
            {
                // A 2-second limit, so time runs out while the test pumps messages.
                Start(2);
                Assert.That(Ui.PumpUntil(() => Ui.OpenForm<Result>() != null), Is.True);
                // Exactly one message box appears before the results.
                Assert.That(boxes.Shown, Is.EqualTo(new[] { "Time's Up!" }));
            }
            AssertMarks(Ui.OpenForm<Result>());
        }

        [Test]
        public void FailedEvaluation_SaysSoAndEndsTheExam()
        {
            // The question paper is rewritten with one question aimed at Paragraph-0. As the
            // expected message shows, this makes the evaluation fail.
            Papers.Questions(papers[0], "x~Make the first paragraph bold~x~1-2~x~bold|Paragraph-0");
            Start();
            using (var boxes = new Ui.MessageBoxes("OK"))
            {
                Btn("btn_submit").PerformClick();
                Assert.That(boxes.Shown, Is.EqualTo(new[] { "Error in displaying Results. Closing test in 5 seconds" }));
            }
            Assert.That(Ui.OpenForm<Result>(), Is.Null);
            // The message says 5 seconds; the test allows 8 before the form must be disposed.
            Assert.That(Ui.PumpUntil(() => exam.IsDisposed, 8000), Is.True);
            Assert.That(papers.Where(File.Exists), Is.Empty);
        }

        [Test]
        public void Cancel_AsksAndYesDeletesTheExamFiles()
        {
            Start();
            using (var boxes = new Ui.MessageBoxes("No"))
            {
                // Close asks for confirmation, and answering No keeps the form and the papers.
                exam.Close();
                Assert.That(boxes.Shown, Is.EqualTo(new[] { "Do you really want to cancel the test?" }));
            }
            Assert.That(exam.IsDisposed, Is.False);
            Assert.That(papers.All(File.Exists), Is.True);

            using (var boxes = new Ui.MessageBoxes("Yes"))
            {
                exam.Close();
                Assert.That(boxes.Shown, Is.EqualTo(new[] { "Do you really want to cancel the test?" }));
            }
            Assert.That(papers.Where(File.Exists), Is.Empty);

            // The close button asks the same and ends the exam (the Quit item runs the same lines).
            papers = Papers.WordExam(folder);
            Start();
            using (new Ui.MessageBoxes("Yes"))
                typeof(TakeExam).GetMethod("btn_close_Click", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(exam, new object[] { null, EventArgs.Empty });
            // Takes the quit message that Exit posts, which would otherwise end the next test's
            // message box at once.
            Ui.Pump(500);
            Assert.That(exam.IsDisposed, Is.True);
            Assert.That(papers.Where(File.Exists), Is.Empty);
        }

        [Test]
        public void PaperWithoutQuestions_OpensTheExamWithNoQuestion()
        {
            // A line without the x~ separators yields no question, so no question buttons are
            // made.
            Papers.Questions(papers[0], "Make the title bold");
            Start();
            Assert.That(exam.Visible, Is.True);
            Assert.That(Ui.Get<System.Collections.Generic.List<Button>>(exam, "questionBox"), Is.Empty);
        }

        [Test]
        public void BlockedKeysAndWindowStates_AreRefused()
        {
            Start();
            // 0x100 is WM_KEYDOWN, addressed to the exam's window.
            Message Key(Keys key) => Message.Create(exam.Handle, 0x100, (IntPtr)(int)key, IntPtr.Zero);
            // PreFilterMessage returning true means the key is swallowed.
            bool Swallowed(Keys key) { var m = Key(key); return exam.PreFilterMessage(ref m); }
            void Hold(string action, string key, Keys modifiers)
            {
                Process.Start("xdotool", action + " --window " + exam.Handle + " " + key).WaitForExit();
                // Waits until Control.ModifierKeys reports the change, so the checks that follow
                // run with exactly that modifier held or released.
                Assert.That(Ui.PumpUntil(() => Control.ModifierKeys == modifiers, 5000), Is.True, action + " " + key);
            }

            Process.Start("xdotool", "windowfocus --sync " + exam.Handle).WaitForExit();
            Hold("keydown", "ctrl", Keys.Control);
            // Ctrl+S, Ctrl+O and Ctrl+W are blocked; Ctrl+A passes.
            Assert.That(new[] { Keys.S, Keys.O, Keys.W, Keys.A }.Select(Swallowed), Is.EqualTo(new[] { true, true, true, false }));
            Hold("keyup", "ctrl", Keys.None);
            Hold("keydown", "alt", Keys.Alt);
            // Alt+F8 is blocked; Alt+F4 passes.
            Assert.That(new[] { Keys.F8, Keys.F4 }.Select(Swallowed), Is.EqualTo(new[] { true, false }));
            Hold("keyup", "alt", Keys.None);
            // With no modifier held, F12 is blocked and S passes.
            Assert.That(new[] { Keys.F12, Keys.S }.Select(Swallowed), Is.EqualTo(new[] { true, false }));

            var state = exam.WindowState;
            // WM_SYSCOMMAND minimize (0xF020), maximize (0xF030) and restore (0xF120); none of
            // them may change the window state.
            foreach (int command in new[] { 0xF020, 0xF030, 0xF120 })
            {
                var m = Message.Create(exam.Handle, 0x0112, (IntPtr)command, IntPtr.Zero);
                // WndProc is protected, so it is called through reflection; virtual dispatch still
                // runs TakeExam's own handling.
                typeof(Form).GetMethod("WndProc", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(exam, new object[] { m });
                Ui.Pump(200);
                Assert.That(exam.WindowState, Is.EqualTo(state));
            }
        }
    }
}
