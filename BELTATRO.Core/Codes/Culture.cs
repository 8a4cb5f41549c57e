using System.Globalization;

namespace BELTATRO.Core.Codes
{
    /// <summary>
    /// The culture the program shows its texts in ("ko-KR", "en-US"); procedures receive it as
    /// @culture, and CultureCodes holds one code named after each culture.
    /// </summary>
    public static class Culture
    {
        public static string culture => CultureInfo.CurrentUICulture.Name;
    }
}
