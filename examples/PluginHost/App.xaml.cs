/*
 * Starts the WPF host: it records the GUI thread and its synchronization context for the plug-ins,
 * makes sure both data sources' folders exist, then runs the normal startup; unhandled dispatcher
 * exceptions are logged.
 */
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using FacebookDataSource;
using Melralor.Diagnostics;
using Melralor.Public.Threading;

namespace PluginHost
{
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            // The plug-ins' error lists raise their changes through the GUI thread's context.
            ThreadSynchroHelper.GUIThread = Thread.CurrentThread;
            ThreadSynchroHelper.GUIThreadSynchroContext = SynchronizationContext.Current;
            FacebookDS.AssureRequiredDirs();
            PicasaDataSourceLib.PicasaDataSource.AssureRequiredDirs();
            base.OnStartup(e);
        }

        private void OnUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            GenericExceptionHandler.LogUnhandledException(e.Exception, true);
            // Marking the exception handled keeps the application running after it is logged.
            e.Handled = true;
        }
    }
}
