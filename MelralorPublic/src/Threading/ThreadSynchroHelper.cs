/*
 * Static, settable slots for the GUI thread and its SynchronizationContext, which
 * ObservableCollectionFT reads.
 */
using System.Threading;

namespace Melralor.Public.Threading
{
    public static class ThreadSynchroHelper
    {
        public static Thread GUIThread { get; set; }
        public static SynchronizationContext GUIThreadSynchroContext { get; set; }
    } 
}
