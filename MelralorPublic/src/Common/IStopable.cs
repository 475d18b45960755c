/*
 * A settable StopFlag that tells a running operation it should stop.
 */
namespace Melralor.Public.Common 
{
    public interface IStopable
    {
        bool StopFlag { get; set; }
    }  
}
