// Stand-in for DevExpress.XtraSplashScreen.SplashScreenManager: shows a splash/wait form without blocking the caller,
// forwards commands/caption/description to it, and closes it. The form lives on the caller's UI thread, not on a thread of
// its own: under Mono, System.Drawing's text layout (libgdiplus/pango) corrupts the heap when two threads draw text at once.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraWaitForm;

namespace DevExpress.XtraSplashScreen
{
    public class SplashScreenManager : Component
    {
        private readonly Form parentForm;
        private readonly Type splashFormType;
        private SplashFormBase form;

        public static SplashScreenManager Default { get; private set; }
        public static bool ActivateParentOnWaitFormClosing { get; set; } = true;
        public static bool ActivateParentOnSplashFormClosing { get; set; } = true;

        public SplashScreenManager() { }
        public SplashScreenManager(IContainer container) { container?.Add(this); }
        public SplashScreenManager(Form parentForm, Type splashFormType, bool useFadeIn, bool useFadeOut)
        {
            this.parentForm = parentForm; this.splashFormType = splashFormType; UseFadeIn = useFadeIn; UseFadeOut = useFadeOut;
        }
        public SplashScreenManager(Form parentForm, Type splashFormType, bool useFadeIn, bool useFadeOut, bool throwExceptionIfAlreadyOpened)
            : this(parentForm, splashFormType, useFadeIn, useFadeOut) { ThrowExceptionIfAlreadyOpened = throwExceptionIfAlreadyOpened; }

        public bool UseFadeIn { get; set; }
        public bool UseFadeOut { get; set; }
        public bool ThrowExceptionIfAlreadyOpened { get; set; }
        public int ClosingDelay { get; set; }
        public Type ActiveSplashFormTypeInfo => splashFormType;
        public bool IsSplashFormVisible => form != null && !form.IsDisposed;
        public SplashFormBase SplashForm => form;

        public void ShowWaitForm() => ShowFormCore(splashFormType ?? typeof(DefaultWaitForm));

        public void CloseWaitForm() => CloseFormCore(true);

        /// <summary>Creates the form and shows it modeless on the calling thread; it paints whenever that thread pumps messages.</summary>
        private void ShowFormCore(Type type)
        {
            if (IsSplashFormVisible)
            {
                if (ThrowExceptionIfAlreadyOpened) throw new InvalidOperationException("Splash Form has already been opened");
                return;
            }
            Rectangle? owner = null;
            if (parentForm != null && !parentForm.IsDisposed)
                owner = parentForm.InvokeRequired ? (Rectangle)parentForm.Invoke(new Func<Rectangle>(() => parentForm.Bounds)) : parentForm.Bounds;
            SplashFormBase f;
            try
            {
                f = (SplashFormBase)Activator.CreateInstance(type);
                f.Properties.ParentForm = parentForm; f.Properties.UseFadeIn = UseFadeIn; f.Properties.UseFadeOut = UseFadeOut;
                var area = owner ?? Screen.PrimaryScreen.WorkingArea;
                f.Location = new Point(area.X + (area.Width - f.Width) / 2, area.Y + (area.Height - f.Height) / 2);
                f.Show();
            }
            catch (Exception ex) { throw new System.Reflection.TargetInvocationException(ex); }
            form = f;
            Default = this;
        }

        private void CloseFormCore(bool waitForm)
        {
            var f = form;
            if (f == null) return;
            form = null;
            if (ClosingDelay > 0) Thread.Sleep(ClosingDelay);
            try { if (f.InvokeRequired) f.BeginInvoke(new Action(f.Close)); else if (!f.IsDisposed) f.Close(); } catch (InvalidOperationException) { }
            if (Default == this) Default = null;
            bool activate = waitForm ? ActivateParentOnWaitFormClosing : ActivateParentOnSplashFormClosing;
            if (activate && parentForm != null && !parentForm.IsDisposed)
            {
                if (parentForm.InvokeRequired) parentForm.BeginInvoke(new Action(parentForm.Activate)); else parentForm.Activate();
            }
        }

        private void InvokeOnForm(Action<SplashFormBase> action)
        {
            var f = form;
            if (f == null || f.IsDisposed) return;
            // From another thread the command is queued to the form's thread, which may be the one waiting for the caller.
            try { if (f.InvokeRequired) f.BeginInvoke(new Action(() => action(f))); else action(f); } catch (InvalidOperationException) { }
        }

        /// <summary>Runs the form's ProcessCommand with the command and argument on the form's thread.</summary>
        public void SendCommand(Enum cmd, object arg) => InvokeOnForm(f => f.ProcessCommand(cmd, arg));

        public void SetWaitFormCaption(string caption) => InvokeOnForm(f => (f as WaitForm)?.SetCaption(caption));
        public void SetWaitFormDescription(string description) => InvokeOnForm(f => (f as WaitForm)?.SetDescription(description));

        public static void ShowForm(Type type) => ShowForm(null, type, false, false, false);
        public static void ShowForm(Form parentForm, Type type) => ShowForm(parentForm, type, false, false, false);
        public static void ShowForm(Form parentForm, Type type, bool useFadeIn, bool useFadeOut) => ShowForm(parentForm, type, useFadeIn, useFadeOut, false);
        public static void ShowForm(Form parentForm, Type type, bool useFadeIn, bool useFadeOut, bool throwExceptionIfAlreadyOpened)
        {
            if (Default != null && Default.IsSplashFormVisible)
            {
                if (throwExceptionIfAlreadyOpened) throw new InvalidOperationException("Splash Form has already been opened");
                return;
            }
            var m = new SplashScreenManager(parentForm, type, useFadeIn, useFadeOut, throwExceptionIfAlreadyOpened);
            m.ShowFormCore(type);
        }

        public static void ShowDefaultWaitForm() => ShowForm(null, typeof(DefaultWaitForm));
        public static void CloseDefaultWaitForm() => CloseForm(false);

        public static void CloseForm() => CloseForm(false);
        public static void CloseForm(bool throwExceptionIfAlreadyClosed)
        {
            var m = Default;
            if (m == null || !m.IsSplashFormVisible)
            {
                if (throwExceptionIfAlreadyClosed) throw new InvalidOperationException("Splash Form is not opened");
                return;
            }
            m.CloseFormCore(m.form is WaitForm);
        }
        public static void CloseForm(bool throwExceptionIfAlreadyClosed, int closingDelay, Form parentForm)
        {
            if (Default != null) Default.ClosingDelay = closingDelay;
            CloseForm(throwExceptionIfAlreadyClosed);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) CloseFormCore(true);
            base.Dispose(disposing);
        }

        /// <summary>The wait form used when no type is given: a progress panel with caption and description.</summary>
        private sealed class DefaultWaitForm : WaitForm
        {
            private readonly ProgressPanel panel = new ProgressPanel { Dock = DockStyle.Fill, Caption = "Please Wait", Description = "Loading ..." };
            public DefaultWaitForm() { Controls.Add(panel); ClientSize = panel.Size; }
            public override void SetCaption(string caption) { base.SetCaption(caption); panel.Caption = caption; }
            public override void SetDescription(string description) { base.SetDescription(description); panel.Description = description; }
        }
    }
}
