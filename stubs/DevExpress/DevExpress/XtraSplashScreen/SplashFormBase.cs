// Stand-in for DevExpress.XtraSplashScreen.SplashFormBase: a form shown by SplashScreenManager that takes commands.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace DevExpress.XtraSplashScreen
{
    public class SplashFormBase : XtraForm
    {
        public SplashFormBase()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            TopMost = true;
        }

        public ShowFormOnTopMode ShowOnTopMode { get; set; }

        /// <summary>How the form was shown (its parent form and fade settings).</summary>
        public SplashFormProperties Properties { get; } = new SplashFormProperties();

        /// <summary>A command sent through SplashScreenManager.SendCommand (runs on this form's thread).</summary>
        public virtual void ProcessCommand(Enum cmd, object arg) { }

        protected override bool ShowWithoutActivation => true;
    }
}
