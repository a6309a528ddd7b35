using System;
using System.ComponentModel;
using System.Linq;
using TelnoBex.Classes;

internal static partial class SymbolMatcher
{
    // Asignación de familia y tipo a cada código en la lista de productos
    internal static BindingList<ProductNew> SelectMatchingProducts(BindingList<ProductNew> products)
    {
        ProductNew lastProduct = null;
        BindingList<FamilySymbolSelection> fs = null;
        var typesGrouped = products.GroupBy(x => x.RevitFullName);

        // Recorrer productos para asignar familia y tipo
        foreach (var product in products)
        {
            lastProduct = product;

            // Asignar familia
            fs = GetFamilySymbols(lastProduct);
            foreach (var item in fs)
            {
                // Lower scores mean closer names. The score is stored on each candidate so the
                // OrderBy below can rank them.
                int score = StringDistance.Distance(lastProduct.RevitFamilySymbolName, item.SymbolName);
                item.LevDistance = score;
            }

            // OrderBy is stable, so symbols tied on distance keep the order GetFamilySymbols
            // returned them in. A null result only happens when that list is empty.
            var bestMatch = fs.OrderBy(x => x.LevDistance).FirstOrDefault();

            if (bestMatch != null)
            {
                // Assignment happens for every product, including ones later dropped as NoExists.
                lastProduct.SelectedSymbol = bestMatch;
            }
            else // fallback manual por si no hay buen match
            {
                // The fragment is the text after the last underscore, for example "A_B_C" gives
                // "C". Split always returns at least one element, so a name without underscores is
                // used whole.
                var tall = lastProduct.RevitFamilySymbolName.Split('_').LastOrDefault();
                if (tall != null && lastProduct.SymbolNames != null)
                {
                    // When several symbol names contain the fragment, the last one in SymbolNames
                    // wins. The match is case-sensitive.
                    var matchingItem = lastProduct.SymbolNames.Where(item => item.SymbolName.Contains(tall)).LastOrDefault();

                    // Verificar si se encontró un item correspondiente
                    if (matchingItem != null)
                    {
                        lastProduct.SelectedSymbol = matchingItem;
                    }
                }
            }
        }

        // Devolver BindingList
        return new BindingList<ProductNew>(products.Where(a => a.UpdateType is not UType.NoExists).ToList());
    }

    // Verificar si producto es un conducto
    private static bool ConductoProduct(string revitName)
    {
        bool isConduct;
        // The marker is matched case-insensitively anywhere in the Revit name.
        int conductIndex = revitName.IndexOf(ContainsProduct.Conduct, StringComparison.OrdinalIgnoreCase);
        if (conductIndex != -1)
        {
            isConduct = true;
        }
        else
        {
            isConduct = false;
        }
        return isConduct;
    }

    // Obtener el valor de marca
    private static string ObtenerMarca(string revitName)
    {
        // Encontrar la posición del marcador de interés
        int index = revitName.IndexOf(ContainsProduct.Conduct, StringComparison.OrdinalIgnoreCase);

        // Encontrar la posición del guion bajo anterior a la parte de interés
        int start = revitName.LastIndexOf('_', index);

        // Obtener el valor comprendido entre el guion bajo anterior y el marcador de interés
        string result = revitName.Substring(start + 1, index - start - 1);
        result = result.Trim();
        return result;
    }

    // Medir la longitud de los nombres de tipo
    public static void MeasureSymbolNames(BindingList<FamilySymbolSelection> items)
    {
        FamilySymbolSelection itemMasLargo = default;
        int maxLengthSymbol = 0;
        foreach (var item in items)
        {
            itemMasLargo = item;
            int totalLengthSymbol = itemMasLargo.SymbolName.Length;

            if (totalLengthSymbol <= maxLengthSymbol)
                continue;

            maxLengthSymbol = totalLengthSymbol;
        }
        var separators = (maxLengthSymbol + 2 - "Familia".Length) / 2;

        int totallenMaxLengthItems = items.Count.ToString().Length;

        for (int i = 0; i < items.Count; i++)
        {
            int totalLengthItems = items[i].SymbolName.Length;
        }
    }
}
