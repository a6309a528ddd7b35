// Stand-in for Autodesk.Revit.DB.View: a view of the model; it keeps the set of elements hidden in it.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class View : Element
    {
        internal readonly HashSet<ElementId> hiddenIds = new HashSet<ElementId>();

        protected internal View() { }

        public ViewType ViewType { get; internal set; }
        public bool IsTemplate { get; internal set; }
        public ElementId ViewTemplateId { get; set; } = ElementId.InvalidElementId;
        public Level GenLevel { get { return Document?.GetElement(LevelId) as Level; } }
        public int Scale { get; set; } = 100;
        public bool CanBePrinted { get { return !IsTemplate && ViewType != ViewType.ProjectBrowser && ViewType != ViewType.SystemBrowser && ViewType != ViewType.Internal; } }
        public bool AreAnnotationCategoriesHidden { get; set; }

        internal readonly HashSet<ElementId> hiddenCategoryIds = new HashSet<ElementId>();
        private BoundingBoxXYZ cropBox;

        public BoundingBoxXYZ CropBox { get { return cropBox ?? new BoundingBoxXYZ(); } set { cropBox = value; Touch(false); } }
        public bool CropBoxActive { get; set; }
        public bool CropBoxVisible { get; set; }

        public bool CanCategoryBeHidden(ElementId categoryId) { return Category.GetCategory(Document, categoryId) != null; }
        public bool GetCategoryHidden(ElementId categoryId) { return hiddenCategoryIds.Contains(categoryId); }

        public void SetCategoryHidden(ElementId categoryId, bool hide)
        {
            if (hide) hiddenCategoryIds.Add(categoryId); else hiddenCategoryIds.Remove(categoryId);
            Touch(false);
        }

        public virtual bool IsElementVisibleInView(ElementId elementId)
        {
            var e = Document?.GetElement(elementId);
            // A plan view shows the elements of its own level (and those on no level).
            if (e != null && this is ViewPlan && LevelId != ElementId.InvalidElementId && e.LevelId != ElementId.InvalidElementId && e.LevelId != LevelId && !(e is Level)) return false;
            return e != null && !hiddenIds.Contains(elementId) && (e.Category == null || !hiddenCategoryIds.Contains(e.Category.Id)) && (e.OwnerViewId == ElementId.InvalidElementId || e.OwnerViewId == Id);
        }

        public void HideElements(ICollection<ElementId> elementIdSet)
        {
            foreach (var id in elementIdSet) hiddenIds.Add(id);
            Touch(false);
        }

        public void UnhideElements(ICollection<ElementId> elementIdSet)
        {
            foreach (var id in elementIdSet) hiddenIds.Remove(id);
            Touch(false);
        }

        public bool IsHidden(ElementId id) { return hiddenIds.Contains(id); }

        // A crop region shape set through the view's ViewCropRegionShapeManager (none: the rectangular crop box).
        internal CurveLoop cropShape;
        public ViewCropRegionShapeManager GetCropRegionShapeManager() { return new ViewCropRegionShapeManager(this); }

        // A dependent view names its primary view (model file "primaryViewId").
        internal ElementId primaryViewId = ElementId.InvalidElementId;
        public ElementId GetPrimaryViewId() { return primaryViewId; }
        public ICollection<ElementId> GetDependentViewIds()
        {
            var ids = new List<ElementId>();
            if (Document != null) foreach (var e in Document.AllElements) if (e is View v && v.primaryViewId == Id) ids.Add(v.Id);
            return ids;
        }

        private readonly Dictionary<WorksetId, WorksetVisibility> worksetVisibility = new Dictionary<WorksetId, WorksetVisibility>();

        public WorksetVisibility GetWorksetVisibility(WorksetId worksetId)
        {
            WorksetVisibility v;
            return worksetVisibility.TryGetValue(worksetId, out v) ? v : WorksetVisibility.UseGlobalSetting;
        }

        public void SetWorksetVisibility(WorksetId worksetId, WorksetVisibility visible) { worksetVisibility[worksetId] = visible; Touch(false); }

        // Temporary view properties mode: the template applied for the time being (none when invalid).
        internal ElementId temporaryViewPropertiesId = ElementId.InvalidElementId;
        public bool CanEnableTemporaryViewPropertiesMode() { return !IsTemplate; }
        public bool EnableTemporaryViewPropertiesMode(ElementId templateId) { if (!CanEnableTemporaryViewPropertiesMode()) return false; temporaryViewPropertiesId = templateId; return true; }
        public TemporaryViewModes TemporaryViewModes { get { return IsTemplate ? null : new TemporaryViewModes(this); } }
    }
}
