/*
 * Extracts the last file name from a URL, resolving a relative URL against Global.ServerName
 * first, so "docs/a.pdf" yields "a.pdf".
 */
using System;
using System.IO;

namespace Exam_Center
{
    public class URLUtils
    {
        private static readonly Uri BASEURI = new Uri(Global.ServerName);

        public static string GetFileNameFromUrl(string url)
        {
            if (!Uri.TryCreate(url, UriKind.Absolute, out Uri uri))
                uri = new Uri(BASEURI, url);
            return Path.GetFileName(uri.LocalPath);
        }
    }
}
