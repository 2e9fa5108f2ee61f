using System;
using System.Globalization;

namespace Exam_Center
{
    partial class EvaluateWord
    {
        /// <summary>
        /// Checks one formatting rule on a collected range. operation and value are trimmed and
        /// lowercased first, as in the document-level overload. bold and italic expect "true" or
        /// "false", fontsize is in points, forecolor and highlight take the colour names of
        /// isColorValue and isColorIndexValue, and borderwidth the widths of getBorder. An
        /// unrecognised operation returns false.
        /// </summary>
        bool getOperationResult(Microsoft.Office.Interop.Word.Range range, String operation, String value)
        {
            operation = operation.Trim().ToLower();
            value = value.Trim().ToLower();

            bool isTrue = false;

            switch (operation)
            {
                case "bold":
                    isTrue = isBooleanValue(range.Font.Bold, value);
                    break;

                case "italic":
                    isTrue = isBooleanValue(range.Font.Italic, value);
                    break;

                // A range whose characters have different sizes reports 9999999 and never passes.
                case "fontsize":
                    if (float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float size))
                        isTrue = range.Font.Size == size;
                    break;

                case "fontfamily":
                    isTrue = range.Font.Name.ToLower().Equals(value);
                    break;

                case "forecolor":
                    isTrue = isColorValue(range.Font.Color, value);
                    break;

                case "highlight":
                    isTrue = isColorIndexValue(range.HighlightColorIndex, value);
                    break;

                case "borderwidth":
                    isTrue = getBorder(range.Borders.OutsideLineWidth, value);
                    break;
            }

            Program._logger.Debug(operation + ": " + isTrue + " Value : " + value);
            return isTrue;
        }

        /// <summary>
        /// Word reports true as -1 and false as 0; a mixed range (9999999) matches neither.
        /// </summary>
        private bool isBooleanValue(int wordValue, String value)
        {
            return (value.Equals("true") && wordValue == -1) || (value.Equals("false") && wordValue == 0);
        }
    }
}
