// Part of the Office stand-in: a stand-in for Microsoft.Office.Interop.Word used on machines without
// Office (built with Mono/Linux). This file reads a .docx/.docm with DocumentFormat.OpenXml into the
// flat text Word shows through its object model ("stories"), and works out each character's
// effective font, size, bold, italic, colour, highlight and border from the file's own XML.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Microsoft.Office.Interop.Word
{
    /// <summary>Effective character formatting. Starts at Word's built-in defaults.</summary>
    internal sealed class Fmt
    {
        internal float Size = 10f;
        internal string Name = "Times New Roman";
        internal bool Bold, Italic;
        internal int Color = (int)WdColor.wdColorAutomatic;
        internal int Highlight;      // WdColorIndex, 0 = none
        internal int ParaBorder;     // w:sz of the paragraph border (eighths of a point)
        internal int RunBorder;      // w:sz of the run border w:bdr
        internal int Border { get { return ParaBorder > 0 ? ParaBorder : RunBorder; } }
        internal Fmt Clone() { return (Fmt)MemberwiseClone(); }
    }

    internal sealed class TableInfo
    {
        internal int Start, End;
        internal readonly List<List<int[]>> Rows = new List<List<int[]>>(); // cell: start, end, merged
    }

    internal sealed class SecInfo { internal int Start, End; internal W.SectionProperties SectPr; }

    /// <summary>One story (main text or a header/footer): text, per-character format, paragraphs, tables, sections.</summary>
    internal sealed class Story
    {
        internal readonly StringBuilder T = new StringBuilder();
        internal readonly List<Fmt> F = new List<Fmt>();
        internal readonly List<int[]> Paras = new List<int[]>();
        internal readonly List<TableInfo> Tables = new List<TableInfo>();
        internal readonly List<SecInfo> Secs = new List<SecInfo>();
        internal Fmt Base;
        string text;
        List<int[]> words;
        internal string Text { get { return text ?? (text = T.ToString()); } }

        internal void Add(string s, Fmt f) { T.Append(s); foreach (char c in s) F.Add(f); }

        internal Fmt Last { get { return F.Count > 0 ? F[F.Count - 1] : Base; } }

        /// <summary>Word's words: letters/digits plus trailing spaces; each other character (with
        /// trailing spaces) on its own; a paragraph mark or end-of-cell/row mark on its own.</summary>
        internal List<int[]> Words
        {
            get
            {
                if (words != null) return words;
                words = new List<int[]>();
                string t = Text;
                int n = t.Length, i = 0;
                while (i < n)
                {
                    int j = i + 1;
                    char c = t[i];
                    if (c == '\r') { if (j < n && t[j] == '\a') j++; words.Add(new[] { i, j }); i = j; continue; }
                    if (char.IsLetterOrDigit(c))
                        while (j < n && (char.IsLetterOrDigit(t[j]) ||
                               ((t[j] == '\'' || t[j] == '\u2019') && j + 1 < n && char.IsLetterOrDigit(t[j + 1])))) j++;
                    while (j < n && (t[j] == ' ' || t[j] == '\u00a0')) j++;
                    words.Add(new[] { i, j });
                    i = j;
                }
                return words;
            }
        }
    }

    /// <summary>Styles, defaults and theme of one document, and the story builder.</summary>
    internal sealed class Model
    {
        readonly Dictionary<string, W.Style> styles = new Dictionary<string, W.Style>();
        readonly string defParaStyle, minorFont, majorFont;
        readonly OpenXmlElement docDefRpr;
        internal readonly bool GutterAtTop;
        Story cur;
        int secStart;

        internal Model(MainDocumentPart mp)
        {
            var st = mp.StyleDefinitionsPart != null ? mp.StyleDefinitionsPart.Styles : null;
            if (st != null)
            {
                foreach (var s in st.Elements<W.Style>())
                {
                    string id = A(s, "styleId");
                    if (id == null) continue;
                    if (!styles.ContainsKey(id)) styles[id] = s;
                    string def = A(s, "default");
                    if (A(s, "type") == "paragraph" && (def == "1" || def == "true" || def == "on") && defParaStyle == null)
                        defParaStyle = id;
                }
                var dd = st.GetFirstChild<W.DocDefaults>();
                if (dd != null && dd.RunPropertiesDefault != null) docDefRpr = dd.RunPropertiesDefault.RunPropertiesBaseStyle;
            }
            try
            {
                var fs = mp.ThemePart.Theme.ThemeElements.FontScheme;
                minorFont = fs.MinorFont.LatinFont.Typeface.Value;
                majorFont = fs.MajorFont.LatinFont.Typeface.Value;
            }
            catch (NullReferenceException) { }
            var settings = mp.DocumentSettingsPart != null ? mp.DocumentSettingsPart.Settings : null;
            if (settings != null)
                foreach (var c in settings.ChildElements)
                    if (c.LocalName == "gutterAtTop") GutterAtTop = On(A(c, "val"));
        }

        // ---- attribute helpers ----
        internal static string A(OpenXmlElement e, string localName)
        {
            if (e == null) return null;
            foreach (var a in e.GetAttributes()) if (a.LocalName == localName) return a.Value;
            return null;
        }

        /// <summary>An on/off value: absent means on.</summary>
        internal static bool On(string v) { return v == null || !(v == "0" || v == "false" || v == "off"); }

        static int Int(string v, int dflt)
        {
            double d;
            return double.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? (int)d : dflt;
        }
        internal static int Int(OpenXmlElement e, string name, int dflt) { return Int(A(e, name), dflt); }

        // ---- formatting ----
        static int ParseColor(string v)
        {
            int rgb;
            if (v == null || v.Length != 6 || !int.TryParse(v, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out rgb))
                return (int)WdColor.wdColorAutomatic;
            int r = (rgb >> 16) & 0xff, g = (rgb >> 8) & 0xff, b = rgb & 0xff;
            return b * 65536 + g * 256 + r;
        }

        // OOXML highlight names in WdColorIndex order: black = wdBlack (1) ... lightGray = wdGray25 (16).
        static readonly string[] highlights = { "none", "black", "blue", "cyan", "green", "magenta", "red", "yellow", "white",
            "darkBlue", "darkCyan", "darkGreen", "darkMagenta", "darkRed", "darkYellow", "darkGray", "lightGray" };

        static int HighlightIndex(string v) { return Math.Max(0, Array.IndexOf(highlights, v)); }

        static int BorderSize(OpenXmlElement b)
        {
            string v = A(b, "val");
            if (b == null || v == null || v == "nil" || v == "none") return 0;
            return Int(b, "sz", 0);
        }

        string ThemeFont(string v)
        {
            if (v == null) return null;
            return v.StartsWith("major", StringComparison.Ordinal) ? majorFont : minorFont;
        }

        void ApplyRpr(OpenXmlElement rpr, Fmt f)
        {
            if (rpr == null) return;
            // Properties not listed here, such as underline, strikethrough or caps, are dropped,
            // so Fmt cannot report them the way Word does.
            foreach (var c in rpr.ChildElements)
            {
                switch (c.LocalName)
                {
                    case "b": f.Bold = On(A(c, "val")); break;
                    case "i": f.Italic = On(A(c, "val")); break;
                    case "sz": f.Size = Int(c, "val", (int)(f.Size * 2)) / 2f; break;
                    // Only w:val is read, so a colour set through w:themeColor comes out as the
                    // val colour or as automatic, where Word shows the theme colour.
                    case "color": f.Color = ParseColor(A(c, "val")); break;
                    case "highlight": f.Highlight = HighlightIndex(A(c, "val")); break;
                    case "bdr": f.RunBorder = BorderSize(c); break;
                    case "rFonts":
                        string n = ThemeFont(A(c, "asciiTheme")) ?? A(c, "ascii") ?? ThemeFont(A(c, "hAnsiTheme")) ?? A(c, "hAnsi");
                        if (n != null) f.Name = n;
                        break;
                }
            }
        }

        /// <summary>Applies a style and its basedOn chain; returns the paragraph border it defines, if any.</summary>
        OpenXmlElement ApplyStyle(string id, Fmt f, int depth)
        {
            W.Style s;
            if (id == null || depth > 30 || !styles.TryGetValue(id, out s)) return null;
            OpenXmlElement pBdr = ApplyStyle(A(s.BasedOn, "val"), f, depth + 1);
            ApplyRpr(s.StyleRunProperties, f);
            if (s.StyleParagraphProperties != null && s.StyleParagraphProperties.ParagraphBorders != null)
                pBdr = s.StyleParagraphProperties.ParagraphBorders;
            return pBdr;
        }

        /// <summary>Format of a paragraph's text before run properties: defaults, then its paragraph style.</summary>
        internal Fmt ParaFmt(W.Paragraph p)
        {
            // Only the document defaults and the paragraph style chain are applied. Text in a
            // table cell gets none of the run formatting of the table's style, which Word does
            // apply.
            var f = new Fmt();
            ApplyRpr(docDefRpr, f);
            var ppr = p != null ? p.ParagraphProperties : null;
            string ps = (ppr != null ? A(ppr.ParagraphStyleId, "val") : null) ?? defParaStyle;
            OpenXmlElement pBdr = ApplyStyle(ps, f, 0);
            if (ppr != null && ppr.ParagraphBorders != null) pBdr = ppr.ParagraphBorders;
            if (pBdr != null)
                foreach (var side in pBdr.ChildElements)
                {
                    int sz = BorderSize(side);
                    if (sz > 0) { f.ParaBorder = sz; break; }
                }
            return f;
        }

        Fmt RunFmt(W.Run r, Fmt para)
        {
            var f = para.Clone();
            var rpr = r.RunProperties;
            if (rpr != null)
            {
                // A character style's b and i here overwrite those of the paragraph style. Word
                // treats them as toggles across style levels, so bold in both styles gives plain
                // text in Word but bold here.
                ApplyStyle(A(rpr.RunStyle, "val"), f, 0);
                ApplyRpr(rpr, f);
            }
            return f;
        }

        // ---- story building ----
        internal Story Build(OpenXmlElement root, bool main)
        {
            var s = new Story { Base = ParaFmt(null) };
            cur = s;
            secStart = 0;
            if (root != null) Blocks(root, s.Tables, main);
            if (main)
            {
                if (s.T.Length == 0) { s.Add("\r", s.Base); s.Paras.Add(new[] { 0, 1 }); }
                var last = root != null ? root.GetFirstChild<W.SectionProperties>() : null;
                if (last != null || s.Secs.Count == 0 || secStart < s.T.Length)
                    s.Secs.Add(new SecInfo { Start = secStart, End = s.T.Length, SectPr = last });
            }
            cur = null;
            return s;
        }

        void Blocks(OpenXmlElement parent, List<TableInfo> sink, bool top)
        {
            foreach (var e in parent.ChildElements)
            {
                if (e is W.Paragraph) Para((W.Paragraph)e, top);
                else if (e is W.Table) Table((W.Table)e, sink);
                else if (e.LocalName == "sdt" || e.LocalName == "sdtContent" || e.LocalName == "customXml") Blocks(e, sink, top);
            }
        }

        void Para(W.Paragraph p, bool top)
        {
            var s = cur;
            int st = s.T.Length;
            var pf = ParaFmt(p);
            Inline(p, pf);
            var mf = pf.Clone();
            var ppr = p.ParagraphProperties;
            if (ppr != null) ApplyRpr(ppr.ParagraphMarkRunProperties, mf);
            s.Add("\r", mf);
            s.Paras.Add(new[] { st, s.T.Length });
            if (top && ppr != null && ppr.SectionProperties != null)
            {
                s.Secs.Add(new SecInfo { Start = secStart, End = s.T.Length, SectPr = ppr.SectionProperties });
                secStart = s.T.Length;
            }
        }

        void Inline(OpenXmlElement parent, Fmt pf)
        {
            foreach (var e in parent.ChildElements)
            {
                if (e is W.Run) RunText((W.Run)e, pf);
                else if (e is W.ParagraphProperties || e is W.DeletedRun || e is W.MoveFromRun || e is AlternateContent) continue;
                else if (e.HasChildren) Inline(e, pf);
            }
        }

        void RunText(W.Run r, Fmt pf)
        {
            Fmt f = null;
            foreach (var c in r.ChildElements)
            {
                string t = null;
                switch (c.LocalName)
                {
                    case "t": t = c.InnerText; break;
                    case "tab": t = "\t"; break;
                    case "br": t = A(c, "type") == "page" ? "\f" : "\v"; break;
                    case "cr": t = "\v"; break;
                    case "noBreakHyphen": t = "\u001e"; break;
                    case "softHyphen": t = "\u001f"; break;
                    case "sym":
                        int code;
                        if (int.TryParse(A(c, "char"), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out code))
                            t = ((char)code).ToString();
                        break;
                }
                if (string.IsNullOrEmpty(t)) continue;
                if (f == null) f = RunFmt(r, pf);
                cur.Add(t, f);
            }
        }

        static IEnumerable<T> Kids<T>(OpenXmlElement e) where T : OpenXmlElement
        {
            foreach (var c in e.ChildElements)
            {
                if (c is T) yield return (T)c;
                else if (c.LocalName == "sdt" || c.LocalName == "sdtContent" || c.LocalName == "customXml")
                    foreach (var k in Kids<T>(c)) yield return k;
            }
        }

        /// <summary>Cells end with "\r\a" (end-of-cell mark) and each row with "\r\a" (end-of-row mark,
        /// a paragraph of its own as in Word).</summary>
        void Table(W.Table t, List<TableInfo> sink)
        {
            var s = cur;
            var ti = new TableInfo { Start = s.T.Length };
            foreach (var row in Kids<W.TableRow>(t))
            {
                var cells = new List<int[]>();
                foreach (var tc in Kids<W.TableCell>(row))
                {
                    int cs = s.T.Length;
                    Blocks(tc, null, false);
                    if (s.T.Length == cs) { s.Add("\r", s.Base); s.Paras.Add(new[] { cs, s.T.Length }); }
                    s.Add("\a", s.Last);
                    s.Paras[s.Paras.Count - 1][1] = s.T.Length;
                    var vm = tc.TableCellProperties != null ? tc.TableCellProperties.VerticalMerge : null;
                    bool merged = vm != null && A(vm, "val") != "restart";
                    cells.Add(new[] { cs, s.T.Length, merged ? 1 : 0 });
                }
                int rs = s.T.Length;
                s.Add("\r\a", s.Last);
                s.Paras.Add(new[] { rs, s.T.Length });
                ti.Rows.Add(cells);
            }
            ti.End = s.T.Length;
            if (sink != null) sink.Add(ti);
        }

        /// <summary>Counts fields whose code starts with <paramref name="code"/> (fldSimple, or complex
        /// fields built from fldChar/instrText), plus w:hyperlink elements when asked.</summary>
        internal static int CountFields(OpenXmlElement root, string code, bool hyperlinks)
        {
            int n = 0;
            var stack = new List<StringBuilder>();
            if (root == null) return 0;
            foreach (var e in root.Descendants())
            {
                switch (e.LocalName)
                {
                    case "fldSimple": if (IsCode(A(e, "instr"), code)) n++; break;
                    case "hyperlink": if (hyperlinks && e is W.Hyperlink) n++; break;
                    case "instrText": if (stack.Count > 0 && stack[stack.Count - 1] != null) stack[stack.Count - 1].Append(e.InnerText); break;
                    case "fldChar":
                        string ty = A(e, "fldCharType");
                        if (ty == "begin") { stack.Add(new StringBuilder()); break; }
                        if (stack.Count == 0) break;
                        var sb = stack[stack.Count - 1];
                        if (sb != null && IsCode(sb.ToString(), code)) n++;
                        if (ty == "end") stack.RemoveAt(stack.Count - 1); else stack[stack.Count - 1] = null;
                        break;
                }
            }
            return n;
        }

        static bool IsCode(string instr, string code)
        {
            if (instr == null) return false;
            var parts = instr.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            return parts.Length > 0 && string.Equals(parts[0], code, StringComparison.OrdinalIgnoreCase);
        }
    }
}
