using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing.Text;
using System.IO;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using ClosedXML.Excel;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;

namespace Exam_Center
{
    /// <summary>
    /// Reading the question paper, making the working copies of the exam files, the custom label
    /// font and ending Office processes.
    /// </summary>
    static class Utility
    {
        /// <summary>
        /// Returns the text of each paragraph of a Word document as one line, or null when the
        /// document can't be read. isEditable is passed to the open as it is.
        /// </summary>
        public static List<string> getWordContents(string path, bool isEditable)
        {
            try
            {
                using (var document = WordprocessingDocument.Open(path, isEditable))
                {
                    return document.MainDocumentPart.Document.Body.Descendants<Paragraph>()
                        .Select(paragraph => paragraph.InnerText).ToList();
                }
            }
            catch (Exception e)
            {
                Program._logger.Error(e.ToString());
                return null;
            }
        }

        /// <summary>
        /// Copies the template to directory as WORD_EVALUATIONDOC and puts the answer paper's
        /// content into the copy's body, keeping the template's own section settings.
        /// </summary>
        public static int cloneWordDocument(out string newFileLocation, string answerPaper, string template, string directory, bool overwrite)
        {
            newFileLocation = Path.Combine(directory, Global.WORD_EVALUATIONDOC);
            try
            {
                File.Copy(template, newFileLocation, overwrite);
                using (var answer = WordprocessingDocument.Open(answerPaper, false))
                using (var copy = WordprocessingDocument.Open(newFileLocation, true))
                {
                    Body body = copy.MainDocumentPart.Document.Body;
                    body.RemoveAllChildren<Paragraph>();
                    body.RemoveAllChildren<Table>();
                    foreach (var element in answer.MainDocumentPart.Document.Body.ChildElements.Where(e => !(e is SectionProperties)))
                    {
                        body.InsertBefore(element.CloneNode(true), body.GetFirstChild<SectionProperties>());
                    }
                    // Hyperlinks of the answer paper keep their targets.
                    foreach (var link in answer.MainDocumentPart.HyperlinkRelationships)
                    {
                        copy.MainDocumentPart.AddHyperlinkRelationship(link.Uri, link.IsExternal, link.Id);
                    }
                    copy.MainDocumentPart.Document.Save();
                }
                return Global.ExitCode.SUCCESS;
            }
            catch (Exception e)
            {
                Program._logger.Error(e.ToString());
                return Error.UNABLE_TO_READ_WORD_FILE;
            }
        }

        /// <summary>
        /// Copies the template to directory as EXCEL_EVALUATIONSHEET and copies the answer paper's
        /// first worksheet, values and formatting, into the copy's first worksheet.
        /// </summary>
        public static int cloneExcelSheet(out string newFileLocation, string answerPaper, string template, string directory, bool overwrite)
        {
            newFileLocation = Path.Combine(directory, Global.EXCEL_EVALUATIONSHEET);
            try
            {
                File.Copy(template, newFileLocation, overwrite);
                using (var answer = new XLWorkbook(answerPaper))
                using (var copy = new XLWorkbook(newFileLocation))
                {
                    var used = answer.Worksheet(1).RangeUsed();
                    if (used != null)
                    {
                        used.CopyTo(copy.Worksheet(1).Cell(used.FirstCell().Address.ToString()));
                    }
                    copy.Save();
                }
                return Global.ExitCode.SUCCESS;
            }
            catch (Exception e)
            {
                Program._logger.Error(e.ToString());
                return Error.UNABLE_TO_CLONE_EXCEL;
            }
        }

        /// <summary>
        /// Loads the custom label font from the resources into Global.Pfc. The font's memory is
        /// kept for as long as the collection uses it.
        /// </summary>
        public static void InitCustomLabelFont()
        {
            byte[] fontData = Properties.Resources.OpenDyslexic_Bold;
            IntPtr data = Marshal.AllocCoTaskMem(fontData.Length);
            Marshal.Copy(fontData, 0, data, fontData.Length);
            Global.Pfc = new PrivateFontCollection();
            Global.Pfc.AddMemoryFont(data, fontData.Length);
        }

        /// <summary>
        /// Ends the child processes of pid, found through WMI, and then pid itself.
        /// </summary>
        public static void KillProcessAndChildren(int pid)
        {
            using (var searcher = new ManagementObjectSearcher("Select * From Win32_Process Where ParentProcessID=" + pid))
            {
                foreach (ManagementObject child in searcher.Get())
                {
                    KillProcessAndChildren(Convert.ToInt32(child["ProcessID"]));
                }
            }
            try
            {
                Process.GetProcessById(pid).Kill();
            }
            catch (ArgumentException)
            {
                // The process has already exited.
            }
        }
    }
}
