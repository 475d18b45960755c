/*
 * Progress reporting for an operation: a percentage in 0 to 100, a completion flag and a
 * completion event.
 */
using System;

namespace Melralor.Public.Common
{
    public interface IProgressable
    {
        /// <summary>
        /// in [0.0,100.0]
        /// </summary>
        double OperationProgressPerc { get; set; }
        bool OperationCompleted { get; set; }
        event EventHandler ActionCompleted;
    }
}
