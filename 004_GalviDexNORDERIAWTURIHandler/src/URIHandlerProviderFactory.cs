/*
 * Finds a provider for a URI by reflection. It creates each concrete class in this assembly that
 * implements IURIHandlerProvider, one at a time, and returns the first whose check accepts the
 * URI.
 */
using System;
using System.Linq;
using System.Reflection;
using GalviDex.NORDERIA.WT_URI_Handler.Providers;

namespace GalviDex.NORDERIA.WT_URI_Handler
{
    internal static class URIHandlerProviderFactory
    {
        internal static IURIHandlerProvider GetURIHandlerProvider(string uri)
        {
            // Creation is lazy, so types after the first match are never created. When no type
            // matches, First throws InvalidOperationException. Each type needs a public
            // parameterless constructor.
            return
                Assembly
                    .GetExecutingAssembly()
                    .GetTypes()
                    .Where(type => typeof(IURIHandlerProvider).IsAssignableFrom(type) && type.IsClass && !type.IsAbstract)
                    .Select(t => (IURIHandlerProvider)Activator.CreateInstance(t))
                    .First(instance => instance.IsURIRecognized(uri));
        }
    }
}
