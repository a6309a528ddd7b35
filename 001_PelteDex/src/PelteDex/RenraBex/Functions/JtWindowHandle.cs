/*
 * Wraps a raw window handle as an IWin32Window, so Windows Forms calls that take an owner window
 * can accept it.
 */
using System;
using System.Windows.Forms;

namespace PelteDex.RenraBex.Functions
{
    public class JtWindowHandle : IWin32Window
    {
                /// <summary>
                /// This is only assigned in the constructor, so Handle returns the value passed in
                /// unchanged.
                /// </summary>
                private IntPtr _handle;

                public JtWindowHandle(IntPtr h)
        {
            _handle = h;
        }

                public IntPtr Handle
        {
            get
            {
                IntPtr handle = _handle;
                return handle;
            }
        }
    }
}
