/*
 * Result of a data-source paste: file written, name conflict, or error.
 */
namespace Melralor.Public.DataSource
{
    public enum DSWriteResultEnum { FILE_WRITEN, FILE_CONFLICT, ERROR }  
}
