/*
 * Bindable base for tab view models holding a title and an IsStatic flag, each setter raising
 * PropertyChanged only when the value changes.
 */
using Prism.Mvvm;

namespace BELTATRO.Core.Classes
{
    public class TabItemViewModelBase : BindableBase
    {
        private string _title;
        public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }

        private bool _isStatic;
        public bool IsStatic
        {
            get { return _isStatic; }
            set { SetProperty(ref _isStatic, value); }
        }
    }
}
