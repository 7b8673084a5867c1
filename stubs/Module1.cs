// Stand-in for the kernel32 calls that SystemTimeAsFileTime makes (LoadLibrary, GetProcAddress,
// FreeLibrary), which this system has not. It loads nothing: LoadLibrary hands out a handle
// that FreeLibrary releases, and GetProcAddress gives a non-zero number for each name that is
// asked of a handle it handed out, the same for the same name.
using System;
using System.Collections.Generic;

// Opaque module handle: its address is all there is
public struct HINSTANCE__
{
}

public static class Module1
{
    private static Int64 s_nLastHandle = 0;
    private static readonly HashSet<IntPtr> s_setHandles = new HashSet<IntPtr>();
    private static readonly Dictionary<String, Int32> s_dictProcs = new Dictionary<String, Int32>();

    public static unsafe HINSTANCE__* LoadLibrary(String strLibFileName)
    {
        lock (s_setHandles)
        {
            HINSTANCE__* hModule = (HINSTANCE__*)(IntPtr)(++s_nLastHandle);
            s_setHandles.Add((IntPtr)hModule);
            return hModule;
        }
    }

    // Gives 0 for a handle that was not handed out or is released already
    public static unsafe Int32 GetProcAddress(HINSTANCE__* hModule, String strProcName)
    {
        lock (s_setHandles)
        {
            if (!s_setHandles.Contains((IntPtr)hModule)) return 0;
            Int32 lpProc;
            if (!s_dictProcs.TryGetValue(strProcName, out lpProc))
            {
                lpProc = s_dictProcs.Count + 1;
                s_dictProcs.Add(strProcName, lpProc);
            }
            return lpProc;
        }
    }

    // Gives 0 for a handle that was not handed out or is released already
    public static unsafe Int32 FreeLibrary(HINSTANCE__* hModule)
    {
        lock (s_setHandles)
        {
            return s_setHandles.Remove((IntPtr)hModule) ? 1 : 0;
        }
    }
}
