using BELTATRO.Core.Events;
using Prism.Events;
using System.Windows;

namespace BELTATRO.App.Views
{
    /// <summary>
    /// Start window hosting the Login view: it closes with true when the login succeeds and with
    /// false when the user cancels.
    /// </summary>
    public partial class InitialScreen : Window
    {
        public InitialScreen(IEventAggregator eventAggregator)
        {
            InitializeComponent();
            eventAggregator.GetEvent<CustomWindowContinueEvent>().Subscribe(() => DialogResult = true);
            eventAggregator.GetEvent<CustomWindowCloseEvent>().Subscribe(() => DialogResult = false);
        }
    }
}
