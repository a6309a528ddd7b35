/*
 * Thin User32 wrappers for window messages: SendMessage blocks until the target window procedure
 * handles the message, while PostMessage only queues it and returns.
 */
using System.Runtime.InteropServices;

namespace PelteDex.PridaDor.Functions.AllaZa.Functions.SDSettings;

public static class WindowsMessaging
{
    public const int WM_KEYDOWN = 0x100;

    [DllImport(dllName: "User32.dll", EntryPoint = "SendMessage")]
    public static extern int SendMessage(int hWnd, int msg, int wParam, int lParam);

    [DllImport(dllName: "User32.dll", EntryPoint = "PostMessage")]
    public static extern int PostMessage(int hWnd, int msg, int wParam, int lParam);

    public static int SendWindowsMessage(int hWnd, int msg, int wParam, int lParam)
    {
        var num = 0;

        // Handles of zero or below skip the native call and return 0.
        if (hWnd > 0)
            num = SendMessage(hWnd, msg, wParam, lParam);

        return num;
    }

    public static int PostWindowsMessage(int hWnd, int msg, int wParam, int lParam)
    {
        var num = 0;

        if (hWnd > 0)
            num = PostMessage(hWnd, msg, wParam, lParam);

        return num;
    }
}
