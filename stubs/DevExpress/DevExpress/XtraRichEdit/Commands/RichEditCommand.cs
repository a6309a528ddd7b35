// Stand-in for DevExpress.XtraRichEdit.Commands.RichEditCommand (a rich edit command); callers only import the namespace.
namespace DevExpress.XtraRichEdit.Commands
{
    public abstract class RichEditCommand { public abstract void Execute(); }
}
