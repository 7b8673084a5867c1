/*
 * Releases a module handle through Module1.FreeLibrary and first clears the stored
 * GetSystemTimePreciseAsFileTime procedure value, so it is not kept for a module that has been
 * freed. myDispose and Dispose(true) perform the same steps and both null the handle, so a second
 * call frees nothing.
 */
using System;

namespace zalvero.Common.Components.Utilities.Time
{
    public partial class SystemTimeAsFileTime : IDisposable
    {
        /// <summary>
        /// Null means no module is held; every cleanup path checks this before freeing.
        /// </summary>
        private unsafe HINSTANCE__* m_hModule; //Module-Handle

        // Destructor
        private unsafe void myDispose()
        {
            if( null != m_hModule)
            {
                m_lpProc_GetSystemTimePreciseAsFileTime = 0;
                Module1.FreeLibrary(m_hModule);
                m_hModule = null;
            }
        }

        #region IDisposable Members

        protected virtual unsafe void Dispose(Boolean bDisposing)
        {
            if (bDisposing)
            {
                if( null != m_hModule)
                {
                    m_lpProc_GetSystemTimePreciseAsFileTime = 0;
                    Module1.FreeLibrary(m_hModule);
                    m_hModule = null;
                }
                // Clean up 'managed' resources. Called only from Dispose()!
            }
        }
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
