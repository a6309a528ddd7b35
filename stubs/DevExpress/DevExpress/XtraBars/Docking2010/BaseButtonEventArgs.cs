// Stand-in for DevExpress.XtraBars.Docking2010.BaseButtonEventArgs: a clicked header button (created by dxa with the ButtonPanel types).
// (Created by dxa with the ButtonPanel types it carries.)
using System;
using DevExpress.XtraEditors.ButtonPanel;

namespace DevExpress.XtraBars.Docking2010
{
    public class BaseButtonEventArgs : EventArgs
    {
        public BaseButtonEventArgs(IButton button) { Button = button; }
        public IButton Button { get; }
    }
}
