/*
 * Describes input terminals by number, name and an optional sub-number, and collects them in a
 * list capped at TERM_MAX entries. CInputTerminal is read-only once built; the constructor used
 * decides whether a sub-number exists. Each Add overload of CInputTerminalList drops the entry
 * without error once the cap is reached, while Terminals hands out the internal ArrayList itself.
 */
using System;
using System.Collections;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Runtime.InteropServices;


//======================================================================
namespace PJData {
    /// <summary>
    /// 入力端子情報
    /// </summary>
    public class CInputTerminal {
        protected Byte m_bytNum;
        protected string m_strName;
        /// <summary>
        /// Distinguishes a real sub-number 0 from no sub-number, since the constructor without one
        /// also leaves m_bytNumSub at 0.
        /// </summary>
        protected bool m_HasNumSub;
        protected Byte m_bytNumSub;

        /// <summary>
        /// プロパティ - 入力番号
        /// </summary>
        public Byte Number {
            get { return m_bytNum; }
        }

        /// <summary>
        /// プロパティ - 入力端子名
        /// </summary>
        public string Name {
            get { return m_strName; }
        }

        /// <summary>
        /// プロパティ - サブ入力情報有無フラグ
        /// </summary>
        public bool HasNumberSub {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_HasNumSub; }
        }

        /// <summary>
        /// プロパティ - サブ入力番号
        /// </summary>
        public Byte NumberSub {
            get { return m_bytNumSub; }
        }

        /// <summary>
        /// コンストラクタ - サブ入力情報有
        /// </summary>
        /// <param name="bytNum">入力番号</param>
        /// <param name="strName">入力端子名</param>
        /// <param name="bytNumSub">サブ入力番号</param>
        public CInputTerminal(Byte bytNum, string strName, Byte bytNumSub) {
            m_bytNum = bytNum;
            m_strName = strName;
            m_HasNumSub = true;
            m_bytNumSub = bytNumSub;
        }

        /// <summary>
        /// コンストラクタ - サブ入力情報無
        /// </summary>
        /// <param name="bytNum">入力番号</param>
        /// <param name="strName">入力端子名</param>
        public CInputTerminal(Byte bytNum, string strName) {
            m_bytNum = bytNum;
            m_strName = strName;
            m_HasNumSub = false;
            m_bytNumSub = 0;
        }
    }


    /// <summary>
    /// 入力端子情報リストクラス
    /// </summary>
    public class CInputTerminalList : IDisposable {

        /// <summary>
        /// Cap on stored terminals; a 36th Add call leaves the list at 35 entries.
        /// </summary>
        public const int TERM_MAX = 35;

        /// <summary>
        /// 入力端子情報
        /// </summary>
        protected ArrayList m_itTerminals;

        /// <summary>
        /// プロパティ - 入力端子情報
        /// </summary>
        public ArrayList Terminals {
            // Returns the internal list itself, so items added through it are not checked against
            // TERM_MAX.
            get { return m_itTerminals; }
        }

        /// <summary>
        /// コンストラクタ - 空リスト作成
        /// </summary>
        public CInputTerminalList() {
            m_itTerminals = new ArrayList();
        }

        private void Dispose_IDisposable() {
            IDisposable disposable = m_itTerminals as IDisposable;
            if (disposable != null)
                disposable.Dispose();
        }

        /// <summary>
        /// メソッド - 入力端子情報を一つ追加（サブ入力情報付き）
        /// </summary>
        /// <param name="bytNum">入力番号</param>
        /// <param name="strName">入力端子名</param>
        /// <param name="bytNumSub">サブ入力番号</param>
        public void Add(Byte bytNum, string strName, Byte byteNumSub) {
            if (m_itTerminals.Count < TERM_MAX) {
                m_itTerminals.Add(new CInputTerminal(bytNum, strName, byteNumSub));
            }
        }

        /// <summary>
        /// メソッド - 入力端子情報を一つ追加（サブ入力情報なし）
        /// </summary>
        /// <param name="bytNum">入力番号</param>
        /// <param name="strName">入力端子名</param>
        public void Add(Byte bytNum, string strName) {
            if (m_itTerminals.Count < TERM_MAX) {
                m_itTerminals.Add(new CInputTerminal(bytNum, strName));
            }

        }

        /// <summary>
        /// メソッド - CInputTerminalを渡し、入力端子情報を一つ追加
        /// </summary>
        /// <param name="itTerminal">CInputTerminal</param>
        public void Add(CInputTerminal itTerminal) {
            if (m_itTerminals.Count < TERM_MAX) {
                m_itTerminals.Add(itTerminal);
            }
        }

        /// <summary>
        /// メソッド - 入力端子情報を全て消去
        /// </summary>
        public void Clear() {
            m_itTerminals.Clear();
        }

        /// <summary>
        /// Both branches dispose the list only when its object implements IDisposable; the
        /// terminals inside it are not visited.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
            if (disposing) {

                IDisposable disposable = m_itTerminals as IDisposable;
                if (disposable != null)
                    disposable.Dispose();
            } else {
                Dispose_IDisposable();
            }
        }
        /// <summary>
        /// Calls Dispose with true, then tells the garbage collector that no finalizer call is
        /// needed for this object.
        /// </summary>
        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

    }
}
