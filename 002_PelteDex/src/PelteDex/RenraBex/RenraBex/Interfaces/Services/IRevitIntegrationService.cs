/*
 * Declares the Revit side of the browser. It loads families and symbols from file paths and finds
 * symbols by family and symbol name. It places one or many family instances and updates a
 * product's family to a replacement. It also checks element visibility in a view and reacts to
 * document closing. Several members pass state back through ref or out, such as picked and insert
 * points, a placement count, window state and an errors list.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI;
using TelnoBex.Classes;
using Form = System.Windows.Forms.Form;
using FormWindowState = System.Windows.Forms.FormWindowState;

namespace PelteDex.RenraBex.RenraBex.Interfaces.Services
{
    /// <summary>
    /// Interface for loading and placing product families in the model
    /// </summary>
    public interface IRevitIntegrationService
    {
        bool HandleFamilyLoading(UIApplication app, List<ProductNew> products);
        bool IsElementVisible(Element element, View view);
        Family LoadFamily(Document document, string familyPath, bool overwriteParameters = false);
        FamilySymbol GetFamilySymbolByName(Document document, string familyName, string symbolName);
        FamilyInstance PlaceFamilyInstance(Document document, FamilySymbol symbol, XYZ point, View view);
        void HandleDocumentClosingWhileCommandActive(object sender, DocumentClosingEventArgs e);
        bool UpdateProductFamily(Document document, ProductNew currentProduct, ProductNew replacementProduct, string replacementSymbol);
        Dictionary<string, object> GetProductFamilyStatistics(Document document);
        void HandleFamilyLoadingComplete(ExternalCommandData commandData, BindingList<ProductNew> selectedProducts, Method method, bool showTypeDialog, bool offlineMode, string localFolder, out List<string> errors);
        bool IsHiddenElementOrCategory(Element element, View view);
        void HandleDocumentClosing(ExternalCommandData commandData, DocumentClosingEventArgs e, Form parentForm);
        /// <summary>
        /// Uses the Try pattern shape: a bool result, with the symbol in an out parameter.
        /// </summary>
        bool LoadFamilySymbol(Document document, string familyPath, string symbolName, out FamilySymbol familySymbol);
        List<string> GetSymbolNamesFromFile(string familyPath);
        void PlaceElementType(ExternalCommandData commandData, ElementType elementType, ProductNew product, ref FormWindowState windowState, ref bool isPlacing);
        /// <summary>
        /// The points and count are ref, so implementations can update the caller's values.
        /// </summary>
        void PlaceMultipleFamilyInstances(ExternalCommandData commandData, FamilySymbol familySymbol, Form parentForm, ref XYZ pickedPoint, ref XYZ insertPoint, ref int count);
    }
}
