/*
 * Handles a URI that carries an HTTPS address after some prefix. The saved file name comes from
 * the response's Content-Disposition header, with the extension wttu.
 */
using System;
using System.IO;
using System.Net;

namespace GalviDex.NORDERIA.WT_URI_Handler.Providers
{
    internal class ToolsUnited : AbstractURIHandlerProvider
    {
        private string ContentDisposition;

        public override bool IsURIRecognized(string uri)
        {
            return base.IsURIRecognized(uri) && URI.IndexOf("https://", StringComparison.Ordinal) > 0;
        }

        public override string GetURL()
        {
            // Drops everything before the embedded address; with two characters of prefix the
            // index is 2 and the URL starts there.
            return URI.Substring(URI.IndexOf("https://", StringComparison.Ordinal));
        }

        public override bool IsResponseValid(WebHeaderCollection responseHeaders)
        {
            // Stored before the base call, so GetFileName and GetURIProviderInfo can read it; a
            // missing header makes the response invalid.
            ContentDisposition = responseHeaders["Content-Disposition"];

            return base.IsResponseValid(responseHeaders) && ContentDisposition != null;
        }

        public override string GetFileName()
        {
            // Takes the text after the first '=' up to any ';', then strips spaces and quotes. For
            // example, attachment; filename="report.zip" gives report.zip, which becomes "report"
            // once the extension is dropped.
            return Path.GetFileNameWithoutExtension(ContentDisposition.Substring(ContentDisposition.IndexOf("=", StringComparison.Ordinal) + 1).Split(';')[0].Trim().Trim('"'));
        }

        public override string GetFileExt()
        {
            return "wttu";
        }

        public override string GetURIProviderInfo()
        {
            return this.GetType().Name
                + "(" + ContentDisposition
                + ")";
        }
    }
}
