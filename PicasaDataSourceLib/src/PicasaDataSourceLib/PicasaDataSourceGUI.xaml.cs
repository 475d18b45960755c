using System.Collections.Generic;
using System.Windows.Controls;
using Melralor.Public.Common;
using Melralor.Public.DataSource;

namespace PicasaDataSourceLib
{
    public partial class PicasaDataSourceGUI : UserControl, IPluginDefinitionGUI
    {
        public PicasaDataSourceGUI()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Edits a separate PicasaDataSource filled from the plug-in's key/value form, so the passed
        /// plug-in stays unchanged until the host takes the defined one.
        /// </summary>
        public void InitializeGUIFromPluginData(IPlugin plugin)
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            ((IDataSource)plugin).StorePropertiesAsKeyValueCollection(dict);
            PicasaDataSource picasaDs = new PicasaDataSource();
            picasaDs.InitializeFromKeyValueCollection(dict);
            this.DataContext = picasaDs;
        }

        public bool SupportsPreview
        {
            get { return false; }
        }

        public IPlugin GetDefinedPlugin()
        {
            return this.DataContext as PicasaDataSource;
        }

        public Control GetDefinitionGUI()
        {
            return this;
        }
    }
}
