using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

namespace IXVEVO.Omen.Core.Analytics
{
    /// <summary>
    /// Region checks of the program.
    /// </summary>
    public static class Analytics
    {
        private static readonly string[] EmbargoedCountryCodes = { "CU", "IR", "KP", "SY" };

        /// <summary>
        /// Whether the machine's region is one of the embargoed countries.
        /// </summary>
        public static Task<bool> IsEmbargoAsync()
        {
            return Task.Run(() => EmbargoedCountryCodes.Contains(RegionInfo.CurrentRegion.TwoLetterISORegionName));
        }
    }
}
