// Stands in for Prism (Prism.Core): Prism.Commands.DelegateCommand(<T>), only the members MideVo calls.
using System;
using System.Windows.Input;

namespace Prism.Commands
{
    /// <summary>
    /// A command that runs an action. It can always execute (no caller gives a condition).
    /// </summary>
    public class DelegateCommand : ICommand
    {
        private readonly Action _execute;

        public event EventHandler CanExecuteChanged;

        public DelegateCommand(Action executeMethod)
        {
            _execute = executeMethod ?? throw new ArgumentNullException(nameof(executeMethod));
        }

        public void Execute()
        {
            _execute();
        }

        public bool CanExecute()
        {
            return true;
        }

        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        void ICommand.Execute(object parameter) => Execute();

        bool ICommand.CanExecute(object parameter) => CanExecute();
    }

    /// <summary>
    /// A command that runs an action with a parameter; ICommand's parameter (a XAML CommandParameter,
    /// a bound item, an event's Item) is cast to T.
    /// </summary>
    public class DelegateCommand<T> : ICommand
    {
        private readonly Action<T> _execute;

        // never raised: the command can always execute
        public event EventHandler CanExecuteChanged { add { } remove { } }

        public DelegateCommand(Action<T> executeMethod)
        {
            _execute = executeMethod ?? throw new ArgumentNullException(nameof(executeMethod));
        }

        public void Execute(T parameter)
        {
            _execute(parameter);
        }

        public bool CanExecute(T parameter)
        {
            return true;
        }

        void ICommand.Execute(object parameter) => Execute((T)parameter);

        bool ICommand.CanExecute(object parameter) => true;
    }
}
