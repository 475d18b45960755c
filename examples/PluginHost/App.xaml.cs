using System.Windows;
using System.Windows.Threading;
using FacebookDataSource;
using Melralor.Diagnostics;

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

        private void OnUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            GenericExceptionHandler.LogUnhandledException(e.Exception, true);
            e.Handled = true;
        }
    }
}
