/*
 * Base user control for filter parameter panels: subclasses call FireParametersChangedEvent when
 * settings change, and may override SupportsPreview, which defaults to true.
 */
using System;
using System.Windows.Controls;

namespace Melralor.Public.Common
{
	public class GraphicsFilterGUIBase : UserControl
	{
		#region Events

		public event EventHandler ParametersChanged;
		
		protected void FireParametersChangedEvent()
		{
			var handler = ParametersChanged;
			if (handler != null)
			{
				handler.Invoke(this, new EventArgs());
			}
		}
		#endregion	

		public virtual bool SupportsPreview
		{
			get {
				return true;
			}
		}

	}
}
