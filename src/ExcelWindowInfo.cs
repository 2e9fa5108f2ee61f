using Excel = Microsoft.Office.Interop.Excel;

namespace Exam_Center
{
    /// <summary>
    /// The Excel window Docker hosts, with the application, the workbook and its sheets.
    /// </summary>
    class ExcelWindowInfo : WindowHandleInfo
    {
        public Excel.Application excelApp;
        public Excel.Workbook xlWorkbook;
        public Excel.Sheets xlSheets;
        public Excel.Worksheet xlNewSheet;

        public ExcelWindowInfo(WindowHandleInfo handleInfo) : base(handleInfo.windowTitle)
        {
            windowHandle = handleInfo.windowHandle;
        }

        /// <summary>
        /// Closes the workbook, saving it when save is true, and quits Excel.
        /// </summary>
        public void quit(bool save)
        {
            xlWorkbook.Close(save, System.Type.Missing, System.Type.Missing);
            excelApp.Quit();
        }
    }
}
