using System.Windows;

namespace BELTATRO.Core.Common.Utils
{
    /// <summary>
    /// Validation messages for ErrorMessageResourceType, taken from the application's string
    /// resources (Strings.xaml) so that they follow the program's language.
    /// </summary>
    public static class LocalizedErrorMessage
    {
        public static string RequiredPositivieNumber => (string)Application.Current.Resources["Validation.RequiredPositiveNumber"];
    }
}
