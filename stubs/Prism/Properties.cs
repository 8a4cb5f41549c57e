// Stand-in for the xmlns mapping of Prism's WPF assembly: the xaml of this program writes
// xmlns:prism="http://prismlibrary.com/" and uses PrismApplication, RegionManager and ViewModelLocator.
using System.Windows.Markup;

[assembly: XmlnsPrefix("http://prismlibrary.com/", "prism")]
[assembly: XmlnsDefinition("http://prismlibrary.com/", "Prism.Mvvm")]
[assembly: XmlnsDefinition("http://prismlibrary.com/", "Prism.Regions")]
[assembly: XmlnsDefinition("http://prismlibrary.com/", "Prism.Services.Dialogs")]
[assembly: XmlnsDefinition("http://prismlibrary.com/", "Prism.Unity")]
