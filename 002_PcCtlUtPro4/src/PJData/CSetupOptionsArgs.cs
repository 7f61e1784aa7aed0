/*
 * Pairs an EXTRA_SETUP_ID, which says which extra setup data is carried, with an untyped Param
 * payload that the instance owns. It starts as EXSTUP_NONE with no Param. Dispose disposes Param
 * when it implements IDisposable and then clears the reference, whichever branch of Dispose(bool)
 * runs.
 */
using System;
using System.Runtime.InteropServices;

namespace PJData {
    public class CSetupOptionsArgs : IDisposable {
        /// <summary>
        /// なんの拡張設定データであるかを指示するID
        /// </summary>
        public enum EXTRA_SETUP_ID {
            /// <summary>
            /// EXSTUP_LAMP is the only real ID, with 0 as its value; EXSTUP_NONE at -1 means the
            /// kind has not been set.
            /// </summary>
            EXSTUP_LAMP = 0,
            EXSTUP_NONE = -1,
        }

        protected EXTRA_SETUP_ID m_Kind;
        /// <summary>
        /// A disposable payload is disposed together with this instance, so it must not be used
        /// afterwards.
        /// </summary>
        protected object m_Param;

        public EXTRA_SETUP_ID Kind {
            get { return m_Kind; }
            set { m_Kind = value; }
        }

        public object Param {
            get { return m_Param; }
            set { m_Param = value; }
        }

        public CSetupOptionsArgs() {
            m_Kind = EXTRA_SETUP_ID.EXSTUP_NONE;
            m_Param = null;
            return;
        }

        private void CleanupRet() {
            if (m_Param != null) {
                System.IDisposable buf = m_Param as System.IDisposable;

                if (buf != null) {
                    buf.Dispose();
                }//if 
                // Nulling the field turns a second Dispose into a no-op for this payload.
                m_Param = null;
            }//if

            return;
        }//CleanupRet

        private void ObjDestruct() {
            CleanupRet();
            return;
        }//ObjDestruct

        protected virtual void Dispose(
            [MarshalAs(UnmanagedType.U1)] bool disposing
        ) {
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
            GC.SuppressFinalize(this);
        }

        #endregion
    }//class
}
