using System;
using System.Globalization;
using System.Threading.Tasks;

namespace AsyncCommand
{
    /// <summary>
    /// An <see cref="IAsyncCommand"/> over a delegate that takes a parameter of type
    /// <typeparamref name="T"/>. A parameter given as text (as XAML gives it) is converted.
    /// </summary>
    public class AsyncRelayCommand<T> : AsyncRelayCommand
    {
        public AsyncRelayCommand(Func<T, Task> execute, Func<T, bool> canExecute = null)
            : base(p => execute(Convert(p)), canExecute == null ? (Func<object, bool>)null : p => canExecute(Convert(p)))
        {
        }

        private static T Convert(object parameter)
        {
            if (parameter is T value)
            {
                return value;
            }

            if (parameter == null)
            {
                return default(T);
            }

            return typeof(T).IsEnum
                ? (T)Enum.Parse(typeof(T), parameter.ToString())
                : (T)System.Convert.ChangeType(parameter, typeof(T), CultureInfo.InvariantCulture);
        }
    }
}
