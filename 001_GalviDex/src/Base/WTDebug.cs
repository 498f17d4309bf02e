using System;
using System.Collections.Generic;

namespace GalviDex.Base
{
    public static class WTDebug
    {
        /// <summary>
        /// Writes the exception's messages, and its stack trace when asked, to standard error.
        /// </summary>
        public static void Exception2Console(this Exception e, bool withStackTrace = true, string prefix = "")
        {
            Console.Error.WriteLine(prefix + MessagesChainAsString(e));
            if (withStackTrace)
            {
                Console.Error.WriteLine(e.StackTrace);
            }
        }

        /// <summary>
        /// The messages of the exception and of its inner exceptions, outermost first.
        /// </summary>
        public static string MessagesChainAsString(Exception e)
        {
            var messages = new List<string>();
            for (; e != null; e = e.InnerException)
            {
                messages.Add(e.Message);
            }

            return string.Join(" -> ", messages);
        }
    }
}
