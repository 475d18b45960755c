using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;

namespace Melralor.Public.Threading
{
    /// <summary>
    /// ObservableCollection that raises CollectionChanged on the thread or context it was created
    /// with, so WPF bindings get events on the GUI thread.
    /// </summary>
    public class ObservableCollectionFT<T> :  ObservableCollection<T>
    {
        private readonly Guid instanceID = Guid.NewGuid();
        public Guid InstanceID
        {
            get
            {
                return this.instanceID;
            }
        }

        private Thread creationThread;
        public SynchronizationContext creationSyncContext { get; private set; }

        public ObservableCollectionFT() : base()
        {
            InstallSynchronizationContext();
        }

        public ObservableCollectionFT(List<T> list) : base(list)
        {
            InstallSynchronizationContext();
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // On the thread whose context was installed the event is raised at once, with no trip
            // through the context.
            if(this.creationThread == Thread.CurrentThread)
            {
                OnCollectionChangedInternal(e);
                return;
            }

            // A plain base SynchronizationContext offers no marshalling, so the event is raised
            // directly on the calling thread.
            if (this.creationSyncContext != null && this.creationSyncContext.GetType() == typeof(SynchronizationContext))
            {
                OnCollectionChangedInternal(e);
            }
            else
            {
                // Send blocks until the handler has run on the creating context, so the change is
                // fully handled before the modifying thread goes on.
                this.creationSyncContext.Send(
                                                s =>
                                                {
                                                    OnCollectionChangedInternal(e);
                                                }
                                                , null
                            );
            }
        }

        /// <summary>
        /// Needs ThreadSynchroHelper to be filled in before any collection is created off the GUI
        /// thread, or the constructor throws.
        /// </summary>
        private void InstallSynchronizationContext()
        {
            /*
             * if ObservableCollectionFT is created on GUI thread then we 
	         * install GUI threadSynchronization context since for all other thread 
	         * context would be ThreadPoolSynchronizationContext (derived from 
	         * SynchronizationContext)
	        */
            if (ThreadSynchroHelper.GUIThread != Thread.CurrentThread)
            {
                this.creationSyncContext = ThreadSynchroHelper.GUIThreadSynchroContext;
            }
            else
            {
                this.creationSyncContext = SynchronizationContext.Current;
            }

            // Off the GUI thread the GUI context is installed, so only the GUI thread may skip it.
            this.creationThread = ThreadSynchroHelper.GUIThread;

            if (this.creationSyncContext == null)
            {
                throw new ApplicationException("SynchronizationContext.Current jest NULL");
            }
        }

        /// <summary>
        /// Exposes the standard 'OnCollectionChanged' internally so that sync context is not used (see 'OnCollectionChanged')
        /// </summary>
        /// <param name="e"></param>
        internal void OnCollectionChangedInternal(NotifyCollectionChangedEventArgs e)
        {
            base.OnCollectionChanged(e);
        }
    }
}
