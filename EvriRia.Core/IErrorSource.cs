/*
 * Two contracts: one raises ErrorReported events, the other accepts error text to report.
 */
using System;

namespace EvriRia.Core
{
    public interface IErrorSource
    {
        event EventHandler<ErrorEventArgs> ErrorReported;
    }

    public interface IErrorReporter
    {
        void ReportError(string error);
    }
}
