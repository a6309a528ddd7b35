using System;
using PelteDex.PluginSettings.Core.Enums;
using PelteDex.PluginSettings.Models;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace PelteDex.PluginSettings.Core.Services;

/// <summary>
/// Сервис для работы с контекстом документа - управление и синхронизация настроек конкретного .rvt файла
/// </summary>
public static class DocumentContextService
{
    /// <summary>
    /// Идентификатор последнего проверенного документа
    /// </summary>
    private static string _lastCheckedDocumentId;

    /// <summary>
    /// Событие изменения активного документа
    /// </summary>
    public static event EventHandler<DocumentChangedEventArgs> DocumentChanged;

    #region DesignStandard Management

    /// <summary>
    /// Получает стандарт оформления из документа
    /// </summary>
    /// <param name="doc">Документ Revit</param>
    /// <returns>Стандарт оформления из настроек документа или значение по умолчанию</returns>
    public static DesignStandard GetDesignStandard(Document doc)
    {
        // Runs before the null check, but it ignores null or invalid documents itself, so only a
        // live document can raise DocumentChanged.
        CheckAndHandleDocumentChange(doc);

        // A missing or closed document yields DoriLegacy, while a load failure below yields Dori;
        // callers see different defaults for the two cases.
        if (doc == null || !doc.IsValidObject)
            return DesignStandard.DoriLegacy;

        try
        {
            var projectSettings = SettingsStorage.LoadSettings(doc);
            return projectSettings.GetDesignStandardEnum();
        }
        catch (Exception)
        {
            return DesignStandard.Dori;
        }
    }

    /// <summary>
    /// Устанавливает стандарт оформления в документ
    /// </summary>
    /// <param name="commandData">Данные команды Revit</param>
    /// <param name="standard">Новый стандарт оформления</param>
    public static void SetDesignStandard(ExternalCommandData commandData, DesignStandard standard)
    {
        var document = GetActiveDocument(commandData);
        CheckAndHandleDocumentChange(document);

        if (document == null || document.IsReadOnly)
            return;

        try
        {
            // The old value is read before saving so the change event fires only when the standard
            // really differs.
            var oldStandard = GetDesignStandard(document);

            var projectSettings = SettingsStorage.LoadSettings(document);
            projectSettings.SetDesignStandardEnum(standard);
            // SaveSettings is called with the document; whether a transaction is needed is left to
            // the storage code.
            SettingsStorage.SaveSettings(document, projectSettings);

            if (oldStandard != standard)
            {
                Settings.OnProjectSettingChanged(
                    nameof(Settings.DesignStandard),
                    oldStandard,
                    standard,
                    document.Title,
                    document.PathName);
            }
        }
        catch (Exception)
        {
            // Rethrowing with a bare throw keeps the original stack trace.
            throw;
        }
    }
    #endregion

    #region Project Settings Information

    /// <summary>
    /// Проверяет наличие настроек проекта в документе
    /// </summary>
    /// <param name="commandData">Данные команды</param>
    /// <returns>True, если настройки существуют</returns>
    public static bool HasProjectSettings(ExternalCommandData commandData)
    {
        var document = GetActiveDocument(commandData);
        if (document == null)
            return false;

        try
        {
            var jsonSettings = SettingsStorage.ReadSettingsJson(document);
            // An empty object string counts as no settings, so a stored empty object reports
            // false.
            return !string.IsNullOrEmpty(jsonSettings) && jsonSettings != "{}";
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// Получает информацию о настройках проекта
    /// </summary>
    /// <param name="commandData">Данные команды</param>
    /// <returns>Информация о настройках проекта</returns>
    public static ProjectSettingsInfo GetProjectSettingsInfo(ExternalCommandData commandData)
    {
        var document = GetActiveDocument(commandData);
        
        // Defaults describe the no-document case and stay in place if any step below throws.
        var info = new ProjectSettingsInfo
        {
            DocumentTitle = GetDocumentDisplayName(document),
            HasActiveDocument = document != null,
            IsReadOnly = IsDocumentReadOnly(document),
            HasCustomSettings = false,
            DesignStandard = DesignStandard.Dori
        };

        if (document != null)
        {
            try
            {
                info.HasCustomSettings = HasProjectSettings(commandData);
                // Reads the active document again from commandData rather than reusing the local
                // document variable.
                info.DesignStandard = GetDesignStandard(commandData?.Application?.ActiveUIDocument?.Document);
                info.DocumentPath = document.PathName ?? "";
            }
            catch (Exception ex)
            {
                // Only the message is kept; fields set before the failure keep their new values.
                info.ErrorMessage = ex.Message;
            }
        }

        return info;
    }

    #endregion

    #region Helper Methods

    /// <summary>
    /// Получает активный документ
    /// </summary>
    /// <param name="commandData">Данные команды</param>
    /// <returns>Активный документ или null</returns>
    public static Document GetActiveDocument(ExternalCommandData commandData)
    {
        return commandData?.Application?.ActiveUIDocument?.Document;
    }

    /// <summary>
    /// Проверяет, есть ли активный документ
    /// </summary>
    /// <param name="commandData">Данные команды</param>
    /// <returns>True, если документ активен</returns>
    public static bool HasActiveDocument(ExternalCommandData commandData)
    {
        return GetActiveDocument(commandData) != null;
    }

    /// <summary>
    /// Проверяет, доступен ли документ только для чтения
    /// </summary>
    /// <param name="document">Документ Revit</param>
    /// <returns>True, если документ только для чтения</returns>
    public static bool IsDocumentReadOnly(Document document)
    {
        return document?.IsReadOnly ?? false;
    }

    /// <summary>
    /// Получает отображаемое имя документа
    /// </summary>
    /// <param name="document">Документ Revit</param>
    /// <returns>Имя документа для отображения</returns>
    public static string GetDocumentDisplayName(Document document)
    {
        // These fallback texts are shown to the user in Russian.
        if (document == null)
            return "Нет активного документа";
        
        return string.IsNullOrEmpty(document.Title) ? "Безымянный документ" : document.Title;
    }
    
    /// <summary>
    /// Проверяет и обрабатывает изменение документа
    /// </summary>
    /// <param name="document">Текущий документ</param>
    private static void CheckAndHandleDocumentChange(Document document)
    {
        if (document == null || !document.IsValidObject)
            return;

        // The hash code of the document object serves as its identity, so two documents with equal
        // hashes would not be told apart. The null fallback cannot be reached after the guard
        // above.
        var currentDocumentId = document?.GetHashCode().ToString() ?? "null";
        if (_lastCheckedDocumentId != currentDocumentId)
        {
            var previousDocumentId = _lastCheckedDocumentId;
            // The stored id is updated before the event is raised, so a handler that calls back
            // into this service does not see the same change twice.
            _lastCheckedDocumentId = currentDocumentId;

            // Raised with a null sender because the service is static; the first document seen
            // gives a null PreviousDocumentId.
            DocumentChanged?.Invoke(null, new DocumentChangedEventArgs
            {
                PreviousDocumentId = previousDocumentId,
                CurrentDocument = document,
                CurrentDocumentId = currentDocumentId
            });
        }
    }
    #endregion
}
