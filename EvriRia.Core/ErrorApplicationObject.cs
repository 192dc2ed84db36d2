/*
 * Passes reported error text to listeners. ReportError wraps the text in ErrorEventArgs and raises
 * ErrorReported, and does nothing when no handler is attached.
 */
using System;
using MvvmCross.Platform.Core;

namespace EvriRia.Core
{
    public class ErrorEventArgs : EventArgs
    {
        public string Message { get; private set; }
        public ErrorEventArgs(string message)
        {
            this.Message = message;
        }
    }

    public class ErrorApplicationObject : IErrorReporter, IErrorSource
    {
        public void ReportError(string error)
        {
            this.ErrorReported?.Invoke(this, new ErrorEventArgs(error));
        }
        public event EventHandler<ErrorEventArgs> ErrorReported;
    }
}
