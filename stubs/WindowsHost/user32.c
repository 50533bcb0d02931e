/* Stand-in for Windows' user32.dll HideCaret, built as libuser32.so: Mono looks for it beside the
 * program before its own partial user32 map, which lacks HideCaret. A plain stand-in: Mono's
 * Windows Forms draws its own caret, out of reach of native code, so nothing is hidden; like
 * Windows it fails for no window. BOOL on Windows; long here, as FDTScreen declares it. */
long HideCaret(void *hwnd)
{
    return hwnd != 0;
}
