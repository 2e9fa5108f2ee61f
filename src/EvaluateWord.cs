/*
 * Grades an opened Word document against per-question rule strings and records the marks in a
 * result table. initialize starts or reuses a Word instance in wordApp, opens modelPaper.docm from
 * Global.EXECDIR read-only into wordDoc, and stores the parallel question, mark and operation
 * lists. evaluateAnswer must run after initialize, since it reads wordDoc and those lists. For
 * each question it parses each ';'-separated rule part into a target and one or more checks. It
 * either collects the Word ranges the target names (words, paragraphs, table cells, header, footer
 * or section) or hands page-level targets to the string overload of getOperationResult, and awards
 * the question's full marks only when every check passes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Reflection;

namespace Exam_Center
{
    partial class EvaluateWord : Evaluate
    {
        /// <summary>
        /// Document opened read-only by initialize; every lookup in evaluateAnswer and
        /// getOperationResult reads from it, so it must be set before either runs.
        /// </summary>
        Microsoft.Office.Interop.Word.Document wordDoc;
        /// <summary>
        /// Word instance created on the first initialize call and reused by later calls while
        /// non-null; it also supplies InchesToPoints for the margin, gutter and font-size checks.
        /// </summary>
        Microsoft.Office.Interop.Word.Application wordApp;

        /// <summary>
        /// Walks each question index i and uses questions[i], marks[i] and operations[i] together,
        /// then fills ResultTable, MaximumMarks, ObtainedMarks and TakenDate. Returns true after
        /// grading all questions, whether the answers are right or wrong. It returns false early
        /// only for a malformed page target or paragraph position, and in that case none of the
        /// result properties are set.
        /// </summary>
        public override bool evaluateAnswer()
        {
            // score sums the marks of correct questions; maxScore sums every question's marks,
            // correct or not.
            int score = 0;
            int maxScore = 0;

            // One row per question: 1-based number, question text, Correct or Incorrect, the
            // question's marks, and the marks awarded (full value or 0).
            DataTable table = new DataTable("Result");
            table.Columns.Add("#");
            table.Columns.Add("Question");
            table.Columns.Add("Result");
            table.Columns.Add("Maximum Marks");
            table.Columns.Add("Marks Obtained");

            // Questions are graded independently, in list order; marks and operations must have at
            // least as many entries as questions, since all three are read at the same index.
            for (int i = 0; i < questions.Count; i++)
            {
                // Logs use the 0-based index, while the result table and the format-error messages
                // use i + 1.
                Program._logger.Debug("Question No : " + i + " Value : " + questions[i]);

                // marks[i] must have the form "key-value"; for example "2-10" gives key 2 and
                // value 10, so questionMark is 5 and maxScore grows by 10. A string with no '-'
                // throws IndexOutOfRangeException at data[1], a non-numeric part throws
                // FormatException, and a key of 0 throws DivideByZeroException.
                String[] data = marks[i].Split('-');
                String key = data[0];
                String value = data[1];
                int questionMark = int.Parse(value) / int.Parse(key);
                maxScore += int.Parse(value);

                Microsoft.Office.Interop.Word.HeaderFooter headerFooter;
                // Ranges chosen by the current rule part; the list is cleared at the start of each
                // part, so targets never carry over from one part to the next.
                List<Microsoft.Office.Interop.Word.Range> ranges = new List<Microsoft.Office.Interop.Word.Range>();
                // operations[i] holds ';'-separated parts, each of the form "checks|target".
                // result starts true, so a question whose first part is empty, such as an empty
                // operations string, is graded Correct without any check.
                String[] line = operations[i].Split(';');
                bool result = true;
                // Parts are checked in order and all must pass; the loop stops at the first
                // failing part.
                for (int j = 0; j < line.Length; j++)
                {
                    String operation = line[j].Trim();

                    // The first empty part ends the part loop, so a trailing ';' is harmless, but
                    // any parts written after an empty one are never checked.
                    if (operation.Trim().Equals(""))
                        break;

                    ranges.Clear();

                    Program._logger.Debug("Part No : " + j + " Value : " + operation);

                    // values[0] is split on '`' into check names (ops[0]) and an optional expected
                    // value (ops[1]); values[1] is the target. A part with no '|' throws
                    // IndexOutOfRangeException at values[1].
                    String[] values = operation.Split('|');
                    String[] ops = values[0].Split('`');
                    String value_string, page;

                    // A target containing "Page" is checked against the whole document by the
                    // string overload of getOperationResult and never builds ranges.
                    if (values[1].Contains("Page"))
                    {
                        value_string = values[1].Trim();
                        page = "";

                        // With a '-', the text after it becomes the page argument. For example
                        // "Page-0.5" gives "0.5", so "pagemargin`top|Page-0.5" compares the top
                        // margin with 0.5 inch, which is 36 points.
                        if (value_string.Contains("-"))
                        {
                            page = value_string.Split('-')[1].Trim();
                        }
                        else
                        {
                            // Without a '-', the whole target text must parse as a number. A parse
                            // failure, or a parsed value of exactly -1, logs an error and returns
                            // false from evaluateAnswer at once.
                            double doubleValue = -1.0F;
                            if (!double.TryParse(value_string, out doubleValue))
                                doubleValue = -1.0F;

                            if (doubleValue != -1.0F)
                                page = value_string;
                            else
                            {
                                Program._logger.Error("Invalid Operation");
                                return false;
                            }
                        }

                        // With no '`' value, "true" is passed as the expected value.
                        if (ops.Length > 1)
                        {
                            result = getOperationResult(page, ops[0], ops[1]);
                            Program._logger.Debug("Template operation with params " + page + ":" + ops[0] + ":" + ops[1] + " & Result = " + result);
                        }
                        else
                        {
                            result = getOperationResult(page, ops[0], "true");
                            Program._logger.Debug("Non Template operation with params " + page + ":" + ops[0] + ":True & Result = " + result);
                        }

                        // A passing page check moves on to the next part; a failing one ends this
                        // question's part loop with result false.
                        if (result)
                        {
                            continue;
                        }
                        else
                            break;
                    }

                    String default_value;
                    // The target may join several "Kind-positions" entries with '&', and each
                    // entry adds its ranges to the same list; positions within an entry are
                    // comma-separated. An entry with no '-' throws IndexOutOfRangeException at
                    // operate[1].
                    foreach (String value1 in values[1].Split('&'))
                    {
                        String[] operate = value1.Split('-');
                        String[] position = operate[1].Split(',');

                        // Kinds are matched by substring in the order Word, Paragraph, Table,
                        // Header, Footer, Document, so the first keyword found decides the branch.
                        // An entry naming none of them is logged with the 1-based question number
                        // and passed to Error.handleError with Error.TERMINATE.
                        if (!(operate[0].Contains("Word") || operate[0].Contains("Paragraph") || operate[0].Contains("Table") || operate[0].Contains("Header") || operate[0].Contains("Footer") || operate[0].Contains("Document")))
                        {
                            Program._logger.Debug("Incorrect Question Format. Check the question number : " + (i + 1), Error.ERROR);
                            Error.handleError(Error.TERMINATE);
                        }
                        else
                        {
                            if (operate[0].Contains("Word"))
                            {
                                // Each Word position is one of four forms. "(2n)*" selects words
                                // 2, 4, 6 and so on, and "(2n+1)*" selects words 1, 3, 5 and so
                                // on. "*text" selects every occurrence of text, and plain text
                                // selects its first occurrence only.
                                for (int f = 0; f < position.Length; f++)
                                {
                                    // Each position restarts with last = Words.Count. last then
                                    // acts as a mode flag: Words.Count means find all, 1 means
                                    // first match, and -1 means the (2n) patterns already added
                                    // their ranges.
                                    int last = wordDoc.Words.Count;
                                    int j1 = 1;
                                    int t = 1;

                                    position[f] = position[f].Trim();

                                    if (position[f].Contains("*"))
                                    {
                                        // "(2n+1)*" does not contain "(2n)", so the two tests
                                        // cannot both match. With 5 words, "(2n)*" adds words 2
                                        // and 4, and "(2n+1)*" adds words 1, 3 and 5. Setting last
                                        // to -1 keeps both Find branches below from running.
                                        if (position[f].Contains("(2n)*") || position[f].Contains("(2n+1)*"))
                                        {
                                            if (position[f].Contains("(2n)")) { j1 = 2; t = 2; }
                                            else if (position[f].Contains("(2n+1)")) { j1 = 2; t = 1; }

                                            for (int k = t; k <= last; k += j1)
                                            {
                                                ranges.Add(wordDoc.Words[k].Range);
                                            }
                                            last = -1;
                                        }
                                        else { position[f] = position[f].Replace("*", String.Empty); }
                                    }
                                    else
                                        last = 1;

                                    // For a stripped "*" position, last still equals Words.Count
                                    // and selects the find-all branch; for a plain position, last
                                    // is 1 and selects the single find. In a one-word document a
                                    // plain position also equals Words.Count, so it takes the
                                    // find-all branch too.
                                    value_string = position[f].Trim();
                                    // Find starts from an empty range at the very start of the
                                    // document.
                                    Microsoft.Office.Interop.Word.Range range = wordDoc.Range(0, 0);

                                    if (last == wordDoc.Words.Count)
                                    {
                                        // Find moves range onto each match, so each match is
                                        // kept as its own copy.
                                        while (range.Find.Execute(value_string))
                                            ranges.Add(wordDoc.Range(range.Start, range.End));
                                    }
                                    else if (last == 1)
                                    {
                                        // Adds the first match only. The break leaves the position
                                        // loop whether or not the text was found, so any positions
                                        // after the first plain one in the same entry are ignored.
                                        if (range.Find.Execute(value_string))
                                            ranges.Add(range);
                                        break;
                                    }

                                }
                            }
                            else if (operate[0].Contains("Paragraph"))
                            {
                                // Paragraph positions are "(2n)*", "(2n+1)*" or a 1-based
                                // paragraph number. A number of 0 or less, or any other text, logs
                                // and returns false from evaluateAnswer.
                                for (int f = 0; f < position.Length; f++)
                                {
                                    int last = wordDoc.Paragraphs.Count;
                                    int j1 = 1;
                                    int t = 1;

                                    position[f] = position[f].Trim();

                                    // Unlike the Word branch, a "*" without a (2n) pattern is not
                                    // stripped here; it falls through to the number parse, which
                                    // fails and returns false.
                                    if (position[f].Contains("(2n)*") || position[f].Contains("(2n+1)*"))
                                    {
                                        if (position[f].Contains("(2n)")) { j1 = 2; t = 2; }
                                        else if (position[f].Contains("(2n+1)")) { j1 = 2; t = 1; }

                                        // Same stepping as the Word branch, over Paragraphs from 1
                                        // to Paragraphs.Count.
                                        for (int k = t; k <= last; k += j1)
                                        {
                                            ranges.Add(wordDoc.Paragraphs[k].Range);
                                        }
                                        last = -1;
                                    }
                                    else if (int.TryParse(position[f], out int index))
                                    {
                                        // A position of "3" adds the range of paragraph 3.
                                        if (index > 0)
                                        {
                                            Microsoft.Office.Interop.Word.Range range = wordDoc.Paragraphs[index].Range;
                                            ranges.Add(range);
                                        }
                                        else
                                        {
                                            Program._logger.Debug("Invalid Question format for paragraph");
                                            return false;
                                        }

                                    }
                                    else
                                    {
                                        Program._logger.Debug("Invalid Question format for paragraph");
                                        return false;
                                    }
                                }
                            }
                            else if (operate[0].Contains("Table"))
                            {
                                // Table positions are lower-cased and read as "t<table>",
                                // optionally followed by "c<col>", "r<row>" or "r<row>c<col>", all
                                // 1-based. A position with no 't' ends the position loop, so later
                                // positions in the entry are skipped.
                                foreach (String pos in position)
                                {
                                    String val = pos.Trim().ToLower();
                                    // index is the position of the first 't', and the table number
                                    // is read from the characters after it.
                                    int index = val.IndexOf("t");
                                    int rows, cols;

                                    if (index == -1)
                                    {
                                        break;
                                    }

                                    // "t2" adds the range of the whole second table; Word tables
                                    // are numbered from 1.
                                    if (!val.Contains("r") && !val.Contains("c"))
                                    {
                                        index = int.Parse(val.Substring(index + 1));

                                        Microsoft.Office.Interop.Word.Table table1 = wordDoc.Tables[index];
                                        Microsoft.Office.Interop.Word.Range range = table1.Range;

                                        ranges.Add(range);
                                    }
                                    else if (!val.Contains("r"))
                                    {
                                        // "t2c3" reads table 2 and column 3, then adds the cell in
                                        // column 3 of every row, from 1 to Rows.Count.
                                        cols = val.IndexOf("c");

                                        index = int.Parse(val.Substring(index + 1, cols - (index + 1)));
                                        Microsoft.Office.Interop.Word.Table table1 = wordDoc.Tables[index];
                                        cols = int.Parse(val.Substring(cols + 1));

                                        int collect = table1.Rows.Count;

                                        for (rows = 1; rows <= collect; rows++)
                                        {
                                            Microsoft.Office.Interop.Word.Range range = table1.Cell(rows, cols).Range;
                                            ranges.Add(range);
                                        }
                                    }
                                    else if (!val.Contains("c"))
                                    {
                                        // "t2r1" reads table 2 and row 1, then adds each cell of
                                        // that row, from column 1 to Columns.Count.
                                        rows = val.IndexOf("r");
                                        int row_index = int.Parse(val.Substring(rows + 1));

                                        index = int.Parse(val.Substring(index + 1, rows - (index + 1)));
                                        Microsoft.Office.Interop.Word.Table table1 = wordDoc.Tables[index];

                                        int count = table1.Columns.Count;

                                        for (cols = 1; cols <= count; cols++)
                                        {
                                            Microsoft.Office.Interop.Word.Range range = table1.Cell(row_index, cols).Range;
                                            ranges.Add(range);
                                        }
                                    }
                                    else
                                    {
                                        // With both letters, the number between 'r' and 'c' and
                                        // the number after 'c' are passed to Cell in that order,
                                        // so "t2r1c3" gives Cell(1, 3) of table 2. The 'r' part
                                        // must come before 'c'; otherwise a Substring length goes
                                        // negative and throws.
                                        cols = val.IndexOf("c");
                                        rows = val.IndexOf("r");

                                        int col_index = int.Parse(val.Substring(rows + 1, cols - (rows + 1)));
                                        int row_index = int.Parse(val.Substring(cols + 1));

                                        index = int.Parse(val.Substring(index + 1, rows - (index + 1)));
                                        Microsoft.Office.Interop.Word.Table table1 = wordDoc.Tables[index];

                                        // If Word cannot return that cell, the COMException is
                                        // caught and the whole table's range is checked instead.
                                        try
                                        {
                                            Microsoft.Office.Interop.Word.Range range = table1.Cell(col_index, row_index).Range;
                                            ranges.Add(range);
                                        }
                                        catch (System.Runtime.InteropServices.COMException)
                                        {
                                            Microsoft.Office.Interop.Word.Range range = table1.Range;
                                            ranges.Add(range);
                                        }
                                    }
                                }
                            }
                            else if (operate[0].Contains("Header"))
                            {
                                // Uses only the primary header of the first section; the IsHeader
                                // test rejects the object if it reports itself as a footer.
                                headerFooter = wordDoc.Sections[1].Headers[Microsoft.Office.Interop.Word.WdHeaderFooterIndex.wdHeaderFooterPrimary];
                                if (headerFooter.IsHeader)
                                {
                                    ranges.Add(headerFooter.Range);
                                }
                                else
                                {
                                    Program._logger.Debug("Incorrect Question Format. Check the question number : " + (i + 1), Error.ERROR);
                                    Error.handleError(Error.TERMINATE);
                                }
                            }
                            else if (operate[0].Contains("Footer"))
                            {
                                // Same as the header case, using the primary footer of section 1
                                // and requiring IsHeader to be false.
                                headerFooter = wordDoc.Sections[1].Footers[Microsoft.Office.Interop.Word.WdHeaderFooterIndex.wdHeaderFooterPrimary];
                                if (!headerFooter.IsHeader)
                                {
                                    ranges.Add(headerFooter.Range);
                                }
                                else
                                {
                                    Program._logger.Debug("Incorrect Question Format. Check the question number : " + (i + 1), Error.ERROR);
                                    Error.handleError(Error.TERMINATE);
                                }
                            }
                            else if (operate[0].Contains("Document"))
                            {
                                // "Document" checks the range of the first section only, whatever
                                // the position text.
                                ranges.Add(wordDoc.Sections[1].Range);
                            }
                        }
                    }

                    // An empty range list fails this part and ends the part loop; this happens
                    // when, for example, the text is not found or a table position has no 't'.
                    if (ranges.Count == 0)
                    {
                        result = false;
                        break;
                    }

                    // Several check names may be comma-separated in ops[0]; each is applied to
                    // every collected range with the same expected value.
                    String[] ops1 = ops[0].Split(',');

                    default_value = "true";
                    if (ops.Length > 1)
                        default_value = ops[1];

                    // A check passes only if the Range overload of getOperationResult returns true
                    // for every range. The first failure stops the range loop, then the check
                    // loop, then the part loop, leaving result false.
                    foreach (String op in ops1)
                    {
                        foreach (Microsoft.Office.Interop.Word.Range range in ranges)
                        {
                            result = getOperationResult(range, op, default_value);
                            if (!result)
                                break;
                        }

                        Program._logger.Debug("Template operation : " + op + ":" + default_value + " & Result = " + result);

                        if (!result)
                            break;
                    }
                    if (!result)
                        break;
                }

                // A correct question earns its full marks from marks[i]; no credit is given for
                // individual passing parts.
                if (result)
                {
                    Program._logger.Debug("Question " + i + " Result : Correct");
                    if (i < questions.Count)
                    {
                        table.Rows.Add(i + 1, questions[i], "Correct", value, value);
                    }
                    // value is parsed again here, so the score gains the same number that was
                    // added to maxScore.
                    score += int.Parse(value);
                }
                else
                {
                    Program._logger.Debug("Question " + i + " Result : Incorrect");
                    if (i < questions.Count)
                    {
                        table.Rows.Add(i + 1, questions[i], "Incorrect", value, 0);
                    }
                }
            }
            // Results are published only after every question has been graded.
            ResultTable = table;
            MaximumMarks = maxScore;
            ObtainedMarks = score;
            // The "/" in this custom format is replaced by the current culture's date separator,
            // so the stored text can differ between machine locales.
            TakenDate = string.Format("{0:MM/dd/yyyy}", DateTime.Now);

            return true;
        }

        /// <summary>
        /// Must run before evaluateAnswer. It stores references to the caller's lists without
        /// copying them, so later changes to those lists are seen by evaluateAnswer. When Word
        /// cannot start or the file cannot be opened, it logs the original error and throws a plain
        /// Exception with a fixed message.
        /// </summary>
        public override bool initialize(ref List<string> _questions, ref List<string> _marks, ref List<string> _operations)
        {
            // Global.EXECDIR is joined directly with the file name, so it must already end with a
            // path separator.
            String savePath = Global.EXECDIR + "modelPaper.docm";

            // Each process that FileUtil.WhoIsLocking reports for the answer file is passed, by
            // id, to Utility.KillProcessAndChildren before Word opens the file.
            foreach (var process in FileUtil.WhoIsLocking(savePath))
            {
                Utility.KillProcessAndChildren(process.Id);
            }

            // A Word instance from an earlier call is reused; a new one is started only when the
            // field is null.
            if (wordApp == null)
            {
                try
                {
                    wordApp = new Microsoft.Office.Interop.Word.Application();
                }
                catch (Exception e)
                {
                    Program._logger.Error(e.ToString());
                    throw new Exception("Can't invoke Word Application");
                }
            }

            try
            {
                // The third argument of Documents.Open is ReadOnly, so the answer file is opened
                // read-only; every other optional argument is left at its default through
                // Missing.Value.
                wordDoc = wordApp.Documents.Open(savePath,
                    Missing.Value, true, Missing.Value, Missing.Value,
                    Missing.Value, Missing.Value, Missing.Value, Missing.Value,
                    Missing.Value, Missing.Value, Missing.Value, Missing.Value,
                    Missing.Value, Missing.Value, Missing.Value);
            }
            catch (Exception e)
            {
                // When Open throws, wordDoc still holds whatever an earlier call opened, because
                // nothing was assigned. That document is closed and Word is quit before both COM
                // references are released.
                if (wordDoc != null)
                    wordDoc.Close(Missing.Value, Missing.Value, Missing.Value);
                wordApp.Quit(Missing.Value, Missing.Value, Missing.Value);
                if (wordDoc != null)
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(wordDoc);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(wordApp);
                // Cleared so a later call starts a new Word instead of using the released one.
                wordDoc = null;
                wordApp = null;
                // The original exception is only logged; the thrown Exception carries just a fixed
                // message.
                Program._logger.Error(e.ToString());
                throw new Exception("Can't open Answer file");
            }

            // The lists are replaced only after the document has opened, so a failed open leaves
            // the previous lists in place.
            questions = _questions;
            marks = _marks;
            operations = _operations;


            return true;
        }

        /// <summary>
        /// Answers checks whose target is the whole document rather than a range. apply carries the
        /// page argument from the rule, such as inches for a margin, and value carries the expected
        /// result. All three strings are trimmed and lower-cased first, and an operation name not
        /// listed below returns false.
        /// </summary>
        bool getOperationResult(String apply, String operation, String value)
        {
            operation = operation.Trim().ToLower();
            value = value.Trim().ToLower();
            apply = apply.Trim().ToLower();

            bool isTrueDynamic = false;
            bool isTrue = false;

            int tableCount;

            Microsoft.Office.Interop.Word.HeaderFooter headerFooter = null;
            Microsoft.Office.Interop.Word.Section section = null;

            float marginFloat;
            double borderPosition, valueBorder;

            switch (operation.ToLower())
            {
                // Passes only when the document has no hyperlinks at all; value is ignored, so
                // "false" does not invert the test.
                case "removehyperlinks":
                    tableCount = wordDoc.Hyperlinks.Count;
                    if (tableCount == 0)
                        isTrue = true;
                    break;

                // value must be "portrait" or "landscape" to match the document's orientation; any
                // other value gives false.
                case "pagelayout":
                    switch (wordDoc.PageSetup.Orientation)
                    {
                        case Microsoft.Office.Interop.Word.WdOrientation.wdOrientPortrait:
                            if (value.Equals("portrait"))
                                isTrue = true;
                            break;

                        case Microsoft.Office.Interop.Word.WdOrientation.wdOrientLandscape:
                            if (value.Equals("landscape"))
                                isTrue = true;
                            break;
                    }
                    break;

                // Only the listed paper sizes can pass. LetterSmall and A4Small give false for any
                // value, as does any size not listed here.
                case "pagesize":
                    switch (wordDoc.PageSetup.PaperSize)
                    {
                        case Microsoft.Office.Interop.Word.WdPaperSize.wdPaperLetterSmall:
                        case Microsoft.Office.Interop.Word.WdPaperSize.wdPaperA4Small:
                            break;

                        case Microsoft.Office.Interop.Word.WdPaperSize.wdPaperA3:
                            if (value.Equals("a3"))
                                isTrue = true;
                            break;

                        case Microsoft.Office.Interop.Word.WdPaperSize.wdPaperA4:
                            if (value.Equals("a4"))
                                isTrue = true;
                            break;

                        case Microsoft.Office.Interop.Word.WdPaperSize.wdPaperA5:
                            if (value.Equals("a5"))
                                isTrue = true;
                            break;

                        case Microsoft.Office.Interop.Word.WdPaperSize.wdPaperLetter:
                            if (value.Equals("letter"))
                                isTrue = true;
                            break;

                        case Microsoft.Office.Interop.Word.WdPaperSize.wdPaperLedger:
                            if (value.Equals("ledger"))
                                isTrue = true;
                            break;

                        case Microsoft.Office.Interop.Word.WdPaperSize.wdPaperLegal:
                            if (value.Equals("legal"))
                                isTrue = true;
                            break;

                        case Microsoft.Office.Interop.Word.WdPaperSize.wdPaperExecutive:
                            if (value.Equals("executive"))
                                isTrue = true;
                            break;
                    }
                    break;

                // value names a side or a preset, and apply gives the size in inches for the side
                // checks; an empty value passes nothing.
                case "pagemargin":

                    if (value != "")
                    {

                        switch (value.ToLower())
                        {
                            case "top":
                                // apply is parsed with the invariant culture, so "0.5" reads the
                                // same on any locale, and non-numeric text throws FormatException.
                                // InchesToPoints gives 72 points per inch, so 0.5 becomes 36, and
                                // the margin must equal that value exactly.
                                marginFloat = Convert.ToSingle(apply, CultureInfo.InvariantCulture);
                                marginFloat = wordApp.InchesToPoints(marginFloat);

                                if (wordDoc.PageSetup.TopMargin == marginFloat)
                                    isTrue = true;
                                break;

                            case "bottom":
                                marginFloat = Convert.ToSingle(apply, CultureInfo.InvariantCulture);
                                marginFloat = wordApp.InchesToPoints(marginFloat);

                                if (wordDoc.PageSetup.BottomMargin == marginFloat)
                                    isTrue = true;
                                break;

                            case "left":
                                marginFloat = Convert.ToSingle(apply, CultureInfo.InvariantCulture);
                                marginFloat = wordApp.InchesToPoints(marginFloat);

                                if (wordDoc.PageSetup.LeftMargin == marginFloat)
                                    isTrue = true;
                                break;

                            case "right":
                                marginFloat = Convert.ToSingle(apply, CultureInfo.InvariantCulture);
                                marginFloat = wordApp.InchesToPoints(marginFloat);

                                if (wordDoc.PageSetup.RightMargin == marginFloat)
                                    isTrue = true;
                                break;

                            // Presets compare all four margins at once; normal is 1 inch on every
                            // side, 72 points each.
                            case "normal":
                                float topMargin = 1;
                                float bottomMargin = 1;
                                float leftMargin = 1;
                                float rightMargin = 1;

                                topMargin = wordApp.InchesToPoints(topMargin);
                                bottomMargin = wordApp.InchesToPoints(bottomMargin);
                                leftMargin = wordApp.InchesToPoints(leftMargin);
                                rightMargin = wordApp.InchesToPoints(rightMargin);

                                if (wordDoc.PageSetup.TopMargin == topMargin &&
                                    wordDoc.PageSetup.BottomMargin == bottomMargin &&
                                    wordDoc.PageSetup.LeftMargin == leftMargin &&
                                    wordDoc.PageSetup.RightMargin == rightMargin)
                                    isTrue = true;
                                break;

                            // wide is 1 inch top and bottom (72 points) and 2 inches left and
                            // right (144 points).
                            case "wide":
                                topMargin = 1;
                                bottomMargin = 1;
                                leftMargin = 2;
                                rightMargin = 2;

                                topMargin = wordApp.InchesToPoints(topMargin);
                                bottomMargin = wordApp.InchesToPoints(bottomMargin);
                                leftMargin = wordApp.InchesToPoints(leftMargin);
                                rightMargin = wordApp.InchesToPoints(rightMargin);

                                if (wordDoc.PageSetup.TopMargin == topMargin &&
                                    wordDoc.PageSetup.BottomMargin == bottomMargin &&
                                    wordDoc.PageSetup.LeftMargin == leftMargin &&
                                    wordDoc.PageSetup.RightMargin == rightMargin)
                                    isTrue = true;
                                break;

                            // narrow is 0.5 inch on every side, 36 points each.
                            case "narrow":
                                topMargin = 0.50f;
                                bottomMargin = 0.50f;
                                leftMargin = 0.50f;
                                rightMargin = 0.50f;

                                topMargin = wordApp.InchesToPoints(topMargin);
                                bottomMargin = wordApp.InchesToPoints(bottomMargin);
                                leftMargin = wordApp.InchesToPoints(leftMargin);
                                rightMargin = wordApp.InchesToPoints(rightMargin);

                                if (wordDoc.PageSetup.TopMargin == topMargin &&
                                    wordDoc.PageSetup.BottomMargin == bottomMargin &&
                                    wordDoc.PageSetup.LeftMargin == leftMargin &&
                                    wordDoc.PageSetup.RightMargin == rightMargin)
                                    isTrue = true;
                                break;

                            // moderate is 1 inch top and bottom (72 points) and 0.75 inch left and
                            // right (54 points).
                            case "moderate":
                                topMargin = 1;
                                bottomMargin = 1;
                                leftMargin = 0.75f;
                                rightMargin = 0.75f;

                                topMargin = wordApp.InchesToPoints(topMargin);
                                bottomMargin = wordApp.InchesToPoints(bottomMargin);
                                leftMargin = wordApp.InchesToPoints(leftMargin);
                                rightMargin = wordApp.InchesToPoints(rightMargin);

                                if (wordDoc.PageSetup.TopMargin == topMargin &&
                                    wordDoc.PageSetup.BottomMargin == bottomMargin &&
                                    wordDoc.PageSetup.LeftMargin == leftMargin &&
                                    wordDoc.PageSetup.RightMargin == rightMargin)
                                    isTrue = true;
                                break;
                        }
                    }
                    break;

                // value must be "left", "right" or "top" to match the gutter position.
                case "gutterpos":
                    switch (wordDoc.PageSetup.GutterPos)
                    {
                        case Microsoft.Office.Interop.Word.WdGutterStyle.wdGutterPosLeft:
                            if (value.Equals("left"))
                                isTrue = true;
                            break;

                        case Microsoft.Office.Interop.Word.WdGutterStyle.wdGutterPosRight:
                            if (value.Equals("right"))
                                isTrue = true;
                            break;

                        case Microsoft.Office.Interop.Word.WdGutterStyle.wdGutterPosTop:
                            if (value.Equals("top"))
                                isTrue = true;
                            break;
                    }
                    break;

                // Here the expected gutter width comes from value, not apply, and is read as
                // inches, so "0.5" becomes 36 points. A gutter of exactly 9999999 never passes.
                case "guttermargin":
                    borderPosition = wordDoc.PageSetup.Gutter;
                    valueBorder = wordApp.InchesToPoints(float.Parse(value, CultureInfo.InvariantCulture));

                    if (borderPosition != 9999999 && borderPosition == valueBorder)
                        isTrue = true;

                    Program._logger.Debug(operation + ": " + isTrue + " Value : " + valueBorder + " Actual : " + borderPosition);
                    break;

                // Checks the primary, even-page and first-page headers of each section in turn;
                // the first one that has a page number ends the loop with true. value is ignored.
                case "pagenumberheader":
                    {
                        for (int i = 1; i <= wordDoc.Sections.Count; i++)
                        {
                            // A break inside this try leaves the section loop, and the finally
                            // block still releases the current header or footer and the section
                            // before control moves on.
                            try
                            {
                                section = wordDoc.Sections[i];
                                if (section != null)
                                {
                                    headerFooter = section.Headers[Microsoft.Office.Interop.Word.WdHeaderFooterIndex.wdHeaderFooterPrimary];
                                    isTrueDynamic = HeaderOrFooterHasPageNumber(headerFooter);
                                    if (isTrueDynamic)
                                        break;

                                    headerFooter = section.Headers[Microsoft.Office.Interop.Word.WdHeaderFooterIndex.wdHeaderFooterEvenPages];
                                    isTrueDynamic = HeaderOrFooterHasPageNumber(headerFooter);
                                    if (isTrueDynamic)
                                        break;

                                    headerFooter = section.Headers[Microsoft.Office.Interop.Word.WdHeaderFooterIndex.wdHeaderFooterFirstPage];
                                    isTrueDynamic = HeaderOrFooterHasPageNumber(headerFooter);
                                    if (isTrueDynamic)
                                        break;
                                }
                            }
                            finally
                            {
                                if (headerFooter != null)
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(headerFooter);
                                    headerFooter = null;
                                }

                                if (section != null)
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(section);
                                }
                            }
                        }
                        isTrue = isTrueDynamic;
                        break;
                    }

                // Compares each section's primary header text with value after removing "\r", "\a"
                // and "\n" and lower-casing it, so "Exam Report\r" matches "exam report". The
                // first matching section ends the loop with true.
                case "headertitle":
                    {
                        for (int i = 1; i <= wordDoc.Sections.Count; i++)
                        {
                            try
                            {
                                section = wordDoc.Sections[i];
                                if (section != null)
                                {
                                    headerFooter = section.Headers[Microsoft.Office.Interop.Word.WdHeaderFooterIndex.wdHeaderFooterPrimary];
                                    if (headerFooter.IsHeader)
                                    {
                                        String text = headerFooter.Range.Text.Replace("\r", "").Replace("\a", "").Replace("\n", "").ToLower();
                                        if (text.Equals(value))
                                        {
                                            isTrue = true;
                                            break;
                                        }
                                        else
                                        {
                                            isTrue = false;
                                        }
                                    }

                                }
                            }
                            finally
                            {
                                if (headerFooter != null)
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(headerFooter);
                                    headerFooter = null;
                                }

                                if (section != null)
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(section);
                                }
                            }

                            if (isTrue)
                                break;
                        }
                        break;
                    }

                // Same as headertitle, using the primary footer of each section.
                case "footertitle":
                    {
                        for (int i = 1; i <= wordDoc.Sections.Count; i++)
                        {
                            try
                            {
                                section = wordDoc.Sections[i];
                                if (section != null)
                                {
                                    headerFooter = section.Footers[Microsoft.Office.Interop.Word.WdHeaderFooterIndex.wdHeaderFooterPrimary];
                                    if (!headerFooter.IsHeader)
                                    {
                                        String text = headerFooter.Range.Text.Replace("\r", "").Replace("\a", "").Replace("\n", "").ToLower();
                                        if (text.Equals(value))
                                        {
                                            isTrue = true;
                                            break;
                                        }
                                        else
                                        {
                                            isTrue = false;
                                        }
                                    }
                                }
                            }
                            finally
                            {
                                if (headerFooter != null)
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(headerFooter);
                                    headerFooter = null;
                                }

                                if (section != null)
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(section);
                                }
                            }

                            if (isTrue)
                                break;
                        }
                        break;
                    }

                // value must be a whole number, because int.Parse runs before the comparison;
                // "10.5" throws FormatException. The header's font size passes if it equals value
                // as points ("12" matches 12) or value converted from inches (12 becomes 864). A
                // size of 9999999 never passes.
                case "headerfontsize":
                    {
                        for (int i = 1; i <= wordDoc.Sections.Count; i++)
                        {
                            try
                            {
                                section = wordDoc.Sections[i];
                                if (section != null)
                                {
                                    headerFooter = section.Headers[Microsoft.Office.Interop.Word.WdHeaderFooterIndex.wdHeaderFooterPrimary];
                                    if (headerFooter.IsHeader)
                                    {
                                        double fontSize = headerFooter.Range.Font.Size;
                                        valueBorder = wordApp.InchesToPoints(float.Parse(value, CultureInfo.InvariantCulture));
                                        int x = int.Parse(value);

                                        if (fontSize != 9999999 && (fontSize == valueBorder || x == fontSize))
                                        {
                                            isTrue = true;
                                        }

                                        Program._logger.Debug(operation + ": " + isTrue + " Value : " + valueBorder + " Actual : " + fontSize);
                                    }
                                }
                            }
                            finally
                            {
                                if (headerFooter != null)
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(headerFooter);
                                    headerFooter = null;
                                }

                                if (section != null)
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(section);
                                }
                            }
                            if (isTrue)
                                break;
                        }
                        break;
                    }

                // Same as headerfontsize, using the primary footer of each section.
                case "footerfontsize":
                    {
                        for (int i = 1; i <= wordDoc.Sections.Count; i++)
                        {
                            try
                            {
                                section = wordDoc.Sections[i];
                                if (section != null)
                                {
                                    headerFooter = section.Footers[Microsoft.Office.Interop.Word.WdHeaderFooterIndex.wdHeaderFooterPrimary];
                                    if (!headerFooter.IsHeader)
                                    {
                                        double fontSize = headerFooter.Range.Font.Size;
                                        valueBorder = wordApp.InchesToPoints(float.Parse(value, CultureInfo.InvariantCulture));
                                        int x = int.Parse(value);

                                        if (fontSize != 9999999 && (fontSize == valueBorder || x == fontSize))
                                        {
                                            isTrue = true;
                                        }

                                        Program._logger.Debug(operation + ": " + isTrue + " Value : " + valueBorder + " Actual : " + fontSize);
                                    }
                                }
                            }
                            finally
                            {
                                if (headerFooter != null)
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(headerFooter);
                                    headerFooter = null;
                                }

                                if (section != null)
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(section);
                                }
                            }
                            if (isTrue)
                                break;
                        }
                        break;
                    }

                // Passes if the lower-cased font name of any section's primary header equals
                // value. The loop does not stop on a match, but isTrue is never reset, so a later
                // section cannot undo it.
                case "headerfontfamily":
                    {
                        for (int i = 1; i <= wordDoc.Sections.Count; i++)
                        {
                            try
                            {
                                section = wordDoc.Sections[i];
                                if (section != null)
                                {
                                    headerFooter = section.Headers[Microsoft.Office.Interop.Word.WdHeaderFooterIndex.wdHeaderFooterPrimary];
                                    if (headerFooter.IsHeader && headerFooter.Range.Font.Name.ToLower().Equals(value))
                                    {
                                        isTrue = true;
                                    }
                                }
                            }
                            finally
                            {
                                if (headerFooter != null)
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(headerFooter);
                                    headerFooter = null;
                                }

                                if (section != null)
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(section);
                                }
                            }
                        }
                        break;
                    }

                // Same as headerfontfamily but for footers, and here the loop stops at the first
                // matching section.
                case "footerfontfamily":
                    for (int i = 1; i <= wordDoc.Sections.Count; i++)
                    {
                        try
                        {
                            section = wordDoc.Sections[i];
                            if (section != null)
                            {
                                headerFooter = section.Footers[Microsoft.Office.Interop.Word.WdHeaderFooterIndex.wdHeaderFooterPrimary];
                                if (!headerFooter.IsHeader && headerFooter.Range.Font.Name.ToLower().Equals(value))
                                {
                                    isTrue = true;
                                }
                            }
                        }
                        finally
                        {
                            if (headerFooter != null)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(headerFooter);
                                headerFooter = null;
                            }

                            if (section != null)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(section);
                            }
                        }
                        if (isTrue)
                            break;
                    }
                    break;

                // Footer counterpart of pagenumberheader: checks the primary, even-page and
                // first-page footers of each section, and ignores value.
                case "pagenumberfooter":
                    {
                        for (int i = 1; i <= wordDoc.Sections.Count; i++)
                        {
                            try
                            {
                                section = wordDoc.Sections[i];
                                if (section != null)
                                {
                                    headerFooter = section.Footers[Microsoft.Office.Interop.Word.WdHeaderFooterIndex.wdHeaderFooterPrimary];
                                    isTrueDynamic = HeaderOrFooterHasPageNumber(headerFooter);
                                    if (isTrueDynamic)
                                        break;

                                    headerFooter = section.Footers[Microsoft.Office.Interop.Word.WdHeaderFooterIndex.wdHeaderFooterEvenPages];
                                    isTrueDynamic = HeaderOrFooterHasPageNumber(headerFooter);
                                    if (isTrueDynamic)
                                        break;

                                    headerFooter = section.Footers[Microsoft.Office.Interop.Word.WdHeaderFooterIndex.wdHeaderFooterFirstPage];
                                    isTrueDynamic = HeaderOrFooterHasPageNumber(headerFooter);
                                    if (isTrueDynamic)
                                        break;
                                }
                            }
                            finally
                            {
                                if (headerFooter != null)
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(headerFooter);
                                    headerFooter = null;
                                }

                                if (section != null)
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(section);
                                }
                            }
                        }
                        isTrue = isTrueDynamic;
                        break;
                    }

                // Searches the footers and then the headers of every section for any page number.
                // value "none" inverts the test: it then passes only when no page number was found
                // anywhere, while any other value passes only when one was found.
                case "pagenumber":
                    {
                        for (int i = 1; i <= wordDoc.Sections.Count; i++)
                        {
                            try
                            {
                                section = wordDoc.Sections[i];
                                if (section != null)
                                {
                                    headerFooter = section.Footers[Microsoft.Office.Interop.Word.WdHeaderFooterIndex.wdHeaderFooterPrimary];
                                    isTrueDynamic = HeaderOrFooterHasPageNumber(headerFooter);
                                    if (isTrueDynamic)
                                        break;

                                    headerFooter = section.Footers[Microsoft.Office.Interop.Word.WdHeaderFooterIndex.wdHeaderFooterEvenPages];
                                    isTrueDynamic = HeaderOrFooterHasPageNumber(headerFooter);
                                    if (isTrueDynamic)
                                        break;

                                    headerFooter = section.Footers[Microsoft.Office.Interop.Word.WdHeaderFooterIndex.wdHeaderFooterFirstPage];
                                    isTrueDynamic = HeaderOrFooterHasPageNumber(headerFooter);
                                    if (isTrueDynamic)
                                        break;

                                    // After the three footers, the same three kinds of header are
                                    // checked.
                                    headerFooter = section.Headers[Microsoft.Office.Interop.Word.WdHeaderFooterIndex.wdHeaderFooterPrimary];
                                    isTrueDynamic = HeaderOrFooterHasPageNumber(headerFooter);
                                    if (isTrueDynamic)
                                        break;

                                    headerFooter = section.Headers[Microsoft.Office.Interop.Word.WdHeaderFooterIndex.wdHeaderFooterEvenPages];
                                    isTrueDynamic = HeaderOrFooterHasPageNumber(headerFooter);
                                    if (isTrueDynamic)
                                        break;

                                    headerFooter = section.Headers[Microsoft.Office.Interop.Word.WdHeaderFooterIndex.wdHeaderFooterFirstPage];
                                    isTrueDynamic = HeaderOrFooterHasPageNumber(headerFooter);
                                    if (isTrueDynamic)
                                        break;
                                }
                            }
                            finally
                            {
                                if (headerFooter != null)
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(headerFooter);
                                    headerFooter = null;
                                }

                                if (section != null)
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(section);
                                }
                            }
                        }
                        if (value.Equals("none"))
                        {
                            if (!isTrueDynamic)
                                isTrue = true;
                        }
                        else
                        {
                            if (isTrueDynamic)
                                isTrue = true;
                        }
                        break;
                    }
            }

            // Every case leaves isTrue false unless its own test passed.
            return isTrue;
        }

        /// <summary>
        /// Returns false for a null header or footer; otherwise returns true when its PageNumbers
        /// collection is non-empty.
        /// </summary>
        private bool HeaderOrFooterHasPageNumber(Microsoft.Office.Interop.Word.HeaderFooter headOrFooter)
        {
            return headOrFooter != null && headOrFooter.PageNumbers.Count > 0;
        }

        /// <summary>
        /// Maps a WdColor to the lower-case name a rule uses and tests value with ordinal Equals,
        /// so value must already be lower-case. Colors not listed, and names that do not match,
        /// give false. Gray 50% expects "grey50", while gray 25% expects "gray25".
        /// </summary>
        public bool isColorValue(Microsoft.Office.Interop.Word.WdColor value_int, String value)
        {
            bool isTrue = false;
            switch (value_int)
            {
                case Microsoft.Office.Interop.Word.WdColor.wdColorAqua:
                    if (value.Equals("aqua"))
                        isTrue = true;
                    break;

                case Microsoft.Office.Interop.Word.WdColor.wdColorAutomatic:
                    if (value.Equals("auto"))
                        isTrue = true;
                    break;

                case Microsoft.Office.Interop.Word.WdColor.wdColorBlue:
                    if (value.Equals("blue"))
                        isTrue = true;
                    break;

                case Microsoft.Office.Interop.Word.WdColor.wdColorBrightGreen:
                    if (value.Equals("brightgreen"))
                        isTrue = true;
                    break;

                case Microsoft.Office.Interop.Word.WdColor.wdColorDarkBlue:
                    if (value.Equals("darkblue"))
                        isTrue = true;
                    break;

                case Microsoft.Office.Interop.Word.WdColor.wdColorDarkRed:
                    if (value.Equals("darkred"))
                        isTrue = true;
                    break;

                case Microsoft.Office.Interop.Word.WdColor.wdColorDarkYellow:
                    if (value.Equals("darkyellow"))
                        isTrue = true;
                    break;

                case Microsoft.Office.Interop.Word.WdColor.wdColorGray25:
                    if (value.Equals("gray25"))
                        isTrue = true;
                    break;

                case Microsoft.Office.Interop.Word.WdColor.wdColorGray50:
                    if (value.Equals("grey50"))
                        isTrue = true;
                    break;

                case Microsoft.Office.Interop.Word.WdColor.wdColorGreen:
                    if (value.Equals("green"))
                        isTrue = true;
                    break;

                case Microsoft.Office.Interop.Word.WdColor.wdColorPink:
                    if (value.Equals("pink"))
                        isTrue = true;
                    break;

                case Microsoft.Office.Interop.Word.WdColor.wdColorRed:
                    if (value.Equals("red"))
                        isTrue = true;
                    break;

                case Microsoft.Office.Interop.Word.WdColor.wdColorTeal:
                    if (value.Equals("teal"))
                        isTrue = true;
                    break;

                case Microsoft.Office.Interop.Word.WdColor.wdColorTurquoise:
                    if (value.Equals("turquoise"))
                        isTrue = true;
                    break;

                case Microsoft.Office.Interop.Word.WdColor.wdColorViolet:
                    if (value.Equals("violet"))
                        isTrue = true;
                    break;

                case Microsoft.Office.Interop.Word.WdColor.wdColorWhite:
                    if (value.Equals("white"))
                        isTrue = true;
                    break;

                case Microsoft.Office.Interop.Word.WdColor.wdColorYellow:
                    if (value.Equals("yellow"))
                        isTrue = true;
                    break;
            }


            return isTrue;
        }

        /// <summary>
        /// Same name mapping for WdColorIndex values, where black is also accepted. Both
        /// wdBrightGreen and wdGreen accept "green", and no case accepts "brightgreen".
        /// </summary>
        public bool isColorIndexValue(Microsoft.Office.Interop.Word.WdColorIndex value_int, String value)
        {
            bool isTrue = false;
            switch (value_int)
            {
                case Microsoft.Office.Interop.Word.WdColorIndex.wdAuto:
                    if (value.Equals("auto"))
                        isTrue = true;
                    break;
                case Microsoft.Office.Interop.Word.WdColorIndex.wdBlack:
                    if (value.Equals("black"))
                        isTrue = true;
                    break;
                case Microsoft.Office.Interop.Word.WdColorIndex.wdBlue:
                    if (value.Equals("blue"))
                        isTrue = true;
                    break;
                case Microsoft.Office.Interop.Word.WdColorIndex.wdBrightGreen:
                    if (value.Equals("green"))
                        isTrue = true;
                    break;
                case Microsoft.Office.Interop.Word.WdColorIndex.wdDarkBlue:
                    if (value.Equals("darkblue"))
                        isTrue = true;
                    break;
                case Microsoft.Office.Interop.Word.WdColorIndex.wdDarkRed:
                    if (value.Equals("darkred"))
                        isTrue = true;
                    break;
                case Microsoft.Office.Interop.Word.WdColorIndex.wdDarkYellow:
                    if (value.Equals("darkyellow"))
                        isTrue = true;
                    break;
                case Microsoft.Office.Interop.Word.WdColorIndex.wdGray25:
                    if (value.Equals("gray25"))
                        isTrue = true;
                    break;
                case Microsoft.Office.Interop.Word.WdColorIndex.wdGray50:
                    if (value.Equals("grey50"))
                        isTrue = true;
                    break;
                case Microsoft.Office.Interop.Word.WdColorIndex.wdGreen:
                    if (value.Equals("green"))
                        isTrue = true;
                    break;
                case Microsoft.Office.Interop.Word.WdColorIndex.wdPink:
                    if (value.Equals("pink"))
                        isTrue = true;
                    break;
                case Microsoft.Office.Interop.Word.WdColorIndex.wdRed:
                    if (value.Equals("red"))
                        isTrue = true;
                    break;
                case Microsoft.Office.Interop.Word.WdColorIndex.wdTeal:
                    if (value.Equals("teal"))
                        isTrue = true;
                    break;
                case Microsoft.Office.Interop.Word.WdColorIndex.wdTurquoise:
                    if (value.Equals("turquoise"))
                        isTrue = true;
                    break;
                case Microsoft.Office.Interop.Word.WdColorIndex.wdViolet:
                    if (value.Equals("violet"))
                        isTrue = true;
                    break;
                case Microsoft.Office.Interop.Word.WdColorIndex.wdWhite:
                    if (value.Equals("white"))
                        isTrue = true;
                    break;
                case Microsoft.Office.Interop.Word.WdColorIndex.wdYellow:
                    if (value.Equals("yellow"))
                        isTrue = true;
                    break;
            }
            return isTrue;

        }

        /// <summary>
        /// value is matched against the exact strings listed, so "0.5" or "1.5" never pass while
        /// "0.50" and "1.50" do. It passes when width is the line width named by that string; any
        /// other string gives false.
        /// </summary>
        public bool getBorder(Microsoft.Office.Interop.Word.WdLineWidth width, String value)
        {
            bool isTrue = false;
            switch (value)
            {
                case "0.25":
                    if (width == Microsoft.Office.Interop.Word.WdLineWidth.wdLineWidth025pt)
                        isTrue = true;
                    break;
                case "0.50":
                    if (width == Microsoft.Office.Interop.Word.WdLineWidth.wdLineWidth050pt)
                        isTrue = true;
                    break;
                case "0.75":
                    if (width == Microsoft.Office.Interop.Word.WdLineWidth.wdLineWidth075pt)
                        isTrue = true;
                    break;
                case "1":
                    if (width == Microsoft.Office.Interop.Word.WdLineWidth.wdLineWidth100pt)
                        isTrue = true;
                    break;
                case "1.50":
                    if (width == Microsoft.Office.Interop.Word.WdLineWidth.wdLineWidth150pt)
                        isTrue = true;
                    break;
                case "2.25":
                    if (width == Microsoft.Office.Interop.Word.WdLineWidth.wdLineWidth225pt)
                        isTrue = true;
                    break;
                case "3":
                    if (width == Microsoft.Office.Interop.Word.WdLineWidth.wdLineWidth300pt)
                        isTrue = true;
                    break;
                case "4.50":
                    if (width == Microsoft.Office.Interop.Word.WdLineWidth.wdLineWidth450pt)
                        isTrue = true;
                    break;
                case "6":
                    if (width == Microsoft.Office.Interop.Word.WdLineWidth.wdLineWidth600pt)
                        isTrue = true;
                    break;
            }
            return isTrue;
        }
    }
}
