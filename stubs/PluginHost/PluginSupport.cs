// Stand-in for the host program's support library: the property-change base of view models, a
// command from a delegate, the device states and the plugin variables that fill <Name> in a text.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;

namespace PluginSupport.ViewModels
{
    public class NotifyPropertyChangedBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

namespace PluginSupport.Commands
{
    public class RelayCommand<T> : ICommand
    {
        private readonly Action<T> _execute;
        private readonly Predicate<T> _canExecute;

        public RelayCommand(Action<T> execute, Predicate<T> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return _canExecute == null || _canExecute(Cast(parameter));
        }

        public void Execute(object parameter)
        {
            _execute(Cast(parameter));
        }

        private static T Cast(object parameter)
        {
            return parameter is T ? (T)parameter : default(T);
        }
    }
}

namespace PluginSupport.Enums
{
    public enum DeviceStates : short
    {
        Offline
    }
}

namespace PluginSupport.PluginVariables
{
    public class PluginVariable
    {
        public PluginVariable(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }
        public string Value { get; private set; }

        public string Placeholder
        {
            get { return "<" + Name + ">"; }
        }

        /// <summary>
        /// The text with this variable's value in place of each &lt;Name&gt;.
        /// </summary>
        public string Parse(string text)
        {
            return text.Replace(Placeholder, Value);
        }
    }

    public static class PluginVariableExtensions
    {
        public static IEnumerable<PluginVariable> Convert(this Dictionary<string, string> pluginVariables)
        {
            return pluginVariables.Select(v => new PluginVariable(v.Key, v.Value));
        }

        /// <summary>
        /// The variables whose &lt;Name&gt; stands in the text.
        /// </summary>
        public static IEnumerable<PluginVariable> ExtractPluginVariablesFromMessage(this List<PluginVariable> pluginVariables, string text)
        {
            return pluginVariables.Where(v => text.Contains(v.Placeholder));
        }
    }
}
