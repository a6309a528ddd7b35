using System.ComponentModel;
using System.Runtime.CompilerServices;
using System;

namespace PelteDex.PluginSettings.Core.Models;

/// <summary>
/// Базовая модель данных для настроек плагина с поддержкой INotifyPropertyChanged
/// </summary>
public abstract class SettingModelBase : ISettingModel, INotifyPropertyChanged
{
    /// <summary>
    /// A new model starts unchanged and valid until a property is set or validation runs.
    /// </summary>
    private bool _hasChanges = false;
    private bool _isValid = true;

    /// <summary>
    /// Признак наличия несохраненных изменений
    /// </summary>
    public bool HasChanges
    {
        get => _hasChanges;
        protected set
        {
            // The equality guard stops repeated assignments from raising PropertyChanged again.
            if (_hasChanges != value)
            {
                _hasChanges = value;
                OnPropertyChanged(nameof(HasChanges));
            }
        }
    }

    /// <summary>
    /// Признак валидности модели данных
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
    /// Событие изменения свойства
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Событие изменения настройки
    /// </summary>
    public event EventHandler SettingChanged;

    /// <summary>
    /// Имя настройки/подсистемы для отображения в интерфейсе
    /// </summary>
    public abstract string SettingName { get; }

    /// <summary>
    /// Сохраняет настройки в текущий документ
    /// </summary>
    public abstract void Save();
        
    /// <summary>
    /// Загружает настройки из текущего документа
    /// </summary>
    public abstract void Load();
        
    /// <summary>
    /// Сбрасывает настройки к значениям по умолчанию
    /// </summary>
    public abstract void Reset();

    #region INotifyPropertyChanged Implementation

    /// <summary>
    /// Вызывает событие изменения свойства
    /// </summary>
    /// <param name="propertyName">Имя изменившегося свойства</param>
    protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        // Listeners are told first; the HasChanges update below may then raise a second
        // PropertyChanged for HasChanges itself.
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            
        // Обновляем признак изменений при любом изменении свойства
        if (propertyName != nameof(HasChanges) && propertyName != nameof(IsValid))
        {
            // Skipping HasChanges and IsValid here prevents endless recursion, since setting
            // HasChanges calls OnPropertyChanged again, and keeps a validation result from
            // counting as a user edit.
            HasChanges = true;
            SettingChanged?.Invoke(this, EventArgs.Empty);
        }
    }
        
    /// <summary>
    /// Устанавливает значение свойства и вызывает событие изменения
    /// </summary>
    /// <typeparam name="T">Тип значения свойства</typeparam>
    /// <param name="field">Ссылка на поле, хранящее значение</param>
    /// <param name="value">Новое значение</param>
    /// <param name="propertyName">Имя свойства</param>
    /// <returns>True, если значение было изменено; иначе false</returns>
    protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
    {
        // Uses object.Equals, so value types are boxed and a null field compared with a null value
        // counts as unchanged.
        if (Equals(field, value))
            return false;

        field = value;
        OnPropertyChanged(propertyName);
        return true;
    }

    /// <summary>
    /// Помечает модель как сохраненную
    /// </summary>
    protected void MarkAsUnchanged()
    {
        // Derived classes call this after Save or Load; it raises PropertyChanged only if
        // HasChanges was true.
        HasChanges = false;
    }
    #endregion
        
    #region Validation

    /// <summary>
    /// Выполняет валидацию данных
    /// </summary>
    protected virtual void ValidateSettings()
    {
        // Выполняем валидацию и получаем сообщение об ошибке (если есть)
        string validationMessage;
        // The message is discarded here; callers that need it use IsValidWithMessage.
        IsValid = PerformValidation(out validationMessage);
    }
        
    /// <summary>
    /// Метод для детальной валидации с сообщением об ошибке
    /// </summary>
    /// <param name="validationMessage">Сообщение об ошибке валидации</param>
    /// <returns>True, если данные валидны; иначе false</returns>
    public bool IsValidWithMessage(out string validationMessage)
    {
        // Runs validation without updating IsValid, so the property can lag until ValidateSettings
        // is called.
        return PerformValidation(out validationMessage);
    }
    
    /// <summary>
    /// Выполняет проверку валидности данных (без сообщения об ошибке)
    /// </summary>
    /// <returns>True, если данные валидны; иначе false</returns>
    protected virtual bool PerformValidation()
    {
        string dummyMessage;
        return PerformValidation(out dummyMessage);
    }
    
    /// <summary>
    /// Выполняет проверку валидности данных с получением сообщения об ошибке
    /// </summary>
    /// <param name="validationMessage">Сообщение об ошибке валидации</param>
    /// <returns>True, если данные валидны; иначе false</returns>
    protected virtual bool PerformValidation(out string validationMessage)
    {
        // По умолчанию считаем, что данные валидны
        // Переопределяйте этот метод в производных классах для реализации конкретной валидации
        validationMessage = string.Empty;
        // The base class always reports valid with an empty message.
        return true;
    }
    #endregion
}
