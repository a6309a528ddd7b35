// Stand-in for Autodesk.Revit.UI.RibbonPanel: a panel made by UIControlledApplication.CreateRibbonPanel; it records
// the items added to it (GetItems) and shows them on the host ribbon (Autodesk.Windows.ComponentManager.Ribbon).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.UI
{
    public class RibbonPanel
    {
        private readonly List<RibbonItem> items = new List<RibbonItem>();
        private readonly Autodesk.Windows.RibbonPanel shown;

        internal RibbonPanel(string tabName, string name, Autodesk.Windows.RibbonPanel shown)
        {
            TabName = tabName;
            Name = name;
            this.shown = shown;
        }

        /// <summary>Stand-in only: the name of the tab the panel is on.</summary>
        public string TabName { get; }
        public string Name { get; set; }
        public string Title { get { return shown.Source.Title; } set { shown.Source.Title = value; } }
        public bool Enabled { get; set; } = true;
        public bool Visible { get { return shown.IsVisible; } set { shown.IsVisible = value; } }

        public RibbonItem AddItem(RibbonItemData itemData)
        {
            var item = Create(itemData);
            Add(item);
            return item;
        }

        public IList<RibbonItem> AddStackedItems(RibbonItemData item1, RibbonItemData item2)
        {
            return AddStacked(item1, item2);
        }

        public IList<RibbonItem> AddStackedItems(RibbonItemData item1, RibbonItemData item2, RibbonItemData item3)
        {
            return AddStacked(item1, item2, item3);
        }

        public IList<RibbonItem> GetItems() { return items.ToList(); }

        private IList<RibbonItem> AddStacked(params RibbonItemData[] data)
        {
            var made = data.Select(Create).ToList();
            if (made.Select(i => i.Name).Distinct().Count() != made.Count) throw new ArgumentException("The stacked items must have different names.");
            foreach (var item in made) Add(item);
            return made;
        }

        private RibbonItem Create(RibbonItemData data)
        {
            if (data == null) throw new ArgumentNullException("itemData");
            if (items.Any(i => i.Name == data.Name)) throw new ArgumentException("An item named \"" + data.Name + "\" already exists in the panel " + Name + ".");
            if (data is PushButtonData push) return new PushButton(push);
            if (data is SplitButtonData split) return new SplitButton(split);
            if (data is PulldownButtonData pulldown) return new PulldownButton(pulldown);
            throw new ArgumentException("This kind of item (" + data.GetType().Name + ") cannot be added to a panel by the stand-in.");
        }

        private void Add(RibbonItem item)
        {
            items.Add(item);
            shown.Source.Items.Add(item.shown);
        }
    }
}
