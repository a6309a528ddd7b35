// Stand-in for DevExpress.XtraRichEdit.Forms.RichEditFormControllerParameters (parameters of rich edit dialogs); callers only import the namespace.
namespace DevExpress.XtraRichEdit.Forms
{
    public class RichEditFormControllerParameters { }
}
