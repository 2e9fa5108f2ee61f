using System.Collections.Generic;
using System.IO;
using System.Linq;
using ClosedXML.Excel;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;

namespace Exam_Center.Tests
{
    /// <summary>
    /// Makes the exam files the tests run on: question papers, Word answer papers and templates,
    /// Excel answer workbooks and templates.
    /// </summary>
    static class Papers
    {
        public static Run Run(string text, params OpenXmlElement[] properties)
        {
            var run = new Run(new Text(text) { Space = SpaceProcessingModeValues.Preserve });
            if (properties.Length > 0)
                run.PrependChild(new RunProperties(properties));
            return run;
        }

        public static Paragraph Paragraph(params Run[] runs) => new Paragraph(runs);

        public static Table Table(params string[][] rows) =>
            new Table(rows.Select(row => new TableRow(row.Select(cell => new TableCell(Paragraph(Run(cell)))))));

        /// <summary>
        /// A Word document on A4 paper with 1 inch margins holding the given body elements.
        /// </summary>
        public static string Word(string path, params OpenXmlElement[] elements)
        {
            var type = path.EndsWith(".docm") ? WordprocessingDocumentType.MacroEnabledDocument : WordprocessingDocumentType.Document;
            using (var document = WordprocessingDocument.Create(path, type))
            {
                var body = new Body(elements);
                body.Append(new SectionProperties(
                    new PageSize { Width = 11906, Height = 16838 },
                    new PageMargin { Top = 1440, Bottom = 1440, Left = 1440U, Right = 1440U, Gutter = 0U }));
                document.AddMainDocumentPart().Document = new Document(body);
            }
            return path;
        }

        /// <summary>
        /// A question paper: one line x~question~x~marks~x~operation a question.
        /// </summary>
        public static string Questions(string path, params string[] lines) =>
            Word(path, lines.Select(line => (OpenXmlElement)Paragraph(Run(line))).ToArray());

        /// <summary>
        /// The Word papers of an exam in folder: question.docx, sheet.docx and model.docm.
        /// Questions 1 and 3 pass on the answer paper as it is, 2 and 4 fail.
        /// </summary>
        public static string[] WordExam(string folder)
        {
            Directory.CreateDirectory(folder);
            return new[]
            {
                Questions(Path.Combine(folder, "question.docx"),
                    "x~Make the title bold~x~1-2~x~bold|Paragraph-1",
                    "x~Make the second paragraph italic~x~1-3~x~italic|Paragraph-2",
                    "x~Colour the word Candidate red~x~1-4~x~forecolor`red|Word-Candidate",
                    "x~Use letter paper~x~1-1~x~pagesize`letter|Page-1"),
                Word(Path.Combine(folder, "sheet.docx"),
                    Paragraph(Run("Exam Title", new Bold())),
                    Paragraph(Run("The second paragraph.")),
                    Paragraph(Run("Dear "), Run("Candidate", new Color { Val = "FF0000" }), Run(", welcome."))),
                Word(Path.Combine(folder, "model.docm"), Paragraph(Run("Template"))),
            };
        }

        /// <summary>
        /// An Excel workbook whose first sheet is filled by fill.
        /// </summary>
        public static string Excel(string path, System.Action<IXLWorksheet> fill)
        {
            using (var workbook = new XLWorkbook())
            {
                fill(workbook.AddWorksheet("Sheet1"));
                workbook.SaveAs(path);
            }
            return path;
        }

        /// <summary>
        /// The Excel papers of an exam in folder: question.docx, sheet.xlsx and model.xlsm.
        /// Questions 1 and 3 pass on the answer workbook as it is, 2 fails.
        /// </summary>
        public static string[] ExcelExam(string folder)
        {
            Directory.CreateDirectory(folder);
            return new[]
            {
                Questions(Path.Combine(folder, "question.docx"),
                    "x~Make the heading bold~x~1-2~x~bold|A1",
                    "x~Give the prices a red fill~x~1-3~x~backcolor`red|B2:B3",
                    "x~Show the prices with two decimals~x~1-5~x~dataformat`0.00|B2:B3"),
                Excel(Path.Combine(folder, "sheet.xlsx"), sheet =>
                {
                    sheet.Cell("A1").Value = "Price";
                    sheet.Cell("A1").Style.Font.Bold = true;
                    sheet.Cell("B2").Value = 1.5;
                    sheet.Cell("B3").Value = 2.25;
                    sheet.Range("B2:B3").Style.NumberFormat.Format = "0.00";
                    sheet.Cell("B2").Style.Fill.BackgroundColor = XLColor.Red;
                }),
                Excel(Path.Combine(folder, "model.xlsm"), sheet => sheet.Cell("D1").Value = "Template"),
            };
        }
    }
}
