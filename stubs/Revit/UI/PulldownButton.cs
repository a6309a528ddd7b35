// Stand-in for Autodesk.Revit.UI.PulldownButton: a recorded button holding a list of push buttons.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.UI
{
    public class PulldownButton : RibbonButton
    {
        private readonly List<PushButton> items = new List<PushButton>();

        internal PulldownButton(PulldownButtonData data) : this(data, RibbonItemType.PulldownButton) { }

        internal PulldownButton(PulldownButtonData data, RibbonItemType itemType) : base(data, itemType) { }

        public PushButton AddPushButton(PushButtonData buttonData)
        {
            if (buttonData == null) throw new ArgumentNullException(nameof(buttonData));
            if (items.Any(i => i.Name == buttonData.Name)) throw new ArgumentException("An item named \"" + buttonData.Name + "\" already exists in " + Name + ".");
            var button = new PushButton(buttonData);
            items.Add(button);
            return button;
        }

        public IList<PushButton> GetItems() { return items.ToList(); }
    }
}
