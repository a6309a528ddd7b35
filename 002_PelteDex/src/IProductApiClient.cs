/*
 * Declares calls that fetch product items and availability for a list of Revit elements into a
 * BindingList of ProductNew, reporting problems through a ref error list.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Autodesk.Revit.DB;
using TelnoBex.Classes;
using PelteDex.ZalbeNo;

internal interface IProductApiClient
{
    BindingList<ProductNew> GetItemsFromAPI(List<Element> elements, BindingList<ProductNew> products, ref List<string> errors);

    List<string> CheckAvailabilityFromAPI(List<Element> elements, BindingList<ProductNew> products);

    void ClearCache();

    List<MySelectionItem> GetSymbolList();
}
