// Stand-in for DevExpress.XtraWaitForm.WaitForm: the base of wait forms; caption/description are set through SplashScreenManager.
using DevExpress.XtraSplashScreen;

namespace DevExpress.XtraWaitForm
{
    public class WaitForm : SplashFormBase
    {
        public string Caption { get; private set; } = string.Empty;
        public string Description { get; private set; } = string.Empty;

        public virtual void SetCaption(string caption) => Caption = caption ?? string.Empty;
        public virtual void SetDescription(string description) => Description = description ?? string.Empty;
    }
}
