/*
 * Handles URIs in the wthm scheme. It rewrites them to HTTPS, accepts only a non-empty zip
 * response, and names the saved file after the last path segment of the URI, with the extension
 * wthm.
 */
using System;
using System.IO;
using System.Net;

namespace GalviDex.NORDERIA.WT_URI_Handler.Providers
{
    internal class HAM : AbstractURIHandlerProvider
    {
        private const string URL_PROTOCOL = "wthm";

        public override bool IsURIRecognized(string uri)
        {
            return base.IsURIRecognized(uri) && URI.IndexOf("wthm://", StringComparison.Ordinal) == 0;
        }

        public override string GetURL()
        {
            return "https" + URI.Substring(URI.IndexOf(URL_PROTOCOL, StringComparison.Ordinal) + URL_PROTOCOL.Length);
        }

        public override bool IsResponseValid(WebHeaderCollection responseHeaders)
        {
            // A missing Content-Length converts to 0, which is rejected. The Content-Type must
            // match "application/zip" exactly, case included.
            return base.IsResponseValid(responseHeaders)
                && System.Convert.ToInt32(ResponseHeaders["Content-Length"]) > 0
                && ResponseHeaders["Content-Type"].Equals("application/zip");
        }

        public override string GetFileName()
        {
            // Takes the last path segment without its extension: a path of /dir/name.zip gives
            // "name".
            return Path.GetFileNameWithoutExtension(new System.Uri(URI).AbsolutePath);
        }

        public override string GetFileExt()
        {
            return URL_PROTOCOL;
        }

        public override string GetURIProviderInfo()
        {
            return this.GetType().Name
                + "(" + ResponseHeaders["Content-Type"]
                + ", Length=" + ResponseHeaders["Content-Length"]
                + ")";
        }
    }
}
