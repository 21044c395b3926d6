/*
 * Holds the relative route used to request a language change.
 */
namespace admin_web.Client.Infrastructure.Routes
{
    public static class PreferencesEndpoints
    {
        public static string ChangeLanguage = "changeLanguage";
    }
}
