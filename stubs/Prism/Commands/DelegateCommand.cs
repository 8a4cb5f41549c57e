// Stand-in for Prism's DelegateCommand and DelegateCommand<T> (Prism.Commands): ICommands that call a delegate.
using System;
using System.Windows.Input;

namespace Prism.Commands
{
    /// <summary>A command without parameter; it can always execute.</summary>
    public class DelegateCommand : ICommand
    {
        private readonly Action _execute;

        public DelegateCommand(Action executeMethod)
        {
            _execute = executeMethod ?? throw new ArgumentNullException(nameof(executeMethod));
        }

        public event EventHandler CanExecuteChanged;

        public void Execute() => _execute();

        bool ICommand.CanExecute(object parameter) => true;

        void ICommand.Execute(object parameter) => _execute();
    }

    /// <summary>A command that passes its parameter, cast to T, to the delegate; it can always execute.</summary>
    public class DelegateCommand<T> : ICommand
    {
        private readonly Action<T> _execute;

        public DelegateCommand(Action<T> executeMethod)
        {
            _execute = executeMethod ?? throw new ArgumentNullException(nameof(executeMethod));
        }

        public event EventHandler CanExecuteChanged;

        public void Execute(T parameter) => _execute(parameter);

        bool ICommand.CanExecute(object parameter) => true;

        void ICommand.Execute(object parameter) => _execute((T)parameter);
    }
}
