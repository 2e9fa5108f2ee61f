using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using ClosedXML.Excel;

namespace Exam_Center
{
    /// <summary>
    /// Grades a spreadsheet answer by reading the working copy with ClosedXML and checking cell
    /// formatting rules read from the question templates, in the manner of EvaluateWord.
    /// </summary>
    class EvaluateExcel : Evaluate
    {
        XLWorkbook workbook;

        /// <summary>
        /// Scores every question against the opened workbook and fills ResultTable, MaximumMarks,
        /// ObtainedMarks and TakenDate. marks[i] has EvaluateWord's form "count-total", and each
        /// operation part has the form "operations`expected|targets", for example
        /// "bold,italic`true|A1:B3&amp;Sheet2!C4". A target is a cell or range address, and every
        /// cell of it must pass. A malformed part or an operation outside Global.ExcelOperations
        /// ends the evaluation with false.
        /// </summary>
        public override bool evaluateAnswer()
        {
            int score = 0;
            int maxScore = 0;

            DataTable table = new DataTable("Result");
            table.Columns.Add("#");
            table.Columns.Add("Question");
            table.Columns.Add("Result");
            table.Columns.Add("Maximum Marks");
            table.Columns.Add("Marks Obtained");

            for (int i = 0; i < questions.Count; i++)
            {
                Program._logger.Debug("Question No : " + i + " Value : " + questions[i]);

                // Only the total of "count-total" is awarded.
                String value = marks[i].Split('-')[1];
                maxScore += int.Parse(value);

                String[] line = operations[i].Split(';');
                bool result = true;
                for (int j = 0; j < line.Length && result; j++)
                {
                    String operation = line[j].Trim();
                    if (operation.Equals(""))
                        break;

                    Program._logger.Debug("Part No : " + j + " Value : " + operation);

                    String[] values = operation.Split('|');
                    if (values.Length != 2)
                    {
                        Program._logger.Error("Invalid Operation");
                        return false;
                    }
                    String[] ops = values[0].Split('`');
                    String default_value = ops.Length > 1 ? ops[1].Trim().ToLower() : "true";

                    List<IXLCell> cells = new List<IXLCell>();
                    foreach (String target in values[1].Split('&'))
                    {
                        try
                        {
                            cells.AddRange(getRange(target.Trim()).Cells(false));
                        }
                        catch (Exception e)
                        {
                            Program._logger.Error("Invalid target " + target + " : " + e.Message);
                            return false;
                        }
                    }

                    foreach (String op in ops[0].Split(','))
                    {
                        String name = op.Trim().ToLower();
                        if (!Global.ExcelOperations.Contains(name))
                        {
                            Program._logger.Error("Invalid Operation " + name);
                            return false;
                        }
                        result = cells.All(cell => getOperationResult(cell, name, default_value));
                        Program._logger.Debug("Template operation : " + name + ":" + default_value + " & Result = " + result);
                        if (!result)
                            break;
                    }
                }

                // Marks are all-or-nothing, as in EvaluateWord.
                if (result)
                {
                    Program._logger.Debug("Question " + i + " Result : Correct");
                    table.Rows.Add(i + 1, questions[i], "Correct", value, value);
                    score += int.Parse(value);
                }
                else
                {
                    Program._logger.Debug("Question " + i + " Result : Incorrect");
                    table.Rows.Add(i + 1, questions[i], "Incorrect", value, 0);
                }
            }
            ResultTable = table;
            MaximumMarks = maxScore;
            ObtainedMarks = score;
            TakenDate = string.Format("{0:MM/dd/yyyy}", DateTime.Now);

            return true;
        }

        /// <summary>
        /// Opens the working copy from Global.EXECDIR and keeps the question, mark and operation
        /// lists for evaluateAnswer.
        /// </summary>
        public override bool initialize(ref List<string> _questions, ref List<string> _marks, ref List<string> _operations)
        {
            String savePath = Global.EXECDIR + Global.EXCEL_EVALUATIONSHEET;
            try
            {
                workbook = new XLWorkbook(savePath);
            }
            catch (Exception e)
            {
                Program._logger.Error(e.ToString());
                throw new Exception("Can't open Answer file");
            }

            questions = _questions;
            marks = _marks;
            operations = _operations;
            return true;
        }

        /// <summary>
        /// "A1", "A1:B3" or "Sheet2!A1:B3"; without a sheet name the first worksheet is used.
        /// </summary>
        private IXLRange getRange(String target)
        {
            int bang = target.LastIndexOf('!');
            if (bang < 0)
                return workbook.Worksheet(1).Range(target);
            return workbook.Worksheet(target.Substring(0, bang).Trim('\'')).Range(target.Substring(bang + 1));
        }

        /// <summary>
        /// Checks one operation on one cell; value is already trimmed and lowercased. Excel has one
        /// strikethrough, so strikethrough and d_strikethrough both read it.
        /// </summary>
        private bool getOperationResult(IXLCell cell, String operation, String value)
        {
            IXLStyle style = cell.Style;
            switch (operation)
            {
                case "bold":
                    return isBooleanValue(style.Font.Bold, value);
                case "italic":
                    return isBooleanValue(style.Font.Italic, value);
                case "underline":
                    return isBooleanValue(style.Font.Underline == XLFontUnderlineValues.Single, value);
                case "d_underline":
                    return isBooleanValue(style.Font.Underline == XLFontUnderlineValues.Double, value);
                case "strikethrough":
                case "d_strikethrough":
                    return isBooleanValue(style.Font.Strikethrough, value);
                case "subscript":
                    return isBooleanValue(style.Font.VerticalAlignment == XLFontVerticalTextAlignmentValues.Subscript, value);
                case "superscript":
                    return isBooleanValue(style.Font.VerticalAlignment == XLFontVerticalTextAlignmentValues.Superscript, value);
                case "wrap":
                    return isBooleanValue(style.Alignment.WrapText, value);
                case "merge":
                    return isBooleanValue(cell.IsMerged(), value);
                case "fontsize":
                    return double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out double size) && style.Font.FontSize == size;
                case "fontfamily":
                    return style.Font.FontName.ToLower().Equals(value);
                case "forecolor":
                    return isColorValue(style.Font.FontColor, value);
                case "backcolor":
                    return isColorValue(style.Fill.BackgroundColor, value);
                case "halign":
                    return style.Alignment.Horizontal.ToString().ToLower().Equals(value);
                case "valign":
                    return style.Alignment.Vertical.ToString().ToLower().Equals(value);
                case "borderstyle":
                    return getBorders(style.Border).All(border => getLineStyle(border).Equals(value));
                case "borderwidth":
                    return getBorders(style.Border).All(border => getLineWeight(border).Equals(value));
                case "textdirection":
                    return getReadingOrder(style.Alignment.ReadingOrder).Equals(value);
                case "dataformat":
                    return getNumberFormat(style.NumberFormat).Equals(value);
            }
            return false;
        }

        private bool isBooleanValue(bool cellValue, String value)
        {
            return (value.Equals("true") && cellValue) || (value.Equals("false") && !cellValue);
        }

        /// <summary>
        /// Compares the cell's colour with a named colour, such as "red", by colour value. Theme
        /// colours have no fixed value and never match.
        /// </summary>
        private bool isColorValue(XLColor color, String value)
        {
            Color named = Color.FromName(value);
            return named.IsKnownColor && color.ColorType != XLColorType.Theme && color.Color.ToArgb() == named.ToArgb();
        }

        private IEnumerable<XLBorderStyleValues> getBorders(IXLBorder border)
        {
            return new[] { border.TopBorder, border.BottomBorder, border.LeftBorder, border.RightBorder };
        }

        /// <summary>
        /// The line of a border as Excel names its line styles.
        /// </summary>
        private String getLineStyle(XLBorderStyleValues border)
        {
            switch (border)
            {
                case XLBorderStyleValues.Hair:
                case XLBorderStyleValues.Thin:
                case XLBorderStyleValues.Medium:
                case XLBorderStyleValues.Thick:
                    return "continuous";
                case XLBorderStyleValues.Dashed:
                case XLBorderStyleValues.MediumDashed:
                    return "dash";
                case XLBorderStyleValues.Dotted:
                    return "dot";
                case XLBorderStyleValues.Double:
                    return "double";
                case XLBorderStyleValues.DashDot:
                case XLBorderStyleValues.MediumDashDot:
                    return "dashdot";
                case XLBorderStyleValues.DashDotDot:
                case XLBorderStyleValues.MediumDashDotDot:
                    return "dashdotdot";
                case XLBorderStyleValues.SlantDashDot:
                    return "slantdashdot";
            }
            return "none";
        }

        /// <summary>
        /// The weight of a border as Excel names its border weights.
        /// </summary>
        private String getLineWeight(XLBorderStyleValues border)
        {
            switch (border)
            {
                case XLBorderStyleValues.None:
                    return "none";
                case XLBorderStyleValues.Hair:
                    return "hairline";
                case XLBorderStyleValues.Medium:
                case XLBorderStyleValues.MediumDashed:
                case XLBorderStyleValues.MediumDashDot:
                case XLBorderStyleValues.MediumDashDotDot:
                case XLBorderStyleValues.SlantDashDot:
                    return "medium";
                case XLBorderStyleValues.Thick:
                case XLBorderStyleValues.Double:
                    return "thick";
            }
            return "thin";
        }

        private String getReadingOrder(XLAlignmentReadingOrderValues readingOrder)
        {
            switch (readingOrder)
            {
                case XLAlignmentReadingOrderValues.LeftToRight:
                    return "lefttoright";
                case XLAlignmentReadingOrderValues.RightToLeft:
                    return "righttoleft";
            }
            return "context";
        }

        /// <summary>
        /// The number format text, such as "0.00"; a built-in format without text gives
        /// "general" for format 0 and its number otherwise.
        /// </summary>
        private String getNumberFormat(IXLNumberFormat format)
        {
            if (!String.IsNullOrEmpty(format.Format))
                return format.Format.ToLower();
            return format.NumberFormatId == 0 ? "general" : format.NumberFormatId.ToString();
        }
    }
}
