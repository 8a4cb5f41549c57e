using Prism.Services.Dialogs;
using System.Windows;

namespace BELTATRO.App.Views
{
    /// <summary>
    /// Dialog window "CustomDialogWindow" for the detail and lookup dialogs.
    /// </summary>
    public partial class CustomDialogWindow : Window, IDialogWindow
    {
        public CustomDialogWindow()
        {
            InitializeComponent();
        }

        public IDialogResult Result { get; set; }
    }
}
