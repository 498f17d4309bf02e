/*
 * Contract that the factory and the download loop use to pick a provider and map a URI to a URL, a
 * file name and header checks.
 */
using System.Net;

namespace GalviDex.NORDERIA.WT_URI_Handler.Providers
{
    internal interface IURIHandlerProvider
    {
        /// <summary>
        /// Must be called first, because implementations store the URI here for the other methods.
        /// </summary>
        bool IsURIRecognized(string uri);

        bool IsResponseValid(WebHeaderCollection responseHeaders);

        string GetURL();

        string GetFileName();

        string GetFileExt();

        string GetURIProviderInfo();
    }
}
