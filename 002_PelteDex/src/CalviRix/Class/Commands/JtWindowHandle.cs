/*
 * Wraps a raw native window handle as an IWin32Window, so it can be passed wherever WinForms
 * expects an owner window.
 */
using System;
using System.Windows.Forms;

namespace CalviRix.Class.Commands
{
    public class JtWindowHandle : IWin32Window
    {
        public JtWindowHandle(IntPtr h)
        {
            _hwnd = h;
        }

        public IntPtr Handle
        {
            get { return _hwnd; }
        }

        private IntPtr _hwnd;
    }
}
