/*
 * Hosts Microsoft Word or Excel inside the TakeExam form's pnl_dock panel. The constructor starts
 * one application through COM interop, and dockIt_wordDocument or dockIt_excelDocument creates or
 * opens a document and sets the application caption to a known title. makeItVisibleWord or
 * makeItVisibleExcel then finds the process whose main window title contains that title, reparents
 * the window into the panel and keeps it sized to the panel. getDocument and getSheet save the
 * work, and undockIt quits the applications and restores the parent. hWndDocked is shared state:
 * non-zero means a window is docked.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Microsoft.Win32.SafeHandles;

using Word = Microsoft.Office.Interop.Word;
using Excel = Microsoft.Office.Interop.Excel;
using System.IO;

namespace Exam_Center
{
    class Docker
    {
        public static uint MF_BYPOSITION = 0x00000400;
        public static uint MF_REMOVE = 0x00001000;
        Process pDocked;                //process variable to open application
        IntPtr hWndOriginalParent;      //handle variable of original parents
        IntPtr hWndDocked;              //handle variable to dock with the Panel
        TakeExam form1;                 //Reference Variable to the Form holding the Panel

        Word.Application wordApp;      //Handle to the Word Application
        Excel.Application excelApp;    //Handle to the Excel Application

        /// <summary>
        /// Null until dockIt_wordDocument succeeds; makeItVisibleWord, getDocument and undockIt all
        /// read it.
        /// </summary>
        WordWindowInfo wordHWND;      //Handle to the Word Document
        ExcelWindowInfo excelHWND;    //Handle to the Excel Sheet

        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool MoveWindow(IntPtr hWnd, int X, int Y, int nWidth, int nHeight, bool bRepaint);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        /// <summary>
        /// WM_SYSCOMMAND carrying SC_MAXIMIZE maximises a window the same way its system menu
        /// command does.
        /// </summary>
        const int WM_SYSCOMMAND = 0x112;
        const int SC_MAXIMIZE = 0xF030;

        /**
         * Constructor to check whether any license application
         * is installed on the system or not. If not, than we can't
         * go further and we'll exit the application.
         */
        public Docker(TakeExam _form, int application)
        {
            form1 = _form;
            // Global.WORD selects Word and Global.EXCEL selects Excel; any other value starts
            // neither, leaving both application fields null.
            if (application == Global.WORD)
            {
                // A COMException from creating the COM object is reported as Word not being
                // installed, and Environment.Exit(0) then ends the process.
                try
                {
                    wordApp = new Word.Application();
                }
                catch (System.Runtime.InteropServices.COMException e)
                {
                    MessageBox.Show("You don't have Microsoft Word Installed in your system. Please install it and try again.", "Word Not Installed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Application.Exit();
                    Environment.Exit(0);
                }
                if (wordApp == null)
                {
                    MessageBox.Show("Error in opening Word Application!", "WinWord Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }

            if (application == Global.EXCEL)
            {
                try
                {
                    excelApp = new Excel.Application();
                }
                catch (System.Runtime.InteropServices.COMException e)
                {
                    MessageBox.Show("You don't have Microsoft Excel Installed in your system. Please install it and try again.", "Excel Not Installed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Application.Exit();
                    Environment.Exit(0);
                }
                if (excelApp == null)
                {
                    MessageBox.Show("Error in opening Excel Application!", "Excel Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // Turns off Excel's prompts and alert messages, so automation calls such as Quit
                // do not stop to ask the user.
                excelApp.DisplayAlerts = false;
            }
        }

        /// <summary>
        /// Launches appName and docks its main window in the panel; returns at once if a window is
        /// already docked.
        /// </summary>
        public void dockIt(string appName, string args="")
        {
            // if application is already running, do nothing 
            if (hWndDocked != IntPtr.Zero)
            {
                return;
            }

            // if not, than wait until application starts
            pDocked = Process.Start(appName);
            // Polls until the process reports a main window: it waits up to one second for the
            // process to go idle, and Refresh discards cached process data so MainWindowHandle is
            // read again. If the process exits first, the method returns with nothing docked.
            while (hWndDocked == IntPtr.Zero)
            {
                pDocked.WaitForInputIdle(1000);
                pDocked.Refresh();
                if (pDocked.HasExited)
                {
                    return;
                }
                hWndDocked = pDocked.MainWindowHandle;
            }

            //Inserting the application window into the Panel
            hWndOriginalParent = SetParent(hWndDocked, form1.pnl_dock.Handle);
            // Maximised after reparenting; resizePanel then sets the exact panel size. The
            // SizeChanged handler added next is removed again by undockIt.
            SendMessage(hWndDocked, WM_SYSCOMMAND, SC_MAXIMIZE, 0);

            //attaching event when the size of the panel is changed
            form1.pnl_dock.SizeChanged += new EventHandler(resizePanel);

            //Resizing the Panel
            resizePanel(new object(), new EventArgs());
        }

        public ExcelWindowInfo getExcelHandle()
        {
            return (excelHWND);
        }

        public WordWindowInfo getWordHandle()
        {
            return (wordHWND);
        }

        /// <summary>
        /// In a Word DocumentBeforeSave handler, setting Cancel to true cancels the save that
        /// raised the event.
        /// </summary>
        void wd_DocumentBeforeSave(Word.Document Doc, ref bool SaveAsUI, ref bool Cancel)
        {
            Cancel = true;
        }

        /// <summary>
        /// Requires dockIt_wordDocument to have succeeded, since wordHWND is dereferenced first.
        /// The window is found by matching winword processes' main window titles against the
        /// caption set in AddDocumentToWord; if none matches, nothing is reparented and hWndDocked
        /// keeps its value.
        /// </summary>
        public void makeItVisibleWord()
        {
            wordHWND.wordApp.Visible = true;
            Process[] processes = Process.GetProcessesByName("winword");
            foreach (Process p in processes)
            {
                if (p.MainWindowTitle.Contains(wordHWND.windowTitle))
                {
                    wordHWND.windowHandle = hWndDocked = p.MainWindowHandle;
                    hWndOriginalParent = SetParent(hWndDocked, form1.pnl_dock.Handle);
                    break;
                }
            }

            //attaching event when the size of the panel is changed
            form1.pnl_dock.SizeChanged += new EventHandler(resizePanel);

            //Resizing the Panel
            resizePanel(new object(), new EventArgs());
        }

        /// <summary>
        /// Only prepares the workbook; makeItVisibleExcel docks the window later. Nothing changes
        /// if a window is already docked.
        /// </summary>
        public void dockIt_excelDocument(string fileName="", string worksheetName ="")
        {
            // if application is already running, do nothing 
            if (hWndDocked != IntPtr.Zero)
            {
                return;
            }
            
            excelHWND = AddWorksheetToExcelWorkbook(fileName, worksheetName, excelApp);
        }

        public void dockIt_wordDocument(string fileName = "")
        {
            // if application is already running, do nothing 
            if (hWndDocked != IntPtr.Zero)
            {
                return;
            }

            wordHWND = AddDocumentToWord(fileName, wordApp);
        }

        /// <summary>
        /// Same steps as makeItVisibleWord for excel processes, using the caption set in
        /// AddWorksheetToExcelWorkbook; requires dockIt_excelDocument to have succeeded.
        /// </summary>
        public void makeItVisibleExcel()
        {
            excelHWND.excelApp.Visible = true;
            Process[] processes = Process.GetProcessesByName("excel");
            foreach (Process p in processes)
            {
                if (p.MainWindowTitle.Contains(excelHWND.windowTitle))
                {
                    excelHWND.windowHandle = hWndDocked = p.MainWindowHandle;
                    hWndOriginalParent = SetParent(hWndDocked, form1.pnl_dock.Handle);
                    break;
                }
            }

            //attaching event when the size of the panel is changed
            form1.pnl_dock.SizeChanged += new EventHandler(resizePanel);

            //Resizing the Panel
            resizePanel(new object(), new EventArgs());
        }

        //Called When the size of the panel is changed, due to 
        //this function event all the embeded application inside
        //the panel will be expanded to the size of Panel
        public void resizePanel(object sender, EventArgs e)
        {
            // Skipped while nothing is docked; otherwise the window is placed at the panel's
            // top-left corner in client coordinates and given the panel's full size.
            if (hWndDocked != IntPtr.Zero)
            {
                MoveWindow(hWndDocked, 0, 0, form1.pnl_dock.Width, form1.pnl_dock.Height, true);
            }
        }

        /// <summary>
        /// Creates or opens the workbook and returns an ExcelWindowInfo holding it. An empty
        /// fileName creates a new workbook titled Demo Sheet; otherwise the file is opened and
        /// titled by its name without extension, e.g. C:\tasks\q1.xlsx gives q1. A failed open is
        /// logged and terminate ends the process. Returns null if no workbook was obtained.
        /// </summary>
        ExcelWindowInfo AddWorksheetToExcelWorkbook(string fileName = "", string worksheetName = "", Excel.Application excelApp = null)
        {
            Excel.Workbook xlWorkbook = null;
            Excel.Sheets xlSheets = null;
            Excel.Worksheet xlNewSheet = null;
            ExcelWindowInfo windowInfo = null;

            // Reached when no Excel instance exists yet, for example when the constructor was
            // given Global.WORD.
            if (excelApp == null)
            {
                // Kept in the field too, so undockIt quits it.
                excelApp = this.excelApp = new Excel.Application();
                if (excelApp == null)
                {
                    MessageBox.Show("Error in opening Excel Application!", "Excel Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return null;
                }
            }
            
            if (fileName.Equals(""))
            {
                xlWorkbook = excelApp.Workbooks.Add(Type.Missing);
                windowInfo = new ExcelWindowInfo(new WindowHandleInfo("Demo Sheet"));
            }
            else
            {
                try
                {
                    xlWorkbook = excelApp.Workbooks.Open(fileName,
                        Type.Missing, Type.Missing, Type.Missing, Type.Missing, 
                        Type.Missing, Type.Missing, Type.Missing, Type.Missing, 
                        Type.Missing, Type.Missing, Type.Missing, Type.Missing, 
                        Type.Missing, Type.Missing);
                    windowInfo = new ExcelWindowInfo(new WindowHandleInfo(Path.GetFileNameWithoutExtension(fileName)));
                }
                catch (Exception e)
                {
                    Program._logger.Error(e.ToString());
                    MessageBox.Show("Fatal Exception!. Contact Exam Center with error details : 0x0987", "Excel Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    terminate();
                }
            }
            
            if (xlWorkbook == null)
            {
                MessageBox.Show("Error in creating workbook!", "Excel Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
            // This caption is the title makeItVisibleExcel searches for among Excel main window
            // titles.
            excelApp.Application.Caption = windowInfo.windowTitle;

            if (fileName.Equals(""))
            {
                xlSheets = xlWorkbook.Sheets;
                // Sheets are indexed from 1, so the new sheet goes before the first one; its name
                // falls back to MySheet when worksheetName is empty or Sheet1.
                xlNewSheet = (Excel.Worksheet)xlSheets.Add(xlSheets[1], Type.Missing, Type.Missing, Type.Missing);

                if (worksheetName.Equals("") || worksheetName.Equals("Sheet1"))
                {
                    worksheetName = "MySheet";
                }
                xlNewSheet.Name = worksheetName;
                windowInfo.xlNewSheet = xlNewSheet;
            }
            else
            {
                // For an opened file the active sheet is used and xlSheets stays null.
                xlNewSheet = xlWorkbook.ActiveSheet;
            }
            windowInfo.xlNewSheet = xlNewSheet;
            windowInfo.xlSheets = xlSheets;
            windowInfo.xlWorkbook = xlWorkbook;
            windowInfo.excelApp = excelApp;
            return (windowInfo);
        }

        /// <summary>
        /// Word counterpart of AddWorksheetToExcelWorkbook: an empty fileName adds a new document
        /// titled Demo Document, otherwise the file is opened and titled by its name without
        /// extension. Unlike the Excel path, a failed open is logged and returns null without
        /// ending the process.
        /// </summary>
        WordWindowInfo AddDocumentToWord(string fileName = "", Word.Application wordApp = null)
        {
            Word.Document wordDoc = null;
            WordWindowInfo windowInfo = null;
            if (wordApp == null)
            {
                wordApp = this.wordApp = new Word.Application();
                if (wordApp == null)
                {
                    MessageBox.Show("Error in opening Word Application!", "WinWord Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return null;
                }
            }

            object missing = System.Type.Missing;
            object pathObj = fileName;
            if (fileName.Equals(""))
            {
                wordDoc = wordApp.Documents.Add(ref missing, ref missing, ref missing, ref missing);
                windowInfo = new WordWindowInfo(new WindowHandleInfo("Demo Document"), null);
            }
            else
            {
                try
                {
                    wordDoc = wordApp.Documents.Open(ref pathObj,
                        ref missing, ref missing, ref missing,
                        ref missing, ref missing, ref missing,
                        ref missing, ref missing, ref missing,
                        ref missing, ref missing, ref missing,
                        ref missing, ref missing, ref missing);
                    windowInfo = new WordWindowInfo(new WindowHandleInfo(Path.GetFileNameWithoutExtension(fileName)), null);
                }
                catch (Exception e)
                {
                    Program._logger.Error(e.ToString());
                    MessageBox.Show("Fatal Exception!. Contact Exam Center with error details : 0x0988", "Word Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return null;
                }
            }

            if (wordDoc == null)
            {
                MessageBox.Show("Error in opening document!", "Word Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }

            // Sets the caption that makeItVisibleWord matches against winword window titles.
            wordApp.Application.Caption = windowInfo.windowTitle;
            windowInfo.wordDoc = wordDoc;
            windowInfo.wordApp = wordApp;
            return (windowInfo);
        }

        /// <summary>
        /// Saves the workbook before returning it; excelHWND must be set, as it is dereferenced
        /// here.
        /// </summary>
        public ExcelWindowInfo getSheet()
        {
            excelHWND.xlWorkbook.Save();
            return excelHWND;
        }

        public WordWindowInfo getDocument()
        {
            // Saves the candidate's document into the program's folder, where EvaluateWord reads
            // it.
            wordHWND.wordDoc.SaveAs2(Global.EXECDIR + Global.WORD_EVALUATIONDOC);
            return wordHWND;
        }

        /// <summary>
        /// Quits the applications and detaches the docked window; each info field is checked for
        /// null first, so it can run when nothing was docked.
        /// </summary>
        public void undockIt()
        {
            try
            {
                // The fields are nulled after quitting, so the fallback Quit calls below act only
                // on an instance that never received a document.
                if (wordHWND != null)
                {
                    wordHWND.wordApp.Visible = false;
                    wordHWND.quit(true);
                    wordApp = null;
                    wordHWND = null;
                }

                if (excelHWND != null)
                {
                    excelHWND.excelApp.Visible = false;
                    excelHWND.quit(true);
                    excelApp = null;
                    excelHWND = null;
                }

                //this closes any application which is still open
                if (excelApp != null)
                {
                    excelApp.Quit();
                }

                if (wordApp != null)
                {
                    object missing = System.Type.Missing;
                    ((Word._Application)wordApp).Quit(ref missing, ref missing, ref missing);
                }
            }
            catch (Exception e)
            {
                // Errors while quitting are logged and swallowed, so the handler removal and
                // parent restore below still run.
                Program._logger.Error(e.ToString());
            }

            // A new delegate for the same instance and method compares equal, so this removes one
            // handler added by a docking call.
            form1.pnl_dock.SizeChanged -= new EventHandler(resizePanel);
            SetParent(hWndDocked, hWndOriginalParent);
            // Zeroing the handle lets dockIt and the dockIt_ methods run again.
            hWndDocked = IntPtr.Zero;
        }

        /// <summary>
        /// Environment.Exit in finally ends the process whether undockIt returns or throws.
        /// </summary>
        void terminate()
        {
            try
            {
                undockIt();
            }
            catch (NullReferenceException e)
            {
                Program._logger.Error(e.ToString());
            }
            finally
            {
               
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// Runs undockIt when the object is finalized.
        /// </summary>
        ~Docker()
        {
            undockIt();
        }
    }
}
