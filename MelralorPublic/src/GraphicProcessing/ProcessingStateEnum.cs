/*
 * The explicit values 0 to 3 keep each state's number fixed if members are reordered.
 */
#region Using Directives


#endregion

namespace Melralor.Public.GraphicProcessing
{
    public enum ProcessingStateEnum
    {
        NOT_STARTED = 0,
        EXECUTING = 1,
        COMPLETED_SUCCESS = 2,
        COMPLETED_FAILURE = 3
    }
}
