using Prism.Services.Dialogs;
using System.Windows;

namespace BELTATRO.App.Views
{
    /// <summary>
    /// Dialog window "InformDialogWindow" for messages and confirmations.
    /// </summary>
    public partial class InformDialogWindow : Window, IDialogWindow
    {
        public InformDialogWindow()
        {
            InitializeComponent();
        }

        public IDialogResult Result { get; set; }
    }
}
