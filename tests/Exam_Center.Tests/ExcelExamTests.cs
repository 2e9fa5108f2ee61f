/*
 * Runs the Excel exam through the TakeExam form and through ExcelStub, and grades a small workbook
 * with EvaluateExcel, comparing the marks or verdicts that come back. SetUp gives each test a
 * fresh temporary folder for the exam papers. TearDown disposes any open forms before deleting
 * that folder. Papers.ExcelExam returns the paper paths with the question paper first and the
 * answer workbook second. The stub and the evaluator are fed through fixed file names under
 * Global.EXECDIR.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ClosedXML.Excel;
using NUnit.Framework;

namespace Exam_Center.Tests
{
    /// <summary>
    /// The Excel exam as Program starts it, ExcelStub, and the rules EvaluateExcel grades by.
    /// </summary>
    public class ExcelExamTests
    {
        /// <summary>
        /// Unique for each test through a new Guid, so tests never share paper files.
        /// </summary>
        private string folder;

        [SetUp]
        public void MakeFolder() => folder = Path.Combine(Path.GetTempPath(), "excel-exam-" + Guid.NewGuid());

        [TearDown]
        public void CloseWindows()
        {
            Ui.DisposeForms();
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
        }

        [Test]
        public void ExcelExam_StartsAndSubmitGradesTheAnswerWorkbook()
        {
            string[] papers = Papers.ExcelExam(folder);
            var exam = new TakeExam(Global.EXCEL, papers[2], papers[1], papers[0], 600);
            // The question paper holds three questions, one button for each, and the first
            // question is shown on opening.
            Assert.That(Ui.Get<List<Button>>(exam, "questionBox").Count, Is.EqualTo(3));
            Assert.That(Ui.Get<TextBox>(exam, "lbl_currentQuestion").Text, Is.EqualTo("Make the heading bold"));

            Ui.Get<Button>(exam, "btn_submit").PerformClick();

            var result = Ui.OpenForm<Result>();
            // The marks add up to 2 + 0 + 5 = 7, and the maximum of 10 leaves 3 for the incorrect
            // middle question.
            Assert.That(Ui.Marks(result), Is.EqualTo(new[] { "Correct:2", "Incorrect:0", "Correct:5" }));
            Assert.That(Ui.Get<Label>(result, "lbl_marks").Text, Is.EqualTo("Marks : 7 / 10"));
            // Submitting leaves none of the paper files and no evaluation sheet behind.
            Assert.That(papers.Where(File.Exists), Is.Empty);
            Assert.That(File.Exists(Global.EXECDIR + Global.EXCEL_EVALUATIONSHEET), Is.False);
        }

        [Test]
        public void ExcelStub_RegradesTheWorkingFolderAndShowsTheResult()
        {
            string[] papers = Papers.ExcelExam(folder);
            // An unreadable question paper grades nothing.
            string question = papers[0] + ".unreadable";
            File.WriteAllText(question, "not a document");
            // An empty array, not null: Result is still shown, just with no marks.
            Assert.That(Regrade(new[] { question, papers[1] }), Is.EqualTo(new string[0]));

            Assert.That(Regrade(papers), Is.EqualTo(new[] { "Correct:2", "Incorrect:0", "Correct:5" }));
        }

        private static string[] Regrade(string[] papers)
        {
            // The stub reads fixed file names in the current directory, so the papers are copied
            // there, overwriting any leftovers, and deleted again in finally.
            File.Copy(papers[1], Global.EXECDIR + Global.EXCEL_EVALUATIONSHEET, true);
            File.Copy(papers[0], Global.EXECDIR + Global.WORD_QUESTIONPAPER, true);
            string before = Environment.CurrentDirectory;
            string[] shown = null;
            // A Forms timer ticks on the UI thread while messages are pumped during the stub's
            // run. It polls every 100 ms until Result is visible, records the marks and disposes
            // the form. If Result never shows, shown stays null.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var result = Ui.OpenForm<Result>();
                if (result == null || !result.Visible)
                    return;
                timer.Stop();
                shown = Ui.Marks(result);
                result.Dispose();
            };
            try
            {
                Environment.CurrentDirectory = Global.EXECDIR;
                timer.Start();
                new ExcelStub();
            }
            finally
            {
                timer.Dispose();
                Environment.CurrentDirectory = before;
                File.Delete(Global.EXECDIR + Global.EXCEL_EVALUATIONSHEET);
                File.Delete(Global.EXECDIR + Global.WORD_QUESTIONPAPER);
            }
            return shown;
        }

        /// <summary>
        /// Grades the sheet; see Ui.Grade.
        /// </summary>
        private static string[] Grade(params string[] operations)
        {
            // A1 gets bold, red, centred text with a dashed outside border, while B1 holds a plain
            // 10; every check relies on this contrast.
            Papers.Excel(Global.EXECDIR + Global.EXCEL_EVALUATIONSHEET, sheet =>
            {
                sheet.Cell("A1").Value = "Total";
                sheet.Cell("A1").Style.Font.Bold = true;
                sheet.Cell("A1").Style.Font.FontColor = XLColor.Red;
                sheet.Cell("A1").Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                sheet.Cell("A1").Style.Border.OutsideBorder = XLBorderStyleValues.Dashed;
                sheet.Cell("B1").Value = 10;
            });
            return Ui.Grade(new EvaluateExcel(), operations);
        }

        [Test]
        public void EvaluateExcel_ChecksCellFormats()
        {
            // Since B1 is not bold, bold over A1:B1 fails, while Sheet1!A1 reaches the same cell
            // as A1.
            Assert.That(Grade(
                "bold|A1", "bold|B1", "bold`false|B1",
                "halign`center|A1", "halign`left|A1",
                "forecolor`red|A1", "forecolor`blue|A1",
                "borderstyle`dash|A1", "borderwidth`thin|A1", "borderstyle`dash|B1",
                "bold|A1:B1", "bold|Sheet1!A1",
                "bold,italic`false|A1"), // both operations must pass
                Is.EqualTo(new[]
                {
                    "Correct", "Incorrect", "Correct", "Correct", "Incorrect", "Correct", "Incorrect",
                    "Correct", "Correct", "Incorrect", "Incorrect", "Correct", "Incorrect",
                }));
        }

        [Test]
        public void EvaluateExcel_FailsOnAMalformedQuestion()
        {
            // An unknown property, a missing '|' or an unknown sheet makes the whole grading
            // return null, even with a valid question beside it.
            Assert.That(Grade("bold|A1", "shadow|A1"), Is.Null);
            Assert.That(Grade("bold A1"), Is.Null);
            Assert.That(Grade("bold|Missing!A1"), Is.Null);
        }
    }
}
