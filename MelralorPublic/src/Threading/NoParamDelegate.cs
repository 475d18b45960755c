/*
 * Internal delegate type for any method that takes no arguments and returns void.
 */
#region Using Directives


#endregion

namespace Melralor.Public.Threading
{
    internal delegate void NoParamDelegate();
}
