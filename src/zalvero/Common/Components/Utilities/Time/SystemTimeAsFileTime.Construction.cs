/*
 * Constructor and finalizer of SystemTimeAsFileTime: the constructor loads kernel32 through
 * Module1 and keeps the proc address, and the finalizer leaves cleanup to myDispose.
 */
using System;

namespace zalvero.Common.Components.Utilities.Time
{
    public partial class SystemTimeAsFileTime
    {
        private Int32 m_lpProc_GetSystemTimePreciseAsFileTime; //Address of GetSystemTimePreciseAsFileTime

        // Load kernel32 and keep the address of GetSystemTimePreciseAsFileTime
        public unsafe SystemTimeAsFileTime()
        {
            m_hModule = Module1.LoadLibrary("kernel32.dll");
            // With no handle the address stays 0.
            if (null != m_hModule)
            {
                m_lpProc_GetSystemTimePreciseAsFileTime = Module1.GetProcAddress(m_hModule, "GetSystemTimePreciseAsFileTime");
            }
        }

        ~SystemTimeAsFileTime()
        {
            myDispose();
        }
    }
}
