/*
 * Severity levels for reported errors: information, warning and error.
 */
namespace Melralor.Public.Common
{
    public enum ErrorSeverity { INFORMATION, WARNING, ERROR }
}
