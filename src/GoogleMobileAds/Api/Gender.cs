#region

using System;

#endregion

namespace GoogleMobileAds.Api
{
    // Enum containing the possible Gender values.
    public enum Gender
    {
        /// <summary>
        /// Unknown comes first, so it is the default value (0).
        /// </summary>
        Unknown,
        Male,
        Female
    }
}
