/*
 * Wraps a raw window handle as an IWin32Window so WinForms can use it as an owner.
 */
using System;
using System.Windows.Forms;

namespace PelteDex.ZalbeNo.Functions;
public class JtWindowHandle : IWin32Window
{
  private IntPtr pWindow;

  public JtWindowHandle(IntPtr h) => this.pWindow = h;

  public IntPtr Handle
  {
    get
    {
      IntPtr pWindow = this.pWindow;
      return pWindow;
    }
  }
}
