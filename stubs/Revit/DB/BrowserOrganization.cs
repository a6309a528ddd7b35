// Stand-in for Autodesk.Revit.DB.BrowserOrganization: how the project browser groups (folders) and filters views, sheets or schedules.
// Model file: { "class": "BrowserOrganization", "name": "Discipline", "browserFor": "Views|Sheets|Schedules",
//   "groupBy": ["Discipline", ...], "filters": { "<parameter>": "<value>" } }. Without one, the organization is "all": no folders, no filters.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Autodesk.Revit.DB
{
    public class BrowserOrganization : Element
    {
        internal string browserFor = "Views";
        private readonly List<string> groupBy = new List<string>();
        private readonly Dictionary<string, string> filters = new Dictionary<string, string>();

        protected internal BrowserOrganization() { }

        public static BrowserOrganization GetCurrentBrowserOrganizationForViews(Document document) { return Current(document, "Views"); }
        public static BrowserOrganization GetCurrentBrowserOrganizationForSheets(Document document) { return Current(document, "Sheets"); }
        public static BrowserOrganization GetCurrentBrowserOrganizationForSchedules(Document document) { return Current(document, "Schedules"); }

        private static BrowserOrganization Current(Document document, string browserFor)
        {
            return document.AllElements.OfType<BrowserOrganization>().FirstOrDefault(b => b.browserFor == browserFor)
                ?? new BrowserOrganization { Name = "all", Document = document, browserFor = browserFor };
        }

        /// <summary>True when the item's parameters have every filter value.</summary>
        public bool AreFiltersSatisfied(ElementId elementId)
        {
            var e = Document?.GetElement(elementId);
            return e != null && filters.All(f => ValueOf(e, f.Key) == f.Value);
        }

        /// <summary>The folders the item sits in, outermost first: the values of the grouping parameters ("???" when blank).</summary>
        public IList<FolderItemInfo> GetFolderItems(ElementId elementId)
        {
            var e = Document?.GetElement(elementId);
            if (e == null) return new List<FolderItemInfo>();
            return groupBy.Select(name => new FolderItemInfo(e.LookupParameter(name)?.Id ?? ElementId.InvalidElementId,
                string.IsNullOrEmpty(ValueOf(e, name)) ? "???" : ValueOf(e, name))).ToList();
        }

        private static string ValueOf(Element e, string parameterName)
        {
            var p = e.LookupParameter(parameterName);
            if (p == null) return null;
            return p.StorageType == StorageType.String ? p.AsString() : p.AsValueString();
        }

        internal override void ReadExtra(JObject item)
        {
            browserFor = (string)item["browserFor"] ?? "Views";
            foreach (var name in item["groupBy"] as JArray ?? new JArray()) groupBy.Add((string)name);
            foreach (var f in (item["filters"] as JObject ?? new JObject()).Properties()) filters[f.Name] = (string)f.Value;
        }

        internal override void WriteExtra(JObject item)
        {
            item["browserFor"] = browserFor;
            if (groupBy.Count > 0) item["groupBy"] = new JArray(groupBy);
            if (filters.Count > 0) item["filters"] = JObject.FromObject(filters);
        }
    }
}
