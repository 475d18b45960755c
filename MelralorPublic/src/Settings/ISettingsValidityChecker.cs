#region Using Directives


#endregion

namespace Melralor.Public.Settings
{
    /// <summary>
    /// The Fix prefix means the checker may alter settings to reach a valid combination, not only
    /// report.
    /// </summary>
    public interface ISettingsValidityChecker
    {
        /// <summary>
        /// Mainly checks valid combinations of settings parameters.
        /// Does not implement user friendly checks for 0 - d value.
        /// </summary>
        bool FixSemanticValidity(ContainerSettings settings);
    }
}
