using System;
using PelteDex.PluginSettings.Models;

namespace PelteDex.PluginSettings.Core.Services;

/// <summary>
/// Аргументы события сохранения настроек проекта
/// </summary>
public class ProjectSettingsSavedEventArgs : EventArgs
{
    /// <summary>
    /// Заголовок документа где были сохранены настройки
    /// </summary>
    public string DocumentTitle { get; }

    /// <summary>
    /// Путь к документу где были сохранены настройки
    /// </summary>
    public string DocumentPath { get; }

    /// <summary>
    /// JSON представление сохраненных настроек
    /// </summary>
    public string SettingsJson { get; }

    /// <summary>
    /// Объект настроек проекта
    /// </summary>
    public ProjectSettingsData SettingsData { get; }

    /// <summary>
    /// Конструктор аргументов события
    /// </summary>
    /// <param name="documentTitle">Заголовок документа</param>
    /// <param name="documentPath">Путь к документу</param>
    /// <param name="settingsJson">JSON представление настроек</param>
    /// <param name="settingsData">Объект настроек</param>
    public ProjectSettingsSavedEventArgs(string documentTitle, string documentPath, string settingsJson, ProjectSettingsData settingsData)
    {
        // A null title is replaced with the same placeholder that GetDocumentDisplayName uses, so
        // handlers always receive a title. The path, JSON and data are stored as given and may be
        // null.
        DocumentTitle = documentTitle ?? "Безымянный документ";
        DocumentPath = documentPath;
        SettingsJson = settingsJson;
        SettingsData = settingsData;
    }
}
