/*
 * Turns an exception and its chain of inner exceptions into one string. It produces either a full
 * trace, with message, type and stack trace for each level, or the messages alone joined by a
 * chosen delimiter. Every public method funnels into one recursive builder and catches any
 * failure, returning a fallback text instead of throwing.
 */
using System;
using System.Linq;
using System.Text;

namespace Melralor.Diagnostics
{
    public class ExceptionMessageHelper
    {
        public static string GetExceptionFullTrace(Exception ex)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                GetExceptionMessageInner(ex, sb, false, "\r\n");
                string res = sb.ToString();
                return res;
            }
            catch (Exception exInn)
            {
                return "Failed to get exception full trace. Inner ex:" + exInn.Message;
            }
        }


        public static string GetExceptionMessage(Exception ex, string delimiter)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                GetExceptionMessageInner(ex, sb, true, delimiter);
                string res = sb.ToString();
                return res;
            }
            catch (Exception exInn)
            {
                return "Failed to get exception Message. Inner ex:" + exInn.Message;
            }
        }

        public static string GetExceptionMessage(Exception ex)
        {
            try
            {
                return GetExceptionMessage(ex, "\r\n");
            }
            catch (Exception exInn)
            {
                return "Failed to get exception Message. Inner ex:" + exInn.Message;
            }
        }

        /// <summary>
        /// Recurses once per inner exception and appends the delimiter before each one. For
        /// example, outer "A" wrapping "B" with delimiter "; " gives "A; B". Full-trace mode always
        /// uses "\r\n". A null exception throws here, and the public caller turns that into its
        /// fallback text.
        /// </summary>
        private static void GetExceptionMessageInner(Exception ex, StringBuilder sb, bool messageOnly, string messageDelimiter)
        {
            if (!messageOnly)
            {
                sb.Append("\r\n--------------Message-----------------\r\n" + ex.Message);
                sb.Append("\r\n--------------Ex type-----------------\r\n" + ex.GetType().ToString());
                sb.Append("\r\n\r\n--------------StackTrace--------------\r\n" + ex.StackTrace);
            }
            else
            {
                sb.Append(ex.Message);
            }

            if (ex.InnerException != null)
            {
                sb.Append(messageDelimiter);
                GetExceptionMessageInner(ex.InnerException, sb, messageOnly, messageDelimiter);
            }
        }
    }
}
