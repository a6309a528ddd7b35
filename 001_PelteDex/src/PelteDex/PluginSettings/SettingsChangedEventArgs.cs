using System;

namespace PelteDex.PluginSettings
{
    /// <summary>
    /// Written from its callers (no copy was in the repo): the data of Settings.SettingChanged,
    /// naming the changed setting with its old and new value.
    /// </summary>
    public class SettingsChangedEventArgs : EventArgs
    {
        public string PropertyName { get; }
        public object OldValue { get; }
        public object NewValue { get; }

        public SettingsChangedEventArgs(string propertyName, object oldValue, object newValue)
        {
            PropertyName = propertyName;
            OldValue = oldValue;
            NewValue = newValue;
        }
    }
}
