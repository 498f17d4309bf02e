/*
 * Writes each progress message as a plain console line. Init raises Ready at once, on the calling
 * thread, so a handler must be attached before Init is called.
 */
using System;
using static GalviDex.Base.WTDebug;

namespace GalviDex.NORDERIA.WT_URI_Handler
{
    public sealed class ConsoleActionProgressReporter : IActionProgressReporter
    {
        public void Init()
        {
            OnReady();
        }

        public void TearDown()
        {
        }

        public void ReportAction(string msg)
        {
            Console.WriteLine(msg);
        }

        public void ReportActionSuccess(string msg)
        {
            Console.WriteLine(msg);
        }

        public void ReportActionFail(string msg, Exception e)
        {
            // A failure line is the message followed by the chain of exception messages taken from
            // e.
            Console.WriteLine(msg + ": " + MessagesChainAsString(e));
        }

        public event EventHandler Ready;

        private void OnReady()
        {
            Ready?.Invoke(this, EventArgs.Empty);
        }
    }
}
