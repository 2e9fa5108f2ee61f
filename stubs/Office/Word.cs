// Office stand-in: a stand-in for Microsoft.Office.Interop.Word used on machines without Office
// (built with Mono/Linux). It opens the real .docx/.docm files with DocumentFormat.OpenXml (see
// WordText.cs) and answers only the members Exam Center calls; it has no window and edits nothing.
// Every value is computed from the document's own content.
//
// Known limit: EvaluateWord's header, footer and page-number checks call
// Marshal.ReleaseComObject on the HeaderFooter and Section they got, which throws for any object
// that is not a COM object, so those checks run only with real Word.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Microsoft.Office.Interop.Word
{
    public enum WdConstants { wdUndefined = 9999999 }

    public enum WdColor
    {
        wdColorAutomatic = -16777216, wdColorBlack = 0, wdColorDarkRed = 128, wdColorRed = 255,
        wdColorGreen = 32768, wdColorDarkYellow = 32896, wdColorBrightGreen = 65280, wdColorYellow = 65535,
        wdColorDarkBlue = 8388608, wdColorViolet = 8388736, wdColorTeal = 8421376, wdColorGray50 = 8421504,
        wdColorGray25 = 12632256, wdColorAqua = 13421619, wdColorBlue = 16711680, wdColorPink = 16711935,
        wdColorTurquoise = 16776960, wdColorWhite = 16777215
    }

    public enum WdColorIndex
    {
        wdAuto = 0, wdNoHighlight = 0, wdBlack = 1, wdBlue = 2, wdTurquoise = 3, wdBrightGreen = 4, wdPink = 5,
        wdRed = 6, wdYellow = 7, wdWhite = 8, wdDarkBlue = 9, wdTeal = 10, wdGreen = 11, wdViolet = 12,
        wdDarkRed = 13, wdDarkYellow = 14, wdGray50 = 15, wdGray25 = 16
    }

    /// <summary>Line width in eighths of a point, as w:sz.</summary>
    public enum WdLineWidth
    {
        wdLineWidth025pt = 2, wdLineWidth050pt = 4, wdLineWidth075pt = 6, wdLineWidth100pt = 8, wdLineWidth150pt = 12,
        wdLineWidth225pt = 18, wdLineWidth300pt = 24, wdLineWidth450pt = 36, wdLineWidth600pt = 48
    }

    public enum WdPaperSize
    {
        wdPaperLetter = 2, wdPaperLetterSmall = 3, wdPaperLegal = 4, wdPaperExecutive = 5, wdPaperA3 = 6,
        wdPaperA4 = 7, wdPaperA4Small = 8, wdPaperA5 = 9, wdPaperLedger = 19, wdPaperTabloid = 23, wdPaperCustom = 41
    }

    public enum WdOrientation { wdOrientPortrait = 0, wdOrientLandscape = 1 }
    public enum WdGutterStyle { wdGutterPosLeft = 0, wdGutterPosTop = 1, wdGutterPosRight = 2 }
    public enum WdHeaderFooterIndex { wdHeaderFooterPrimary = 1, wdHeaderFooterFirstPage = 2, wdHeaderFooterEvenPages = 3 }

    internal static class Err
    {
        internal const int Undefined = 9999999;
        internal static COMException NoMember() { return new COMException("The requested member of the collection does not exist.", unchecked((int)0x800A1735)); }
        internal static bool SaveWanted(object v)
        {
            if (v is bool) return (bool)v;
            // Only true or -1 (wdSaveChanges) asks for a save; wdPromptToSaveChanges (-2) is
            // treated like not saving, where Word would prompt if the document had changes.
            if (v is int || v is short || v is Enum) return Convert.ToInt32(v) == -1; // wdSaveChanges
            return false;
        }
    }

    /// <summary>Base of Application; holds the members (a class cannot declare a member named like itself).</summary>
    public abstract class _Application
    {
        readonly Documents documents;
        protected _Application() { documents = new Documents(this); Caption = "Microsoft Word"; }
        public Application Application { get { return (Application)this; } }
        public Documents Documents { get { return documents; } }
        public bool Visible { get; set; }
        public string Caption { get; set; }
        public float InchesToPoints(float Inches) { return Inches * 72f; }

        public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            Quit(SaveChanges, OriginalFormat, RouteDocument);
        }

        /// <summary>
        /// Closes each open document, passing SaveChanges on, and leaves this Application usable;
        /// OriginalFormat and RouteDocument are ignored, whereas real Word ends its process, after
        /// which calls on the object fail.
        /// </summary>
        public void Quit([Optional] object SaveChanges, [Optional] object OriginalFormat, [Optional] object RouteDocument)
        {
            foreach (var d in documents.List.ToArray()) d.Close(SaveChanges, Type.Missing, Type.Missing);
        }
    }

    public class Application : _Application { }

    public class Documents
    {
        readonly _Application app;
        internal readonly List<Document> List = new List<Document>();
        int added;
        internal Documents(_Application app) { this.app = app; }

        public Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly, ref object AddToRecentFiles,
            ref object PasswordDocument, ref object PasswordTemplate, ref object Revert, ref object WritePasswordDocument,
            ref object WritePasswordTemplate, ref object Format, ref object Encoding, ref object Visible,
            ref object OpenAndRepair, ref object DocumentDirection, ref object NoEncodingDialog, ref object XMLTransform)
        {
            // Only FileName, ConfirmConversions and ReadOnly are passed on, and of those only
            // FileName and ReadOnly have any effect; passwords, format, encoding, Visible,
            // OpenAndRepair and the rest are ignored.
            return Open(FileName, ConfirmConversions, ReadOnly);
        }

        public Document Open(object FileName, [Optional] object ConfirmConversions, [Optional] object ReadOnly,
            [Optional] object AddToRecentFiles, [Optional] object PasswordDocument, [Optional] object PasswordTemplate,
            [Optional] object Revert, [Optional] object WritePasswordDocument, [Optional] object WritePasswordTemplate,
            [Optional] object Format, [Optional] object Encoding, [Optional] object Visible, [Optional] object OpenAndRepair,
            [Optional] object DocumentDirection, [Optional] object NoEncodingDialog, [Optional] object XMLTransform)
        {
            string path = FileName as string;
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
                throw new COMException("Sorry, we couldn't find your file: " + path, unchecked((int)0x800A1436));
            Document d;
            try
            {
                // ReadOnly counts only as a bool, and here it changes nothing but whether Save may
                // write back to the file and whether Close saves.
                d = new Document(app, File.ReadAllBytes(path), Path.GetFullPath(path), ReadOnly is bool && (bool)ReadOnly);
            }
            catch (Exception e)
            {
                throw new COMException("Word could not read " + path + ": " + e.Message, unchecked((int)0x800A175D));
            }
            List.Add(d);
            return d;
        }

        public Document Add(ref object Template, ref object NewTemplate, ref object DocumentType, ref object Visible)
        {
            return Add(Template, NewTemplate, DocumentType, Visible);
        }

        /// <summary>A new empty document (one empty paragraph, Letter, 1" margins), kept in memory.</summary>
        public Document Add([Optional] object Template, [Optional] object NewTemplate, [Optional] object DocumentType, [Optional] object Visible)
        {
            // Template, NewTemplate, DocumentType and Visible are ignored, so the new document
            // never takes styles or content from Normal or a given template as it would in Word.
            var ms = new MemoryStream();
            using (var pkg = WordprocessingDocument.Create(ms, WordprocessingDocumentType.Document))
            {
                pkg.AddMainDocumentPart().Document = new W.Document(new W.Body(new W.Paragraph(), new W.SectionProperties(
                    new W.PageSize { Width = 12240U, Height = 15840U },
                    new W.PageMargin { Top = 1440, Bottom = 1440, Left = 1440U, Right = 1440U, Header = 720U, Footer = 720U, Gutter = 0U })));
            }
            var d = new Document(app, ms.ToArray(), null, false) { name = "Document" + (++added) };
            List.Add(d);
            return d;
        }
    }

    public class Document
    {
        readonly _Application app;
        readonly WordprocessingDocument pkg;
        readonly Model model;
        readonly Story main;
        readonly Dictionary<OpenXmlPart, HeaderFooter> hf = new Dictionary<OpenXmlPart, HeaderFooter>();
        byte[] data;
        string path;
        internal string name;
        bool readOnly, closed;

        internal Document(_Application app, byte[] bytes, string path, bool readOnly)
        {
            this.app = app;
            data = bytes;
            this.path = path;
            this.readOnly = readOnly;
            var ms = new MemoryStream();
            ms.Write(bytes, 0, bytes.Length);
            ms.Position = 0;
            // The package is opened read-only over a private copy, and data keeps the bytes
            // exactly as read, so Save and SaveAs2 write the file just as it was opened, never any
            // current contents as Word would.
            pkg = WordprocessingDocument.Open(ms, false);
            var mp = pkg.MainDocumentPart;
            if (mp == null || mp.Document == null || mp.Document.Body == null) throw new InvalidDataException("no document body");
            model = new Model(mp);
            main = model.Build(mp.Document.Body, true);
        }

        public string FullName { get { return path ?? name; } }
        public Words Words { get { return new Words(main); } }
        public Paragraphs Paragraphs { get { return new Paragraphs(main); } }
        public Tables Tables { get { return new Tables(main); } }
        public Sections Sections { get { return new Sections(this, main); } }
        public Hyperlinks Hyperlinks { get { return new Hyperlinks(Model.CountFields(pkg.MainDocumentPart.Document.Body, "HYPERLINK", true)); } }
        public PageSetup PageSetup { get { return new PageSetup(main.Secs.Select(s => s.SectPr).ToList(), model.GutterAtTop); } }

        /// <summary>A range of the main text; Start/End default to the whole text.</summary>
        public Range Range([Optional] object Start, [Optional] object End)
        {
            int n = main.T.Length;
            int a = Start is int ? (int)Start : 0, b = End is int ? (int)End : n;
            a = Math.Max(0, Math.Min(a, n));
            b = Math.Max(a, Math.Min(b, n));
            return new Range(main, a, b);
        }

        public void Save()
        {
            // Word shows its Save As dialog for a document that has no file yet or was opened
            // read-only; this stub throws a COMException instead.
            if (path == null) throw new COMException("The document has not been saved yet; use SaveAs2.", unchecked((int)0x800A1066));
            if (readOnly) throw new COMException("This file is read-only: " + path, unchecked((int)0x800A1066));
            File.WriteAllBytes(path, data);
        }

        /// <summary>Writes the document to FileName; the document then belongs to that path.</summary>
        public void SaveAs2(object FileName)
        {
            // Takes only FileName; FileFormat and Word's other SaveAs2 options do not exist here,
            // so the bytes are copied as read whatever extension the name has.
            string p = FileName as string;
            if (string.IsNullOrEmpty(p)) throw new COMException("No file name given.", unchecked((int)0x800A1066));
            p = Path.GetFullPath(p);
            File.WriteAllBytes(p, data);
            path = p;
            readOnly = false;
        }

        public void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            Close(SaveChanges, OriginalFormat, RouteDocument);
        }

        public void Close([Optional] object SaveChanges, [Optional] object OriginalFormat, [Optional] object RouteDocument)
        {
            if (closed) return;
            // Word saves only a changed document; these are never changed, so a document without a
            // file or opened read-only is just let go instead of raising Word's Save As prompt.
            if (Err.SaveWanted(SaveChanges) && path != null && !readOnly) Save();
            closed = true;
            pkg.Dispose();
            app.Documents.List.Remove(this);
        }

        /// <summary>Header or footer of a kind for section index i (0-based); a section without one
        /// inherits the previous section's, as in Word.</summary>
        internal HeaderFooter HeaderFooter(int i, WdHeaderFooterIndex index, bool header)
        {
            if (closed) throw new COMException("The object has been deleted.", unchecked((int)0x800A16D2));
            string type = index == WdHeaderFooterIndex.wdHeaderFooterFirstPage ? "first"
                : index == WdHeaderFooterIndex.wdHeaderFooterEvenPages ? "even" : "default";
            string refName = header ? "headerReference" : "footerReference";
            for (; i >= 0; i--)
            {
                var sp = main.Secs[i].SectPr;
                if (sp == null) continue;
                foreach (var r in sp.ChildElements)
                {
                    if (r.LocalName != refName || (Model.A(r, "type") ?? "default") != type) continue;
                    OpenXmlPart part;
                    try { part = pkg.MainDocumentPart.GetPartById(Model.A(r, "id")); }
                    catch (Exception) { continue; }
                    HeaderFooter h;
                    if (!hf.TryGetValue(part, out h))
                    {
                        OpenXmlElement root = part is HeaderPart ? (OpenXmlElement)((HeaderPart)part).Header
                            : part is FooterPart ? ((FooterPart)part).Footer : null;
                        h = new HeaderFooter(header, model.Build(root, false), Model.CountFields(root, "PAGE", false));
                        hf[part] = h;
                    }
                    return h;
                }
            }
            return new HeaderFooter(header, model.Build(null, false), 0);
        }
    }

    /// <summary>Base of Range, so that Words[k].Range works on the Range Words[k] returns.</summary>
    public abstract class RangeBase
    {
        public Range Range { get { return (Range)this; } }
    }

    /// <summary>
    /// Every member can only be read here: Word lets Start, End, Text and HighlightColorIndex be
    /// set, but in this stub only Find.Execute moves a range and nothing changes the text.
    /// </summary>
    public class Range : RangeBase
    {
        internal readonly Story S;
        int start, end;
        internal Range(Story s, int start, int end) { S = s; this.start = start; this.end = end; }

        public int Start { get { return start; } }
        public int End { get { return end; } }
        public string Text { get { return S.Text.Substring(start, end - start); } }
        public Find Find { get { return new Find(this); } }
        public Font Font { get { return new Font(this); } }
        public Borders Borders { get { return new Borders(this); } }
        public WdColorIndex HighlightColorIndex { get { return (WdColorIndex)Same(f => f.Highlight, Err.Undefined); } }

        internal void Set(int a, int b) { start = a; end = b; }

        /// <summary>The characters whose format counts: paragraph/cell marks only if nothing else is there.</summary>
        IEnumerable<Fmt> Chars()
        {
            if (S.F.Count == 0) { yield return S.Base; yield break; }
            if (start >= end) { yield return S.F[Math.Min(start, S.F.Count - 1)]; yield break; }
            string t = S.Text;
            bool any = false;
            for (int i = start; i < end; i++)
                if (t[i] != '\r' && t[i] != '\a') { any = true; yield return S.F[i]; }
            if (!any)
                for (int i = start; i < end; i++) yield return S.F[i];
        }

        /// <summary>The common value of the characters, or <paramref name="undefined"/> when they differ.</summary>
        internal T Same<T>(Func<Fmt, T> get, T undefined)
        {
            bool first = true;
            T v = default(T);
            foreach (var f in Chars())
            {
                T x = get(f);
                if (first) { v = x; first = false; }
                else if (!EqualityComparer<T>.Default.Equals(v, x)) return undefined;
            }
            return v;
        }
    }

    /// <summary>
    /// Size, Name, Bold, Italic and Color can only be read here; Word's Font also sets them and
    /// offers many more properties.
    /// </summary>
    public class Font
    {
        readonly Range r;
        internal Font(Range r) { this.r = r; }
        public float Size { get { return r.Same(f => f.Size, (float)Err.Undefined); } }
        public string Name { get { return r.Same(f => f.Name, ""); } }
        public int Bold { get { return r.Same(f => f.Bold ? -1 : 0, Err.Undefined); } }
        public int Italic { get { return r.Same(f => f.Italic ? -1 : 0, Err.Undefined); } }
        public WdColor Color { get { return (WdColor)r.Same(f => f.Color, Err.Undefined); } }
    }

    public class Borders
    {
        readonly Range r;
        internal Borders(Range r) { this.r = r; }
        /// <summary>Paragraph border width (pBdr), else the run border (w:bdr); 0 when there is none.</summary>
        public WdLineWidth OutsideLineWidth { get { return (WdLineWidth)r.Same(f => f.Border, Err.Undefined); } }
    }

    public class Find
    {
        readonly Range r;
        internal Find(Range r) { this.r = r; }

        /// <summary>Searches the range's story forward from the range's end, case-insensitively; on a
        /// match moves this range onto it and returns true.</summary>
        public bool Execute(object FindText)
        {
            string s = FindText as string;
            if (string.IsNullOrEmpty(s)) return false;
            string t = r.S.Text;
            int i = t.IndexOf(s, Math.Min(r.End, t.Length), StringComparison.OrdinalIgnoreCase);
            if (i < 0) return false;
            r.Set(i, i + s.Length);
            return true;
        }
    }

    public class Words
    {
        readonly Story s;
        internal Words(Story s) { this.s = s; }
        public int Count { get { return s.Words.Count; } }
        public Range this[int Index]
        {
            get
            {
                if (Index < 1 || Index > Count) throw Err.NoMember();
                var w = s.Words[Index - 1];
                return new Range(s, w[0], w[1]);
            }
        }
    }

    public class Paragraph
    {
        internal Paragraph(Range r) { Range = r; }
        public Range Range { get; private set; }
    }

    public class Paragraphs
    {
        readonly Story s;
        internal Paragraphs(Story s) { this.s = s; }
        public int Count { get { return s.Paras.Count; } }
        public Paragraph this[int Index]
        {
            get
            {
                if (Index < 1 || Index > Count) throw Err.NoMember();
                var p = s.Paras[Index - 1];
                return new Paragraph(new Range(s, p[0], p[1]));
            }
        }
    }

    public class Tables
    {
        readonly Story s;
        internal Tables(Story s) { this.s = s; }
        public Table this[int Index]
        {
            get
            {
                if (Index < 1 || Index > s.Tables.Count) throw Err.NoMember();
                return new Table(s, s.Tables[Index - 1]);
            }
        }
    }

    public class Table
    {
        readonly Story s;
        readonly TableInfo t;
        internal Table(Story s, TableInfo t) { this.s = s; this.t = t; }
        public Range Range { get { return new Range(s, t.Start, t.End); } }
        public Rows Rows { get { return new Rows(t.Rows.Count); } }
        public Columns Columns { get { return new Columns(t.Rows.Count == 0 ? 0 : t.Rows.Max(r => r.Count)); } }

        /// <summary>The cell at 1-based row/column; a missing or vertically merged-away cell throws COMException.</summary>
        public Cell Cell(int Row, int Column)
        {
            if (Row < 1 || Row > t.Rows.Count || Column < 1 || Column > t.Rows[Row - 1].Count) throw Err.NoMember();
            var c = t.Rows[Row - 1][Column - 1];
            if (c[2] != 0) throw Err.NoMember();
            return new Cell(new Range(s, c[0], c[1]));
        }
    }

    public class Rows { internal Rows(int n) { Count = n; } public int Count { get; private set; } }
    public class Columns { internal Columns(int n) { Count = n; } public int Count { get; private set; } }
    public class Cell { internal Cell(Range r) { Range = r; } public Range Range { get; private set; } }
    public class Hyperlinks { internal Hyperlinks(int n) { Count = n; } public int Count { get; private set; } }
    public class PageNumbers { internal PageNumbers(int n) { Count = n; } public int Count { get; private set; } }

    public class Sections
    {
        readonly Document d;
        readonly Story s;
        internal Sections(Document d, Story s) { this.d = d; this.s = s; }
        public int Count { get { return s.Secs.Count; } }
        public Section this[int Index]
        {
            get
            {
                if (Index < 1 || Index > Count) throw Err.NoMember();
                return new Section(d, s, Index - 1);
            }
        }
    }

    public class Section
    {
        readonly Document d;
        readonly Story s;
        readonly int i;
        internal Section(Document d, Story s, int i) { this.d = d; this.s = s; this.i = i; }
        public Range Range { get { return new Range(s, s.Secs[i].Start, s.Secs[i].End); } }
        public HeadersFooters Headers { get { return new HeadersFooters(d, i, true); } }
        public HeadersFooters Footers { get { return new HeadersFooters(d, i, false); } }
    }

    public class HeadersFooters
    {
        readonly Document d;
        readonly int i;
        readonly bool header;
        internal HeadersFooters(Document d, int i, bool header) { this.d = d; this.i = i; this.header = header; }
        public HeaderFooter this[WdHeaderFooterIndex Index] { get { return d.HeaderFooter(i, Index, header); } }
    }

    public class HeaderFooter
    {
        readonly Story s;
        internal HeaderFooter(bool isHeader, Story s, int pageFields) { IsHeader = isHeader; this.s = s; PageNumbers = new PageNumbers(pageFields); }
        public bool IsHeader { get; private set; }
        public Range Range { get { return new Range(s, 0, s.T.Length); } }
        /// <summary>Count = the PAGE fields in this header/footer.</summary>
        public PageNumbers PageNumbers { get; private set; }
    }

    /// <summary>Page setup over all sections: a value the sections disagree on is wdUndefined (9999999).</summary>
    public class PageSetup
    {
        readonly List<W.SectionProperties> secs;
        readonly bool gutterAtTop;
        internal PageSetup(List<W.SectionProperties> secs, bool gutterAtTop) { this.secs = secs; this.gutterAtTop = gutterAtTop; }

        T All<T>(Func<W.SectionProperties, T> get, T undefined)
        {
            var vals = secs.Select(get).Distinct().ToList();
            return vals.Count == 1 ? vals[0] : undefined;
        }

        static OpenXmlElement Child(W.SectionProperties sp, string name)
        {
            return sp == null ? null : sp.ChildElements.FirstOrDefault(c => c.LocalName == name);
        }

        float Margin(string side, int dflt)
        {
            return All(sp => Math.Abs(Model.Int(Child(sp, "pgMar"), side, dflt)) / 20f, (float)Err.Undefined);
        }

        public float TopMargin { get { return Margin("top", 1440); } }
        public float BottomMargin { get { return Margin("bottom", 1440); } }
        public float LeftMargin { get { return Margin("left", 1440); } }
        public float RightMargin { get { return Margin("right", 1440); } }
        public float Gutter { get { return Margin("gutter", 0); } }

        public WdOrientation Orientation
        {
            get
            {
                return All(sp =>
                {
                    var sz = Child(sp, "pgSz");
                    string o = Model.A(sz, "orient");
                    bool land = o != null ? o == "landscape" : Model.Int(sz, "w", 12240) > Model.Int(sz, "h", 15840);
                    return land ? WdOrientation.wdOrientLandscape : WdOrientation.wdOrientPortrait;
                }, (WdOrientation)Err.Undefined);
            }
        }

        /// <summary>From pgSz width/height in twips, whichever way round; 11x17 in is reported as Ledger.</summary>
        public WdPaperSize PaperSize
        {
            get
            {
                return All(sp =>
                {
                    var sz = Child(sp, "pgSz");
                    int w = Model.Int(sz, "w", 12240), h = Model.Int(sz, "h", 15840);
                    int a = Math.Min(w, h), b = Math.Max(w, h);
                    int[,] known =
                    {
                        { 12240, 15840, (int)WdPaperSize.wdPaperLetter }, { 12240, 20160, (int)WdPaperSize.wdPaperLegal },
                        { 10440, 15120, (int)WdPaperSize.wdPaperExecutive }, { 16838, 23811, (int)WdPaperSize.wdPaperA3 },
                        { 11906, 16838, (int)WdPaperSize.wdPaperA4 }, { 8391, 11906, (int)WdPaperSize.wdPaperA5 },
                        { 15840, 24480, (int)WdPaperSize.wdPaperLedger }
                    };
                    for (int k = 0; k < known.GetLength(0); k++)
                        if (Math.Abs(a - known[k, 0]) <= 30 && Math.Abs(b - known[k, 1]) <= 30) return (WdPaperSize)known[k, 2];
                    return WdPaperSize.wdPaperCustom;
                }, (WdPaperSize)Err.Undefined);
            }
        }

        /// <summary>Top when settings.xml has w:gutterAtTop, right when the section has w:rtlGutter, else left.</summary>
        public WdGutterStyle GutterPos
        {
            get
            {
                if (gutterAtTop) return WdGutterStyle.wdGutterPosTop;
                return All(sp =>
                {
                    var g = Child(sp, "rtlGutter");
                    return g != null && Model.On(Model.A(g, "val")) ? WdGutterStyle.wdGutterPosRight : WdGutterStyle.wdGutterPosLeft;
                }, (WdGutterStyle)Err.Undefined);
            }
        }
    }
}
