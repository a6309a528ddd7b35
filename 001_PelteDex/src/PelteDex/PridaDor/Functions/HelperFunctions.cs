using Autodesk.Revit.DB;
using DevExpress.XtraBars.Docking2010.Customization;
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.UI;

namespace PelteDex.PridaDor.Functions
{
    public static partial class HelperFunctions
    {
        // The accessory relation types of the site designer settings (AccessoryRelationTypes), by the
        // camera family parameter each one fills: AXIS Mounting, AXIS Housing Accessories, AXIS Mounting
        // Accessories, AXIS Accessories (as AccessoryInfo pairs them).
        public const string MountingType = AllaZa.Classes.SiteDesignerSettings.AccessoryRelationTypes.PrimaryMount;
        public const string HousingAccessoryType = AllaZa.Classes.SiteDesignerSettings.AccessoryRelationTypes.EnvironmentEnclosure;
        public const string MountingAccessoryType = AllaZa.Classes.SiteDesignerSettings.AccessoryRelationTypes.DeviceMount;
        public const string AccessoryType = AllaZa.Classes.SiteDesignerSettings.AccessoryRelationTypes.Accessory;

        /// <summary>
        /// Keeps ids whose element's family name starts with the prefix. A null prefix matches
        /// every name. Each id must resolve in the view's document to a FamilyInstance, since the
        /// cast result is dereferenced. Filtering is deferred until enumeration.
        /// </summary>
        public static IEnumerable<ElementId> FilterElementIdsBySymbolUniqueName(this IEnumerable<ElementId> elementIds, View view, string symbolUniqueName)
        {
            return elementIds.Where(a => (view.Document.GetElement(a) as FamilyInstance).Symbol.Family.Name.StartsWith(symbolUniqueName ?? string.Empty));
        }

        public static IEnumerable<ElementId> FilterElementIdsBySymbolUniqueNameAndType(this IEnumerable<ElementId> elementIds,
                                                                                        View view,
                                                                                        string symbolUniqueName,
                                                                                        ElementId symbolTypeId)
        {
            // The second test compares the instance's type id to symbolTypeId by integer value;
            // symbolTypeId must be non-null.
            return elementIds.Where(a => (view.Document.GetElement(a) as FamilyInstance).Symbol.Family.Name.StartsWith(symbolUniqueName ?? string.Empty))
                             .Where(a => view.Document.GetElement(a).GetTypeId().IntegerValue == symbolTypeId.IntegerValue);
        }
    }
}
