using PelteDex.PluginSettings.Core.Enums;

namespace PelteDex.PluginSettings.Core.Services;

/// <summary>
/// Информация о настройках проекта
/// </summary>
public class ProjectSettingsInfo
{
    /// <summary>
    /// Заголовок документа
    /// </summary>
    public string DocumentTitle { get; set; }

    /// <summary>
    /// Путь к документу
    /// </summary>
    public string DocumentPath { get; set; }

    /// <summary>
    /// Поддержк открытого документа.
    /// </summary>
    public bool HasActiveDocument { get; set; }

    /// <summary>
    /// Если в режиме чтения.
    /// </summary>
    public bool IsReadOnly { get; set; }

    /// <summary>
    /// Имеется пользовательские настройки.
    /// </summary>
    public bool HasCustomSettings { get; set; }

    /// <summary>
    /// Тип стандарта оформления.
    /// </summary>
    public DesignStandard DesignStandard { get; set; }

    /// <summary>
    /// Сообщение об ошибке
    /// </summary>
    public string ErrorMessage { get; set; }

    /// <summary>
    /// Строковое представление информации о проекте
    /// </summary>
    public override string ToString()
    {
        // DocumentPath and ErrorMessage are left out of this summary text.
        return $"Проект: {DocumentTitle}, Стандарт: {DesignStandard}, Настройки: {HasCustomSettings}, Только чтение: {IsReadOnly}";
    }
}
