/*
 * Writes an exception's message chain to the debug output inside start and end markers. When
 * asked, it also shows the message in a message box on the WPF dispatcher thread. Both public
 * entry points route to one private method that does this work.
 */
using System;
using System.Diagnostics;
using System.Windows;

namespace Melralor.Diagnostics
{
    public class GenericExceptionHandler
    {
        public static void HandleException(Exception ex, bool showErrorMonit)
        {
            HandleException(ex, showErrorMonit, false);
        }

        public static void LogUnhandledException(Exception ex, bool showErrorMonit)
        {
            HandleException(ex, showErrorMonit, true);
        }

        private static void HandleException(Exception ex, bool showErrorMonit, bool unhandled)
        {
            string messageForDebug = null;
            string exMessage = null;
            exMessage = ExceptionMessageHelper.GetExceptionMessage(ex, "\n");

            messageForDebug = "\r\n_______________________Unhandled exception log start__________________________\r\n" + exMessage + 
                "\r\n_______________________Unhandled exception log end____________________________\r\n";

            Debug.WriteLine(messageForDebug);

            if (showErrorMonit)
            {
                // Only the dialog text gets this prefix; the debug log has already been written
                // with the plain message.
                if (ex is NotSupportedException)
                    exMessage = "Specified operation is not supported. Details:\r\n\r\n" + exMessage;

                // The message box must run on the UI thread. From any other thread the call is
                // queued with BeginInvoke and then waited on, so the caller blocks until the box
                // is dismissed.
                if (Application.Current.Dispatcher.CheckAccess())
                {
                    MessageBox.Show(exMessage);
                }
                else
                {
                    var invokeResult = Application.Current.Dispatcher.BeginInvoke((System.Threading.ThreadStart)delegate
                    {
                        MessageBox.Show(exMessage);
                    });

                    invokeResult.Wait();
                }
            }
        }
    }
}
