// Stand-in for DevExpress.Utils.Behaviors.BehaviorManager: the component that attaches behaviors to controls;
// a component of its container (disposed with it), with the designer's BeginInit/EndInit.
using System.ComponentModel;

namespace DevExpress.Utils.Behaviors
{
    public class BehaviorManager : Component, ISupportInitialize
    {
        public BehaviorManager() { }

        public BehaviorManager(IContainer container) { container?.Add(this); }

        public void BeginInit() { }

        public void EndInit() { }
    }
}
