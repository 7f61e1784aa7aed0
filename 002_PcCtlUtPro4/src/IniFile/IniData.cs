/*
 * Holds one parsed INI line: its section name, key, value text and whether the value was quoted.
 * CIniFileAccess stores comment and blank lines as entries whose key is an empty string and whose
 * value is the raw line text.
 */
using System.Runtime.InteropServices;


// ======================================================================
namespace IniFile
{
    /// <summary>
    /// 設定値の格納クラス
    /// </summary>
    public class IniData
    {
        // メンバ変数
        private string m_strSection;
        private string m_strKey;
        private string m_strParameter;
        /// <summary>
        /// Parsing strips one surrounding pair of double quotes and sets this flag; writing puts
        /// the pair back around the value.
        /// </summary>
        private bool m_blDoubleQuotation;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="section"> セクション名 </param>
        /// <param name="key"> キー名 </param>
        /// <param name="parameter"> 設定値 </param>
        public IniData(string section, string key, string parameter, [MarshalAs(UnmanagedType.U1)] bool blDoubleQuotation) {
            this.m_strSection = section;
            this.m_strKey = key;
            this.m_strParameter = parameter;
            this.m_blDoubleQuotation = blDoubleQuotation;
        }

        /// <summary>
        /// Leaves the quote flag false, so the value is written without quotes.
        /// </summary>
        public IniData(string section, string key, string parameter)
        {
            this.m_strSection = section;
            this.m_strKey = key;
            this.m_strParameter = parameter;
            this.m_blDoubleQuotation = false;
        }

        /// <summary>
        /// セクション名
        /// </summary>
        public string Section
        {
            get { return this.m_strSection; }
            set { this.m_strSection = value; }
        }

        /// <summary>
        /// キー名
        /// </summary>
        public string Key
        {
            get { return this.m_strKey; }
            set { this.m_strKey = value; }
        }

        /// <summary>
        /// 設定値
        /// </summary>
        public string Parameter
        {
            get { return this.m_strParameter; }
            // CIniFileAccess sets this in place when an existing key gets a new value, so every
            // list holding this object sees the change.
            set { this.m_strParameter = value; }
        }

        /// <summary>
        /// Get/Set ダブルクォーテーションを設定値に含める／含めないを指定
        /// </summary>
        public bool blDoubleQuotation
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return this.m_blDoubleQuotation; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { this.m_blDoubleQuotation = value; }
        }

    }
}
