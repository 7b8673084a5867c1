/*
 * Reads the private m_hModule by reflection to check that Dispose, called twice, clears the handle
 * and that Module1 no longer holds it, since FreeLibrary on it then gives 0.
 */
using System.Reflection;
using Xunit;
using zalvero.Common.Components.Utilities.Time;

public class SystemTimeAsFileTimeTests
{
    [Fact]
    public unsafe void DisposeReleasesTheModule()
    {
        SystemTimeAsFileTime cTime = new SystemTimeAsFileTime();
        FieldInfo fiModule = typeof(SystemTimeAsFileTime).GetField("m_hModule", BindingFlags.NonPublic | BindingFlags.Instance);
        HINSTANCE__* hModule = (HINSTANCE__*)Pointer.Unbox(fiModule.GetValue(cTime));
        Assert.True(null != hModule);

        cTime.Dispose();
        cTime.Dispose();
        Assert.True(null == Pointer.Unbox(fiModule.GetValue(cTime)));
        // The handle it loaded is released already
        Assert.Equal(0, Module1.FreeLibrary(hModule));
    }
}
