/*
 * Turns the input method editor on or off for the currently active window through the Win32 IMM
 * functions and returns whether the status change succeeded.
 */
using System.Runtime.InteropServices;
using System;

namespace PPProLib_02;
internal class ImeOnOffClass
    {
    [DllImport("user32.dll")]
    static extern IntPtr GetActiveWindow();
    [DllImport("imm32.dll")]
    static extern IntPtr ImmGetContext(IntPtr hWnd);
    [DllImport("Imm32.dll")]
    static extern bool ImmSetOpenStatus(IntPtr hIMC, bool fOpen);
    [DllImport("Imm32.dll")]
    static extern Boolean ImmGetOpenStatus(IntPtr hIMC);
    [DllImport("Imm32.dll")]
    static extern IntPtr ImmAssociateContext(IntPtr hWnd, IntPtr Mode);
    [DllImport("Imm32.dll")]
    public static extern bool ImmReleaseContext(IntPtr hWnd, IntPtr hIMC);

    public static bool setIME(bool mode)
    {
        IntPtr hwnd = GetActiveWindow();
        // With no active window there is no input context to change, so false is returned.
        if (hwnd == IntPtr.Zero) return false;

        IntPtr hIME = IntPtr.Zero;

        try
        {
            hIME = ImmGetContext(hwnd);
            if (mode == true) return ImmSetOpenStatus(hIME, true);
            else if (mode == false) return ImmSetOpenStatus(hIME, false);
        }
        finally
        {
            // The context from ImmGetContext is released in finally, so it is returned even if
            // ImmSetOpenStatus throws.
            if (hIME != IntPtr.Zero) ImmReleaseContext(hwnd, hIME);
        }
        return false;
    }
}
