using Word = Microsoft.Office.Interop.Word;

namespace Exam_Center
{
    /// <summary>
    /// The Word window Docker hosts, with the application and the document open in it.
    /// </summary>
    class WordWindowInfo : WindowHandleInfo
    {
        public Word.Application wordApp;
        public Word.Document wordDoc;

        public WordWindowInfo(WindowHandleInfo handleInfo, Word.Document document) : base(handleInfo.windowTitle)
        {
            windowHandle = handleInfo.windowHandle;
            wordDoc = document;
        }

        /// <summary>
        /// Closes the document, saving it when save is true, and quits Word.
        /// </summary>
        public void quit(bool save)
        {
            object saveChanges = save;
            object missing = System.Type.Missing;
            wordDoc.Close(ref saveChanges, ref missing, ref missing);
            ((Word._Application)wordApp).Quit(ref missing, ref missing, ref missing);
        }
    }
}
