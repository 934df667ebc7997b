/*
 * Holds a pointer to a native Sqz and releases it through the dispose pattern. Dispose(true) and
 * Dispose(false) both run the native destructor and then free the memory.
 */
using System;

namespace CLI
{
    /// <summary>
    /// Owns the native Sqz instance and frees it through its destructor and then delete, sized 490440 bytes.
    /// </summary>
    public class SqzWrapper : ManagedFunction, IDisposable
    {
        /// <summary>
        /// DestroyInstance sets this to null afterwards, but FinalizeInstance frees the object and
        /// leaves the field set.
        /// </summary>
        protected unsafe Sqz* m_Instance;

        private unsafe void DestroyInstance()
        {
            if (m_Instance != null)
            {
                Sqz* ptr = m_Instance;
                electretomo_Sqz__dtor(ptr);
                vc_cppcli_delete(ptr, 490440u);
                m_Instance = null;
            }

            GC.KeepAlive(this);
        }

        private unsafe void FinalizeInstance()
        {
            if (m_Instance != null)
            {
                Sqz* ptr = m_Instance;
                electretomo_Sqz__dtor(ptr);
                vc_cppcli_delete(ptr, 490440u);
            }

            GC.KeepAlive(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                DestroyInstance();
            }
            else
            {
                FinalizeInstance();
            }
        }

        /// <summary>
        /// Dispose takes the path that nulls m_Instance, so a second call frees nothing.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
}
