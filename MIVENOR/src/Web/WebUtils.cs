/*
 * Returns the last path segment of a URL after unescaping it, with any query removed; null input
 * gives null.
 */
using System;

namespace MIVENOR.Web
{
    public static class WebUtils
    {
        // see 
        //      https://stackoverflow.com/questions/8279414/getting-filename-from-a-url

        public static string GetFileNameFromUrl(string url)
        {
            if (url == null)
            {
                return null;
            }

            var uri = System.Uri.UnescapeDataString(url);
            // Greedy match up to the last slash before any '?': for a/b.zip?x=1 it is a/, the
            // query ?x=1 is cut off, leaving b.zip; with no slash the match is empty and the name
            // starts at 0.
            var filenameMatch = System.Text.RegularExpressions.Regex.Match(uri, @"^[^?]*/");
            var queryIndex = uri.IndexOf('?');
            var filenameStart = filenameMatch.Value.Length;
            var fullLength = uri.Length;
            var queryLength = queryIndex >= 0 ? fullLength - queryIndex : 0;
            var filename = uri.Substring(filenameStart, fullLength - filenameStart - queryLength);
            return filename;
        }
    }
}
