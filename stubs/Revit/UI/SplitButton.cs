// Stand-in for Autodesk.Revit.UI.SplitButton: a pulldown whose current push button is pressed directly.
using System.Linq;

namespace Autodesk.Revit.UI
{
    public class SplitButton : PulldownButton
    {
        private PushButton current;

        internal SplitButton(SplitButtonData data) : base(data, RibbonItemType.SplitButton) { }

        public bool IsSynchronizedWithCurrentItem { get; set; } = true;

        public PushButton CurrentButton
        {
            get { return current ?? GetItems().FirstOrDefault(); }
            set { current = value; }
        }
    }
}
