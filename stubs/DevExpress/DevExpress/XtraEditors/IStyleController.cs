// Stand-in for DevExpress.XtraEditors.IStyleController (shared appearance settings of editors).
using System;
using DevExpress.LookAndFeel;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public interface IStyleController
    {
        AppearanceObject Appearance { get; }
        UserLookAndFeel LookAndFeel { get; }
        event EventHandler PropertiesChanged;
        event EventHandler Disposed;
    }
}
