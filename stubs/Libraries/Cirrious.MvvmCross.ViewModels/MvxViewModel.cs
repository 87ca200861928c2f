// Stand-in for MvvmCross 3 view models (Cirrious.MvvmCross.ViewModels): MvxViewModel with property
// change, ShowViewModel and Close handed to hooks that the Android side sets (the device opens the view made
// for the view model, or finishes the one showing it), and MvxCommand / MvxCommand<T> / IMvxCommand.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq.Expressions;
using System.Windows.Input;

namespace Cirrious.MvvmCross.ViewModels
{
    public class MvxNotifyPropertyChanged : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged<T>(Expression<Func<T>> property)
        {
            var body = property.Body as MemberExpression ?? (property.Body as UnaryExpression)?.Operand as MemberExpression;
            if (body == null)
                throw new ArgumentException("Not a property expression: " + property, nameof(property));
            RaisePropertyChanged(body.Member.Name);
        }

        /// <summary>
        /// Raises PropertyChanged at once on the calling thread, while MvvmCross by default
        /// marshals it to the UI thread.
        /// </summary>
        protected void RaisePropertyChanged(string whichProperty)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(whichProperty));
        }

        public void RaiseAllPropertiesChanged()
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
        }
    }

    /// <summary>A request to show the view of a view model, with its parameters as strings by name.</summary>
    public class MvxViewModelRequest
    {
        public MvxViewModelRequest(Type viewModelType, object parameterValuesObject)
        {
            ViewModelType = viewModelType;
            ParameterValuesObject = parameterValuesObject;
            ParameterValues = new Dictionary<string, string>();
            if (parameterValuesObject == null)
                return;
            foreach (var property in parameterValuesObject.GetType().GetProperties())
            {
                if (property.CanRead && property.GetIndexParameters().Length == 0)
                    ParameterValues[property.Name] = Convert.ToString(property.GetValue(parameterValuesObject), CultureInfo.InvariantCulture);
            }
        }

        public Type ViewModelType { get; }

        public object ParameterValuesObject { get; }

        public IDictionary<string, string> ParameterValues { get; }
    }

    public abstract class MvxViewModel : MvxNotifyPropertyChanged
    {
        /// <summary>Set by the Android side: opens the view made for the requested view model.</summary>
        public static Func<MvxViewModelRequest, bool> ShowViewModelHook { get; set; }

        /// <summary>Set by the Android side: closes the view showing the given view model.</summary>
        public static Func<MvxViewModel, bool> CloseHook { get; set; }

        protected bool Close(MvxViewModel viewModel)
        {
            return CloseHook != null && CloseHook(viewModel);
        }

        protected bool ShowViewModel<TViewModel>(object parameterValuesObject = null) where TViewModel : MvxViewModel
        {
            return ShowViewModel(typeof(TViewModel), parameterValuesObject);
        }

        protected bool ShowViewModel(Type viewModelType, object parameterValuesObject = null)
        {
            var hook = ShowViewModelHook;
            if (hook == null)
                throw new InvalidOperationException("No view presenter set to show " + viewModelType.Name);
            return hook(new MvxViewModelRequest(viewModelType, parameterValuesObject));
        }
    }

    public interface IMvxCommand : ICommand
    {
    }

    public class MvxCommand : IMvxCommand
    {
        readonly Action execute;
        readonly Func<bool> canExecute;

        public MvxCommand(Action execute, Func<bool> canExecute = null)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        /// <summary>
        /// Never raised: unlike MvvmCross's MvxCommand, this stub has no RaiseCanExecuteChanged, so
        /// bound views do not learn when canExecute changes.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) => canExecute == null || canExecute();

        public void Execute(object parameter)
        {
            if (CanExecute(parameter))
                execute();
        }

    }

    public class MvxCommand<T> : IMvxCommand
    {
        readonly Action<T> execute;
        readonly Func<T, bool> canExecute;

        public MvxCommand(Action<T> execute, Func<T, bool> canExecute = null)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        /// <summary>
        /// Never raised either, as this generic command also lacks RaiseCanExecuteChanged.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) => canExecute == null || canExecute(Cast(parameter));

        public void Execute(object parameter)
        {
            if (CanExecute(parameter))
                execute(Cast(parameter));
        }

        static T Cast(object parameter) => parameter == null ? default(T) : (T)parameter;
    }
}
