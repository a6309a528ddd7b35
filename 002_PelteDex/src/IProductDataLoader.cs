/*
 * Declares loading of configuration, where products, config and settings come back through ref
 * parameters, along with collecting product elements from a Revit document, syncing two product
 * lists and filtering symbols.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Autodesk.Revit.DB;
using TelnoBex.Classes;

internal interface IProductDataLoader
{
    void SetLoadingState(bool isLoading);

    void LoadConfiguration(bool offlineMode, ref BindingList<ProductNew> products, ref Config config,
        ref Dictionary<string, string> settings, bool forceReload);

    List<Element> CollectProductElements(Document document);

    void SyncProductLists(BindingList<ProductNew> source, BindingList<ProductNew> target);

    List<string> FilterAvailableSymbols(BindingList<ProductNew> products, List<string> symbols);
}
