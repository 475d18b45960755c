using System.Windows;
using FacebookDataSource;

namespace PluginHost
{
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            FacebookDS.AssureRequiredDirs();
            PicasaDataSourceLib.PicasaDataSource.AssureRequiredDirs();
            base.OnStartup(e);
        }
    }
}
