/*
 * Contract for reporting the steps of a long action; Ready tells the caller when reporting may
 * begin.
 */
using System;

namespace GalviDex.NORDERIA.WT_URI_Handler
{
    interface IActionProgressReporter
    {
        void Init();
        void TearDown();
        void ReportAction(string msg);
        void ReportActionSuccess(string msg);
        void ReportActionFail(string msg, Exception e);
        event EventHandler Ready;
    }
}
