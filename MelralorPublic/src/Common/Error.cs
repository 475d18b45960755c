/*
 * Holds an error's exception, severity and message; Message returns an explicitly set text first,
 * else text built from Exception, else null.
 */
using Melralor.Diagnostics;
using System;

namespace Melralor.Public.Common
{
	public class Error
	{
        private const char UP_ARROW = '↑';
        private string message = null;

        public Exception Exception { get; set; }
        public ErrorSeverity ErrorSeverity { get; set; }
        public string Message 
        {
            get
            { 
                if (message != null)
                {
                    return message;
                }

                if (Exception != null)
                {
                    // The separator passed is a newline, an up arrow and another newline.
                    return ExceptionMessageHelper.GetExceptionMessage(Exception, System.Environment.NewLine + UP_ARROW + System.Environment.NewLine);
                }

                return (null);
            }
            set { message = value; }
        }
	}
}
