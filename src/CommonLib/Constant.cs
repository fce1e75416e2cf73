/*
 * Licence period lengths in days: 30 for trial, 365 for licensed.
 */
namespace CommonLib
{
    public static class Constant
    {
        /// <summary>Days.</summary>
        public const int TrialVersionDuration = 30;
        /// <summary>Days.</summary>
        public const int LicensedVersionDuration = 365;
    }
}
