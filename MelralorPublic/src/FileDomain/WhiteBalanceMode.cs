/*
 * Lists twelve white balance modes, implicitly numbered from 0 (Daylight) to 11 (Unknown).
 */
#region Using Directives



#endregion

namespace Melralor.Public.FileDomain
{
    public enum WhiteBalanceMode
    {
        Daylight,
        Fluorescent,
        Tungsten,
        Flash,
        StandardLightA,
        StandardLightB,
        StandardLightC,
        D55,
        D65,
        D75,
        Other,
        Unknown
    }
}
