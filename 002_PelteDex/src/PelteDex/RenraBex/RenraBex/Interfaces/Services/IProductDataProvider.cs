/*
 * Declares read-only access to browser state: online and local product lists, the online Config,
 * the current system, offline and discontinued flags, and Revit command data.
 */
using System.ComponentModel;
using Autodesk.Revit.UI;
using TelnoBex.Classes;

namespace PelteDex.RenraBex.RenraBex.Interfaces.Services
{
    /// <summary>
    /// Interface for providing product data and browser state
    /// </summary>
    public interface IProductDataProvider
    {
        BindingList<ProductNew> Products { get; }
        BindingList<ProductNew> LocalProducts { get; }
        Config OnlineConfig { get; }
        string CurrentSystem { get; }
        bool IsOfflineMode { get; }
        ExternalCommandData CommandData { get; }
        bool ShowDiscontinued { get; }
    }
}
