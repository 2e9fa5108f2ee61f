// Office stand-in: a stand-in for Microsoft.Office.Interop.Excel used on machines without Office
// (built with Mono/Linux). It reads and writes the real .xlsx/.xlsm files with ClosedXML and offers
// only the members Exam Center's Docker calls; it has no window. A file is read into memory, so it
// is never held open, and saved back in place so that an .xlsm keeps its macros.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>Base of Application; holds the members (a class cannot declare a member named like itself).</summary>
    public abstract class _Application
    {
        readonly Workbooks workbooks;
        protected _Application() { workbooks = new Workbooks(); Caption = "Excel"; DisplayAlerts = true; }
        public Application Application { get { return (Application)this; } }
        public Workbooks Workbooks { get { return workbooks; } }
        public bool DisplayAlerts { get; set; }
        public bool Visible { get; set; }
        public string Caption { get; set; }

        /// <summary>Closes every workbook without saving.</summary>
        public void Quit()
        {
            foreach (var wb in workbooks.List.ToArray()) wb.Close(false);
        }
    }

    public class Application : _Application { }

    public class Workbooks
    {
        internal readonly List<Workbook> List = new List<Workbook>();

        public Workbook Open(object Filename, [Optional] object UpdateLinks, [Optional] object ReadOnly, [Optional] object Format,
            [Optional] object Password, [Optional] object WriteResPassword, [Optional] object IgnoreReadOnlyRecommended,
            [Optional] object Origin, [Optional] object Delimiter, [Optional] object Editable, [Optional] object Notify,
            [Optional] object Converter, [Optional] object AddToMru, [Optional] object Local, [Optional] object CorruptLoad)
        {
            string path = Filename as string;
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
                throw new COMException("Sorry, we couldn't find " + path + ".", unchecked((int)0x800A03EC));
            Workbook wb;
            try
            {
                var ms = new MemoryStream();
                var bytes = File.ReadAllBytes(path);
                ms.Write(bytes, 0, bytes.Length);
                ms.Position = 0;
                wb = new Workbook(this, new XLWorkbook(ms), ms, Path.GetFullPath(path));
            }
            catch (Exception e)
            {
                throw new COMException("Excel cannot open " + path + ": " + e.Message, unchecked((int)0x800A03EC));
            }
            List.Add(wb);
            return wb;
        }

        /// <summary>A new workbook with one sheet "Sheet1", in memory only (it has no file to save to).</summary>
        public Workbook Add([Optional] object Template)
        {
            var x = new XLWorkbook();
            x.AddWorksheet("Sheet1");
            var wb = new Workbook(this, x, null, null);
            List.Add(wb);
            return wb;
        }
    }

    public class Workbook
    {
        readonly Workbooks owner;
        readonly XLWorkbook x;
        readonly MemoryStream ms;   // the package the workbook was read from; saving updates it in place
        readonly Dictionary<IXLWorksheet, Worksheet> wrappers = new Dictionary<IXLWorksheet, Worksheet>();
        string path;
        bool closed;

        internal Workbook(Workbooks owner, XLWorkbook x, MemoryStream ms, string path)
        {
            this.owner = owner;
            this.x = x;
            this.ms = ms;
            this.path = path;
            Sheets = new Sheets(this, x);
        }

        public Sheets Sheets { get; private set; }

        /// <summary>The sheet marked active in the file, else the first visible one.</summary>
        public Worksheet ActiveSheet
        {
            get
            {
                var ws = x.Worksheets.FirstOrDefault(w => w.TabActive)
                    ?? x.Worksheets.FirstOrDefault(w => w.Visibility == XLWorksheetVisibility.Visible)
                    ?? x.Worksheets.First();
                return Wrap(ws);
            }
        }

        internal Worksheet Wrap(IXLWorksheet ws)
        {
            Worksheet w;
            if (!wrappers.TryGetValue(ws, out w)) wrappers[ws] = w = new Worksheet(ws);
            return w;
        }

        /// <summary>Writes the workbook to its file. A new workbook that never had a file is left in memory.</summary>
        public void Save()
        {
            if (path == null || ms == null) return;
            try
            {
                x.Save();   // updates the package in ms, keeping parts ClosedXML does not know (vbaProject.bin)
                File.WriteAllBytes(path, ms.ToArray());
            }
            catch (Exception e)
            {
                throw new COMException("Excel could not save " + path + ": " + e.Message, unchecked((int)0x800A03EC));
            }
        }

        public void Close([Optional] object SaveChanges, [Optional] object Filename, [Optional] object RouteWorkbook)
        {
            if (closed) return;
            if (SaveChanges is bool && (bool)SaveChanges)
            {
                string p = Filename as string;
                if (!string.IsNullOrEmpty(p) && ms != null) path = Path.GetFullPath(p);
                Save();
            }
            closed = true;
            x.Dispose();
            owner.List.Remove(this);
        }
    }

    public class Sheets
    {
        readonly Workbook wb;
        readonly XLWorkbook x;
        internal Sheets(Workbook wb, XLWorkbook x) { this.wb = wb; this.x = x; }

        /// <summary>By 1-based position or by name.</summary>
        public object this[object Index]
        {
            get
            {
                IXLWorksheet ws;
                string s = Index as string;
                if (s != null ? !x.TryGetWorksheet(s, out ws) : !TryPos(Index, out ws))
                    throw new COMException("Invalid index.", unchecked((int)0x8002000B));
                return wb.Wrap(ws);
            }
        }

        bool TryPos(object index, out IXLWorksheet ws)
        {
            ws = null;
            if (!(index is int || index is short || index is long || index is double)) return false;
            int i = Convert.ToInt32(index);
            if (i < 1 || i > x.Worksheets.Count) return false;
            ws = x.Worksheet(i);
            return true;
        }

        /// <summary>Adds Count (default 1) new sheets before Before, after After, or before the active
        /// sheet; the last one added becomes active and is returned.</summary>
        public object Add([Optional] object Before, [Optional] object After, [Optional] object Count, [Optional] object Type)
        {
            int pos;
            if (Before is Worksheet) pos = ((Worksheet)Before).X.Position;
            else if (After is Worksheet) pos = ((Worksheet)After).X.Position + 1;
            else pos = wb.ActiveSheet.X.Position;
            int n = Count is int ? Math.Max(1, (int)Count) : 1;
            IXLWorksheet added = null;
            for (int k = 0; k < n; k++)
            {
                int i = x.Worksheets.Count + 1;
                while (x.Worksheets.Contains("Sheet" + i)) i++;
                added = x.Worksheets.Add("Sheet" + i, pos + k);
            }
            foreach (var ws in x.Worksheets) { ws.TabActive = ws == added; ws.TabSelected = ws == added; }
            return wb.Wrap(added);
        }
    }

    public class Worksheet
    {
        internal readonly IXLWorksheet X;
        internal Worksheet(IXLWorksheet ws) { X = ws; }

        public string Name
        {
            get { return X.Name; }
            set
            {
                try { X.Name = value; }
                catch (Exception e) { throw new COMException("Cannot rename a sheet to " + value + ": " + e.Message, unchecked((int)0x800A03EC)); }
            }
        }
    }
}
