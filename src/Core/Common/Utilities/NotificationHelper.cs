using System;
using System.Collections.Generic;
using System.Linq;
using IXVEVO.UnifiedLogin.Storage;

namespace IXVEVO.Omen.Core.Common.Utilities
{
    /// <summary>
    /// Reads the app's notification settings.
    /// </summary>
    public class NotificationHelper
    {
        /// <summary>
        /// Key of the categories that the user blocked, one category a line.
        /// </summary>
        public const string BlockedCategoriesKey = "Notifications.BlockedCategories";

        /// <summary>
        /// The categories that the user blocked; empty when none.
        /// </summary>
        public List<string> GetBlockedNotificationCategories()
        {
            return CommonStore.Read(BlockedCategoriesKey).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).ToList();
        }
    }
}
