/*
 * Pairs an EXTRA_ADJ_ID, which says which extra adjustment the data is for, with an untyped Param
 * payload, and takes ownership of that payload. A new instance starts as EX_NONE with no Param.
 * Dispose releases Param: if it implements IDisposable it is disposed, and in every case the
 * reference is then cleared. Both branches of Dispose(bool) lead to the same release, so Dispose()
 * with true and a call with false have the same effect.
 */
using System;
using System.Runtime.InteropServices;

namespace PJData
{
    public class CExtraAdjustmentData : IDisposable {
        /// <summary>
        /// なんの拡張調整データであるかを指示するID
        /// </summary>
        public enum EXTRA_ADJ_ID {
            EX_WHTBAL_BRIGHTNESS_R = 0,
            EX_WHTBAL_BRIGHTNESS_G,
            EX_WHTBAL_BRIGHTNESS_B,
            EX_WHTBAL_CONTRAST_R,
            EX_WHTBAL_CONTRAST_G,
            EX_WHTBAL_CONTRAST_B,
            EX_COLOR_TEMPERATURE,
            EX_3D_DARK_TIME,
            EX_3D_SYNC_INVERT,
            EX_3D_SYNC_DELAY,
            EX_3D_SYNC_REFERENCE,
            /// <summary>
            /// EX_NONE lies outside the 0-based numbering of the real IDs and marks an instance
            /// whose kind has not been set yet.
            /// </summary>
            EX_NONE = -1
        }

        protected EXTRA_ADJ_ID m_Kind;
        /// <summary>
        /// Any object may be stored here, but a disposable one is disposed along with this
        /// instance, so callers should not keep using it after Dispose.
        /// </summary>
        protected object m_Param;

        public EXTRA_ADJ_ID Kind {
            get { return m_Kind; }
            set { m_Kind = value; }
        }

        public object Param {
            get {	return m_Param;	}
            set { m_Param = value; }
        }

        public CExtraAdjustmentData() {
            m_Kind = EXTRA_ADJ_ID.EX_NONE;
            m_Param = null;
            return;
        }

        private void CleanupRet() {
            if (m_Param != null) {
                System.IDisposable buf = m_Param as System.IDisposable;

                if (buf != null) {
                    buf.Dispose();
                }//if 
                // Clearing the reference makes a later call see null and skip, so the same payload
                // is not disposed twice.
                m_Param = null;
            }//if

            return;
        }//CleanupRet

        private void ObjDestruct() {
            CleanupRet();
            return;
        }//ObjDestruct

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
            if (disposing) {
                if (m_Param != null) {
                    System.IDisposable buf = m_Param as System.IDisposable;

                    if (buf != null) {
                        buf.Dispose();
                    }//if 
                    m_Param = null;
                }//if
            }//if
            else {
                ObjDestruct();
            }//else

            return;
        }//Dispose

        #region   <IDisposable の実装>

        public void Dispose() {
            Dispose(true);
            // Tells the garbage collector not to run a finalizer for this object, since Param has
            // already been released.
            GC.SuppressFinalize(this);
        }

        #endregion
    }//class
}
