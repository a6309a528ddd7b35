using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace PelteDex.PluginSettings.Core.Models
{
    /// <summary>
    /// Base implementation of ISettingModel providing common functionality
    /// </summary>
    public abstract class SettingModelBase : ISettingModel, INotifyPropertyChanged
    {
        private bool _hasChanges = false;
        private bool _isValid = true;

        /// <summary>
        /// Gets the name of this setting category
        /// </summary>
        public abstract string SettingName { get; }

        /// <summary>
        /// Gets whether the model has unsaved changes
        /// </summary>
        public bool HasChanges 
        { 
            get => _hasChanges;
            protected set
            {
                if (_hasChanges != value)
                {
                    _hasChanges = value;
                    OnPropertyChanged(nameof(HasChanges));
                }
            }
        }

        /// <summary>
        /// Gets whether the current settings are valid
        /// </summary>
        public bool IsValid 
        { 
            get => _isValid;
            protected set
            {
                if (_isValid != value)
                {
                    _isValid = value;
                    OnPropertyChanged(nameof(IsValid));
                }
            }
        }

        /// <summary>
        /// Event raised when a property value changes
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Event raised when something in the model is changed
        /// </summary>
        public event EventHandler SettingChanged;

        /// <summary>
        /// Saves the current settings to storage
        /// </summary>
        public abstract void Save();

        /// <summary>
        /// Loads settings from storage
        /// </summary>
        public abstract void Load();

        /// <summary>
        /// Resets settings to default values
        /// </summary>
        public abstract void Reset();

        /// <summary>
        /// Raises the PropertyChanged event
        /// </summary>
        /// <param name="propertyName">Name of the changed property</param>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Listeners hear the property change before HasChanges flips and before SettingChanged
            // fires.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

            // Mark as changed if not already
            if (propertyName != nameof(HasChanges) && propertyName != nameof(IsValid))
            {
                HasChanges = true;
                SettingChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Sets a property value and raises PropertyChanged if the value changed
        /// </summary>
        /// <typeparam name="T">Type of the property</typeparam>
        /// <param name="field">Reference to the backing field</param>
        /// <param name="value">New value</param>
        /// <param name="propertyName">Name of the property</param>
        /// <returns>True if the value was changed</returns>
        protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            // Object.Equals boxes value types and treats two nulls as equal, so assigning the same
            // value raises nothing and leaves HasChanges untouched.
            if (Equals(field, value))
                return false;

            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        /// <summary>
        /// Marks the model as having no unsaved changes
        /// </summary>
        protected void MarkAsUnchanged()
        {
            // Only clears the flag; the PropertyChanged raised for HasChanges does not fire
            // SettingChanged.
            HasChanges = false;
        }

        /// <summary>
        /// Validates the current settings and updates IsValid
        /// </summary>
        protected virtual void ValidateSettings()
        {
            // The message is dropped here; callers that need it use IsValidWithMessage, which does
            // not update IsValid.
            IsValid = PerformValidation(out string validationMessage);
        }

        /// <summary>
        /// Validates the current settings and returns detailed validation result
        /// </summary>
        /// <param name="validationMessage">Validation message if invalid</param>
        /// <returns>True if valid, false if invalid</returns>
        public bool IsValidWithMessage(out string validationMessage)
        {
            return PerformValidation(out validationMessage);
        }

        /// <summary>
        /// Performs validation of the current settings (simple version)
        /// Override in derived classes for complex validation
        /// </summary>
        /// <returns>True if valid, false if invalid</returns>
        protected virtual bool PerformValidation()
        {
            // Routes to the out overload, so derived classes that override only that overload
            // still get the parameterless form.
            return PerformValidation(out _);
        }

        /// <summary>
        /// Performs validation of the current settings with detailed message
        /// Override in derived classes for complex validation with specific error messages
        /// </summary>
        /// <param name="validationMessage">Detailed validation message if invalid</param>
        /// <returns>True if valid, false if invalid</returns>
        protected virtual bool PerformValidation(out string validationMessage)
        {
            validationMessage = string.Empty;
            return true;
        }
    }
}
