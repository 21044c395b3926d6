/*
 * Mutable UI preference record holding theme, text direction, drawer state, color and language.
 */
using admin_web.Shared.Constants.Localization;
using admin_web.Shared.Settings;
using System.Linq;

namespace admin_web.Client.Infrastructure.Settings
{
    public record ClientPreference : IPreference
    {
        public bool IsDarkMode { get; set; }

        public bool IsRTL { get; set; }

        public bool IsDrawerOpen { get; set; }

        public string PrimaryColor { get; set; }

        public string LanguageCode { get; set; }

        public ClientPreference()
        {
            // Uses the code of the first supported language, and falls back to en-US when the list
            // is empty, its first entry is null, or that entry's code is null.
            LanguageCode = LocalizationConstants.SupportedLanguages.FirstOrDefault()?.Code ?? "en-US";
        }
    }
}
