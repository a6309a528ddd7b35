using Autodesk.Revit.DB;

namespace PelteDex.PluginSettings.Core.Services;

/// <summary>
/// Аргументы события изменения активного документа
/// </summary>
public class DocumentChangedEventArgs : System.EventArgs
{
    /// <summary>
    /// Идентификатор предыдущего документа
    /// </summary>
    public string PreviousDocumentId { get; set; }

    /// <summary>
    /// Текущий документ
    /// </summary>
    public Document CurrentDocument { get; set; }

    /// <summary>
    /// Идентификатор текущего документа
    /// </summary>
    public string CurrentDocumentId { get; set; }
}
