/*
 * Handles URIs in the wttt scheme. It rewrites them to HTTPS, accepts any response with a positive
 * Content-Length, and saves under the decoded last path segment with the extension wttt.
 */
using System;
using System.IO;
using System.Net;

namespace GalviDex.NORDERIA.WT_URI_Handler.Providers
{
    internal class TT : AbstractURIHandlerProvider
    {
        private const string URL_PROTOCOL = "wttt";

        public override bool IsURIRecognized(string uri)
        {
            return base.IsURIRecognized(uri) && URI.IndexOf("wttt://", StringComparison.Ordinal) == 0;
        }

        public override string GetURL()
        {
            return "https" + URI.Substring(URI.IndexOf(URL_PROTOCOL, StringComparison.Ordinal) + URL_PROTOCOL.Length);
        }

        public override bool IsResponseValid(WebHeaderCollection responseHeaders)
        {
            return base.IsResponseValid(responseHeaders) && System.Convert.ToInt32(ResponseHeaders["Content-Length"]) > 0;
        }

        public override string GetFileName()
        {
            // AbsolutePath keeps percent escapes, so the name is decoded: /a/my%20file.txt gives
            // "my file".
            return WebUtility.UrlDecode(Path.GetFileNameWithoutExtension(new System.Uri(URI).AbsolutePath));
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
