/*
 * Enumerations for image metadata values: color representation, yes/no flags, exposure mode and
 * flash state.
 */
using System.Windows.Threading;
using Melralor.Public.Settings;
using System.Xml.Serialization;
using Melralor.Public.ContainerDomain;
using System.Windows;
using Melralor.Public.Common;
using Melralor.Public.Threading;

namespace Melralor.Public.FileDomain
{
    public enum ColorRepresentation { sRGB, Uncalibrated }
    public enum BooleanEnum { yes, no }
    /// <summary>
    /// Unknown is set to 0, the value Manual gets implicitly, so the two members are equal and a
    /// default ExposureMode matches both.
    /// </summary>
    public enum ExposureMode { Manual, NormalProgram, AperturePriority, ShutterPriority, LowSpeedMode, HighSpeedMode, PortraitMode, LandscapeMode, Unknown=0 }
    public enum FlashMode { FlashFired, FlashDidNotFire }
}
