/*
 * Builds a small Word document from OpenXml paragraphs, runs and a table, writes it where
 * EvaluateWord reads it, and grades lists of operation strings through Ui.Grade, checking the
 * verdict given to each question. An operation names a property, an optional value after a
 * backtick, and a target after '|'. Parts joined by ';' form one question. Grade keeps the
 * evaluator it creates in a static field, so a test can read the result table and the mark totals
 * after grading.
 */
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Wordprocessing;
using NUnit.Framework;
using static Exam_Center.Tests.Papers;

namespace Exam_Center.Tests
{
    /// <summary>
    /// The rules EvaluateWord grades by, on a working copy the test writes where the evaluator
    /// reads it.
    /// </summary>
    public class EvaluateWordTests
    {
        /// <summary>
        /// Replaced on every Grade call, so it holds only the evaluator of the latest grading.
        /// </summary>
        private static EvaluateWord evaluator;

        /// <summary>
        /// Grades the document made of body; see Ui.Grade.
        /// </summary>
        private static string[] Grade(string[] operations, string[] marks, params OpenXmlElement[] body)
        {
            // Overwrites the evaluation document on each call, so every grading sees only this
            // body.
            Word(Global.EXECDIR + Global.WORD_EVALUATIONDOC, body);
            return Ui.Grade(evaluator = new EvaluateWord(), operations, marks);
        }

        /// <summary>
        /// Paragraph 3 carries every checked format at once: bold, 14 pt (sz is in half-points, 28
        /// / 2), Arial, blue and a yellow highlight.
        /// </summary>
        private static OpenXmlElement[] Letter() => new OpenXmlElement[]
        {
            Paragraph(Run("Dear Candidate,", new Bold())),
            Paragraph(Run("Welcome to the "), Run("exam", new Italic()), Run(" today.")),
            Paragraph(Run("Good luck.", new Bold(), new FontSize { Val = "28" }, new RunFonts { Ascii = "Arial" },
                new Color { Val = "0000FF" }, new Highlight { Val = HighlightColorValues.Yellow })),
            Table(new[] { "Name", "Score" }, new[] { "Ann", "9" }),
        };

        [Test]
        public void Marks_CountTotalIsAllOrNothing()
        {
            // A question earns either all of the second number of its mark or nothing. The bold
            // first paragraph earns 10, and the half-bold second one earns 0, out of 10 + 6 = 16.
            var results = Grade(new[] { "bold|Paragraph-1", "bold|Paragraph-2" }, new[] { "2-10", "3-6" }, Letter());
            Assert.That(results, Is.EqualTo(new[] { "Correct", "Incorrect" }));
            Assert.That(evaluator.ResultTable.Rows.Cast<DataRow>().Select(r => (string)r["Marks Obtained"]), Is.EqualTo(new[] { "10", "0" }));
            Assert.That((evaluator.ObtainedMarks, evaluator.MaximumMarks), Is.EqualTo((10, 16)));
        }

        [Test]
        public void Targets_ParagraphWordTableAndPage()
        {
            // Each cell is a paragraph and each row end is another, so paragraphs 4 and 5 are the
            // header cells and 6 is the end of row 1; (2n) therefore takes 2, 4, 6 and so on.
            var results = Grade(new[]
            {
                "fontsize`10|Paragraph-(2n)*",  // table cells and row ends count as paragraphs
                "bold|Paragraph-(2n+1)*",       // 1 and 3 are bold, the cell "Score" is not
                "italic|Word-exam",             // the first "exam" is italic
                "italic|Word-Candidate",
                "bold|Word-d*",                 // every match counts: the d of "today" is not bold
                "bold`false|Table-t1r2",        // row 2 of table 1
                "fontsize`10|Table-t1c2",       // column 2, Word's default size
                "bold|Table-t1r1c1",
                "pagesize`a4|Page-1",
                "pagemargin`top|Page-1",
                "pagemargin`top|Page-2",
                "bold|Paragraph-1;italic|Paragraph-1", // every part must pass
            }, null, Letter());
            Assert.That(results, Is.EqualTo(new[]
            {
                "Correct", "Incorrect", "Correct", "Incorrect", "Incorrect", "Correct", "Correct",
                "Incorrect", "Correct", "Correct", "Incorrect", "Incorrect",
            }));

            // Inches are read the same where ',' is the decimal separator.
            var culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.That(Grade(new[] { "pagemargin`top|Page-1.0" }, null, Letter()), Is.EqualTo(new[] { "Correct" }));
            }
            finally
            {
                // Restored in finally so that a failed assertion does not leave later tests
                // running under the German culture.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Test]
        public void RangeChecks_PassAndFail()
        {
            // Against paragraph 3's 14 pt blue Arial text with a yellow highlight, only the
            // matching value passes. Paragraph 1 has neither a border nor an underline, so both of
            // those checks fail.
            var results = Grade(new[]
            {
                "fontsize`14|Paragraph-3", "fontsize`12|Paragraph-3",
                "fontfamily`arial|Paragraph-3", "fontfamily`arial|Paragraph-1",
                "forecolor`blue|Paragraph-3", "forecolor`red|Paragraph-3",
                "highlight`yellow|Paragraph-3", "highlight`yellow|Paragraph-1",
                "italic`false|Paragraph-1", "italic`false|Paragraph-2", // a mixed paragraph is neither
                "borderwidth`0.50|Paragraph-1", "underline|Paragraph-1",
            }, null, Letter());
            Assert.That(results, Is.EqualTo(new[]
            {
                "Correct", "Incorrect", "Correct", "Incorrect", "Correct", "Incorrect",
                "Correct", "Incorrect", "Correct", "Incorrect", "Incorrect", "Incorrect",
            }));
        }

        [Test]
        public void InvalidParagraphPosition_FailsTheEvaluation()
        {
            // A position that is zero or not a number makes the whole grading return null instead
            // of an Incorrect verdict.
            Assert.That(Grade(new[] { "bold|Paragraph-0" }, null, Letter()), Is.Null);
            Assert.That(Grade(new[] { "bold|Paragraph-first" }, null, Letter()), Is.Null);
        }
    }
}
