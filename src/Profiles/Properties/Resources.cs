using System.Resources;

namespace IXVEVO.Omen.Features.Services.Profiles.Module.Properties
{
    /// <summary>
    /// The Profiles module's strings that this module shows, read from Resources.resx beside this file.
    /// </summary>
    internal class Resources
    {
        private static readonly ResourceManager ResourceManager = new ResourceManager(typeof(Resources).FullName, typeof(Resources).Assembly);

        /// <summary>
        /// Looks up a localized string similar to Maximum 256 characters.
        /// </summary>
        internal static string ErrorTextNameTooLong => ResourceManager.GetString(nameof(ErrorTextNameTooLong));
    }
}
