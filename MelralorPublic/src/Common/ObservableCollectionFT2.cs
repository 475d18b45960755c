/*
 * Observable collection that raises CollectionChanged on each subscriber's own thread: handlers
 * whose target is a DispatcherObject without access run synchronously through its Dispatcher,
 * others run directly.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows.Threading;

namespace Melralor.Public.Common
{
	public class ObservableCollectionFT2<T> : ObservableCollection<T>
	{
		public override event NotifyCollectionChangedEventHandler CollectionChanged;

		protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
		{
			// BlockReentrancy makes changes attempted inside a handler throw until every handler
			// has returned.
			using (BlockReentrancy())
			{
				var eventHandler = this.CollectionChanged;
				if (eventHandler == null)
				{
					return;
				}
				Delegate[] delegates = eventHandler.GetInvocationList();
				foreach (NotifyCollectionChangedEventHandler handler in delegates)
				{
					var dispatcherObject = handler.Target as DispatcherObject;
					if (dispatcherObject != null && !dispatcherObject.CheckAccess())
					{

						dispatcherObject.Dispatcher.Invoke(DispatcherPriority.DataBind, handler, this, e);
					}
					else
					{
						handler(this, e);
					}
				}
			}
		}
	}
}
