using System;

namespace Exam_Center
{
    /// <summary>
    /// Caption of an Office window and, once found, its handle. The caption is what Docker sets
    /// and later looks for among window titles.
    /// </summary>
    class WindowHandleInfo
    {
        public string windowTitle;
        public IntPtr windowHandle = IntPtr.Zero;

        public WindowHandleInfo(string title)
        {
            windowTitle = title;
        }
    }
}
