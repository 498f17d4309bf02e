/*
 * Base for the providers. It stores the URI and the response headers as each check runs, so later
 * getters can read them. Derived classes call the base check first, and that call always returns
 * true.
 */
using System.Net;

namespace GalviDex.NORDERIA.WT_URI_Handler.Providers
{
    internal abstract class AbstractURIHandlerProvider : IURIHandlerProvider
    {
        protected string URI;
        protected WebHeaderCollection ResponseHeaders;

        public abstract string GetURL();

        public abstract string GetFileName();

        public abstract string GetFileExt();

        public abstract string GetURIProviderInfo();

        public virtual bool IsURIRecognized(string uri)
        {
            // Every later getter reads URI, so this must run before them; the factory calls it
            // first.
            URI = uri;
            return true;
        }

        public virtual bool IsResponseValid(WebHeaderCollection responseHeaders)
        {
            ResponseHeaders = responseHeaders;
            return true;
        }
    }
}
