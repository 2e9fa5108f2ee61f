/*
 * Starts the Excel evaluation path. When both required files exist, it reads the question document
 * as '~'-separated records, splits three fields from each record into parallel lists and runs the
 * Result form as the message loop. Otherwise it reports the missing files and ends the process.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Exam_Center
{
    internal class ExcelStub
    {
        public ExcelStub()
        {
            // Relative names resolve against the current working directory, while the error
            // message names EXECDIR.
            if (File.Exists("modelPaper.xlsm") && File.Exists("question.docx"))
            {
                var excelPosition = new List<string>();
                var excelCondition = new List<string>();
                var excelData = new List<string>();

                List<string> csvData = Utility.getWordContents(Global.WORD_QUESTIONPAPER, false);
                if (csvData != null)
                {
                    Program._logger.Debug("Question Data : " + csvData[0]);
                }

                // loading data
                excelPosition.Clear();
                // A null read falls back to an empty list, so Result still opens, with no entries.
                foreach (var d in csvData ?? new List<string>())
                {
                    var vals = d.Split('~');
                    // Only six-field records are kept. Fields 1, 3 and 5 share one index across
                    // the lists, so "a~B2~b~bold~c~yes" gives B2, bold and yes.
                    if (vals.Length == 6)
                    {
                        excelPosition.Add(vals[1]);
                        excelCondition.Add(vals[3]);
                        excelData.Add(vals[5]);
                    }
                }

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new Result(Global.EXCEL, ref excelPosition, ref excelCondition, ref excelData, null));
            }
            else
            {
                MessageBox.Show(
                    "You are missing either of these 2 files in Directory : \n" + Global.EXECDIR +
                    "\n      1. " + Global.EXCEL_EVALUATIONSHEET + " \n       2. " + Global.WORD_QUESTIONPAPER +
                    " \nCopy them there and try again");
                Application.Exit();
                Environment.Exit(0);
            }
        }
    }
}
