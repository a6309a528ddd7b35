using System;
using PelteDex.PluginSettings.Views.Base;

namespace PelteDex.PluginSettings.Core.Managers;

/// <summary>
/// Аргументы события смены представления с настройкой
/// </summary>
public class ViewChangedEventArgs : EventArgs
{
    /// <summary>
    /// Предыдущее представление
    /// </summary>
    public ISettingView PreviousView { get; private set; }
        
    /// <summary>
    /// Текущее представление
    /// </summary>
    public ISettingView CurrentView { get; private set; }

    /// <summary>
    /// Инициализирует новый экземпляр аргументов события смены представления
    /// </summary>
    /// <param name="previousView">Предыдущее представление</param>
    /// <param name="currentView">Текущее представление</param>
    public ViewChangedEventArgs(ISettingView previousView, ISettingView currentView)
    {
        // Either view may be null, for example when no view was shown before; the constructor does
        // not check them.
        PreviousView = previousView;
        CurrentView = currentView;
    }
}
