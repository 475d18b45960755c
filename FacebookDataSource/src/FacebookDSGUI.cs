/*
 * Settings control for a Facebook data source plugin. It copies the given plugin's properties into
 * a new FacebookDS and binds that copy as DataContext. GetDefinedPlugin later returns that bound
 * copy rather than the plugin that was passed in.
 */
using System.Windows.Controls;
using Melralor.Public.DataSource;
using Melralor.Public.Common;

namespace FacebookDataSource
{
    public partial class FacebookDSGUI : UserControl, IPluginDefinitionGUI
    {
        public FacebookDSGUI()
        {
            this.InitializeComponent();
        }
        #region IPluginDefinition Members
        public void InitializeGUIFromPluginData(IPlugin plugin)
        {
            // The cast throws InvalidCastException if the plugin does not implement IDataSource.
            IDataSource ds = (IDataSource)plugin;
            System.Collections.Generic.Dictionary<string, string> dict = new System.Collections.Generic.Dictionary<string, string>();
            ds.StorePropertiesAsKeyValueCollection(dict);
            // Round-tripping through the key/value dictionary makes the bound object a separate
            // instance from the passed plugin.
            FacebookDS fbDs = new FacebookDS();
            fbDs.InitializeFromKeyValueCollection(dict);
            this.DataContext = fbDs;
        }
        public bool SupportsPreview
        {
            get { return false; }
        }
        public IPlugin GetDefinedPlugin()
        {
            // Returns null if DataContext was never set or holds something other than a
            // FacebookDS.
            return this.DataContext as FacebookDS;
        }
        public System.Windows.Controls.Control GetDefinitionGUI()
        {
            return this;
        }
        #endregion
    }
}
