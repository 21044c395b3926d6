/*
 * Lists the two culture codes offered, Korean first and then US English, each wrapped in a
 * LanguageCode that holds only its code.
 */
namespace admin_web.Shared.Constants.Localization
{
    public static class LocalizationConstants
    {
        public static readonly LanguageCode[] SupportedLanguages =
        {
            new LanguageCode { Code = "ko-KR" },
            new LanguageCode { Code = "en-US" }
        };
    }

    public class LanguageCode
    {
        public string Code { get; set; }
    }
}
