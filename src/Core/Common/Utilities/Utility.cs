using System;
using IXVEVO.UnifiedLogin.Storage;

namespace IXVEVO.Omen.Core.Common.Utilities
{
    /// <summary>
    /// Checks of the user's agreements.
    /// </summary>
    public static class Utility
    {
        /// <summary>
        /// Whether the store records an accepted EULA.
        /// </summary>
        public static bool HasUserAcceptedAnyCurrentEula()
        {
            return string.Equals(CommonStore.Read("EulaAccepted"), bool.TrueString, StringComparison.OrdinalIgnoreCase);
        }
    }
}
