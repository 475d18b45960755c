namespace FacebookDataSource
{
    /// <summary>
    /// Ids of the messages FacebookDS hands back with a paste, so subscribers can tell them apart.
    /// </summary>
    internal static class SubscriberMsgGUID
    {
        public const string CANNOT_PASTE_FB_CNT = "784A133F-3DBE-4D17-9134-6523C710532F";

        public const string CANNOT_PASTE_NESTED_INTO_FB = "40940C31-F4B4-4B5E-919E-3347ADB3A9D3";
    }
}
