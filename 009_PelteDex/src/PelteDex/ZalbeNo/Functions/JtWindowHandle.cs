/*
 * Wraps a raw window handle as an IWin32Window so it can own Windows Forms dialogs.
 */
using System;
using System.Windows.Forms;

namespace PelteDex.ZalbeNo.Functions
{
    public class JtWindowHandle : IWin32Window
    {
        private IntPtr _hWnd;

        public JtWindowHandle(IntPtr hWnd)
        {
            _hWnd = hWnd;
        }

        public IntPtr Handle { get { return _hWnd; } }
    }
}
