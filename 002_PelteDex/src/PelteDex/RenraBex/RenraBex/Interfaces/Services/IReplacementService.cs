/*
 * Declares product replacement. ProcessReplacementSelection returns a nullable (product, string)
 * pair and takes a ref errors list. Helpers show a symbol dialog and read symbol names from a
 * family file.
 */
using System.Collections.Generic;
using System.ComponentModel;
using TelnoBex.Classes;
using DevExpress.XtraGrid.Views.WinExplorer;

namespace PelteDex.RenraBex.RenraBex.Interfaces.Services
{
    /// <summary>
    /// Interface for replacing products with other products
    /// </summary>
    public interface IReplacementService
    {
        (ProductNew, string)? ProcessReplacementSelection(BindingList<ProductNew> selectedProducts, WinExplorerView winExplorerView, string localFolder, bool offlineMode, ref List<string> errors);
        string ShowSymbolSelectionDialog(List<string> symbolNames, string productName);
        List<string> LoadSymbolNamesFromFile(string familyPath);
    }
}
