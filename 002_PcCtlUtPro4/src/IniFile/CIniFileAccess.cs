/*
 * Loads INI text into memory, lets callers read and change keys there, and writes the result back
 * to disk. FileToIni, with LineToSection and LineToKey, turns every line into an IniData entry in
 * m_IniDataArray; comment, blank and unusable lines become entries with an empty key.
 * m_SectionList maps each upper-cased section name to the index of that section's first entry.
 * _SetIniString is the one mutator: it edits entries in place, inserts new ones at the end of a
 * section, shifts the stored start indexes and records removals in m_DeleteList. WriteIniFile
 * re-reads the file into the W fields, replays those removals, merges every in-memory entry over
 * the copy and writes it out, so keys on disk that are not in memory are kept unless removed here.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace IniFile
{
	/// <summary>
	/// INIファイルを格納するクラス
	/// </summary>
	public partial class CIniFileAccess
	{
		/// <summary>
		//  文字コードの定数宣言
		/// </summary>
		public const string CODEPAGE_SHIFTJIS= "shift_jis";
		public const string CODEPAGE_UTF16   = "UTF-16";
		public const string CODEPAGE_DEFAULT = "shift_jis";
		#region 内部変数

		/// <summary>
		/// ファイル全体の内容
		/// </summary>
		protected string        m_FileData;
		/// <summary>
		/// Holds the file text as re-read at write time, then the merged text that WriteIniFile
		/// writes.
		/// </summary>
		protected string		m_FileDataW;

		/// <summary>
		/// ファイルのパス
		/// </summary>
		protected string        m_FilePath;

		// ストリーム
		protected StreamReader  m_StreamReader = null;

		// 初期化されたのがストリームの場合
		protected bool m_blUseStream;

        /// <summary>
        /// Get/Set ファイルを読み込み専用
        /// </summary>
        protected bool m_blReadOnly;

		/// <summary>
		/// イニーデータ
		/// </summary>
		protected ArrayList     m_IniDataArray;

		/// <summary>
		/// セクション 一覧
		/// </summary>
		protected SortedList    m_SectionList;

		/// <summary>
		/// イニーデータ
		/// </summary>
		protected ArrayList     m_IniDataArrayW;

		/// <summary>
		/// セクション 一覧
		/// </summary>
		protected SortedList    m_SectionListW;

		/// <summary>
		/// ファイル上でキー削除すべきものリスト
		/// </summary>
		protected ArrayList     m_DeleteList;
		/// <summary>
		/// True only while _ExecuteDeleteList replays removals, so the _SetIniString calls it makes
		/// do not record the same removals again.
		/// </summary>
		protected bool			m_blDeleteListLock;

        /// <summary>
        /// Get/Set コードページ名
        /// </summary>
        protected string m_CodePageName = CODEPAGE_SHIFTJIS;

        #endregion

        #region コンストラクタ

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="stream"> ストリーム </param>
		public CIniFileAccess(StreamReader stream)
		{
			// 読み取り専用
			m_blUseStream = true;
			// The stream is read to its end and closed during construction, and m_FilePath is not
			// set, so writing needs an explicit path.
			m_blReadOnly  = true;

            /// <summary>
            //  文字コードの設定
            /// </summary>
            m_CodePageName = CODEPAGE_SHIFTJIS;

			// Every constructor creates all five collections first, because parsing and the
			// write-time merge clear and fill them through ref parameters and never allocate them.
			m_IniDataArray  = new ArrayList();
			m_SectionList   = new SortedList();
			m_IniDataArrayW = new ArrayList();
			m_SectionListW  = new SortedList();
			m_DeleteList	= new ArrayList();

			// ストリームの保存
			m_StreamReader = stream;

			//INIファイルの解析
			_ReadIniFile(stream, false, ref m_FileData, ref m_IniDataArray, ref m_SectionList);
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="strPath"> INIファイルのパス </param>
		public CIniFileAccess(string strPath, string strCodePage)
		{
			m_blUseStream = false;
			m_blReadOnly  = false;

            /// <summary>
            //  文字コードの設定
            /// </summary>
            m_CodePageName = strCodePage;

			m_IniDataArray  = new ArrayList();
			m_SectionList   = new SortedList();
			m_IniDataArrayW = new ArrayList();
			m_SectionListW  = new SortedList();
			m_DeleteList	= new ArrayList();

			m_FilePath  = strPath;
			// A missing file raises IOException here, so no object is created.
			_ReadIniFile(strPath, false, ref m_FileData, ref m_IniDataArray, ref m_SectionList);
		}

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="strPath"> INIファイルのパス </param>
        public CIniFileAccess(string strPath)
        {
            // Same as the two-argument constructor, with the Shift_JIS code page.
            m_blUseStream = false;
            m_blReadOnly = false;

            /// <summary>
            //  文字コードの設定
            /// </summary>
            m_CodePageName = CODEPAGE_SHIFTJIS;

            m_IniDataArray = new ArrayList();
            m_SectionList = new SortedList();
            m_IniDataArrayW = new ArrayList();
            m_SectionListW = new SortedList();
            m_DeleteList = new ArrayList();

            m_FilePath = strPath;
            _ReadIniFile(strPath, false, ref m_FileData, ref m_IniDataArray, ref m_SectionList);
        }

		/// <summary>
		/// デフォルトコンストラクタ
		/// </summary>
		public CIniFileAccess()
		{
			// Nothing is read here: the collections start empty and m_CodePageName keeps its field
			// default, so a caller can set entries and then call WriteIniFile with a path.
			m_blUseStream = false;
			m_blReadOnly  = false;

			m_IniDataArray  = new ArrayList();
			m_SectionList   = new SortedList();
			m_IniDataArrayW = new ArrayList();
			m_SectionListW  = new SortedList();
			m_DeleteList	= new ArrayList();

		}

		#endregion

		#region 内部メソッド

		/// <summary>
		/// Records a section and key pair for replay on the next synced write. A null key stands
		/// for the whole section and a null section for all data. Nothing is recorded while the
		/// lock is set.
		/// </summary>
		protected void _AddDeleteList(string section, string key)
		{
			if (!m_blDeleteListLock)
			{
				string [] strItem = new string[2];
				strItem[0] = section;
				strItem[1] = key;
				if( !m_DeleteList.Contains(strItem) )
				{
					m_DeleteList.Add(strItem);
				}
			}
		}

		protected void _ExecuteDeleteList(ref ArrayList iniDataArray, ref SortedList sectionList)
		{
			// The lock is set before the loop because the _SetIniString calls below would
			// otherwise append to m_DeleteList while it is being enumerated, and the foreach would
			// throw.
			m_blDeleteListLock = true;
			foreach(string[] strItem in m_DeleteList)
			{
				// A null parameter makes _SetIniString remove the key, the whole section when the
				// key is null, or all data when the section is null, from the given collections.
				_SetIniString(strItem[0], strItem[1], null, ref iniDataArray, ref sectionList, false);
			}
			// This is the only place the list is emptied, so it keeps growing across writes made
			// with blnNoSync true.
			m_DeleteList.Clear();
			m_blDeleteListLock = false;
		}

		/// <summary>
		/// Reads the whole stream, closes it, and parses the text into the collections passed by
		/// ref, replacing their contents. A null stream throws IOException.
		/// </summary>
		protected void _ReadIniFile(StreamReader stream, [MarshalAs(UnmanagedType.U1)] bool blMsg, ref string fileData, ref ArrayList iniDataArray, ref SortedList sortedList)
		{
			if (stream != null) 
		    {
				try 
				{
					// The text is read and the stream closed before parsing, so a read failure
					// leaves fileData and the collections unchanged.
					fileData = stream.ReadToEnd();
                    stream.Close();
				}
				catch (Exception exp)
				{
					Debug.Print("■ INI Read Error   : ");
					Debug.Print("     - Message    : " + exp.Message);
					Debug.Print("     - HelpLink   : " + exp.HelpLink);
					Debug.Print("     - Source     : " + exp.Source);
					Debug.Print("     - TargetSite : " + exp.TargetSite.ToString());
					Debug.Print("     - StackTrace : " + exp.StackTrace + "\r\n");
					throw exp;
				}

				//文字列の解析処理
				FileToIni(ref fileData, ref iniDataArray, ref sortedList);
			}
			else
			{
				//ファイルがない。
				throw new IOException();
			}
		}

		/// <summary>
		/// Opens the file with the encoding named by m_CodePageName and hands the reader to the
		/// stream overload, which closes it. A missing file throws IOException without touching the
		/// collections.
		/// </summary>
		protected void _ReadIniFile(string strPath, [MarshalAs(UnmanagedType.U1)] bool blMsg, ref string fileData, ref ArrayList iniDataArray, ref SortedList sortedList)
		{
			if (File.Exists(strPath))
			{
				//ファイルを開く
				try 
				{
					StreamReader sr = new StreamReader(strPath, Encoding.GetEncoding(m_CodePageName));

					_ReadIniFile(sr, blMsg, ref fileData, ref iniDataArray, ref sortedList);
				}
				catch (Exception exp)
				{
					Debug.Print("■ INI Read Error   : " + strPath);
					Debug.Print("     - Message    : " + exp.Message);
					Debug.Print("     - HelpLink   : " + exp.HelpLink);
					Debug.Print("     - Source     : " + exp.Source);
					Debug.Print("     - TargetSite : " + exp.TargetSite.ToString());
					Debug.Print("     - StackTrace : " + exp.StackTrace + "\r\n");
					throw exp;
				}
			}
			else
			{
				//ファイルがない。
				throw new IOException();
			}
		}

		/// <summary>
		/// Appends an entry without updating any section index. Only FileToIni calls this, and
		/// FileToIni registers section starts itself.
		/// </summary>
		protected void _AddIniData(string strSection, string strKey, string strParameter, ref ArrayList iniDataArray, [MarshalAs(UnmanagedType.U1)] bool blDoubleQuotation)
		{
			iniDataArray.Add(new IniData(strSection, strKey, strParameter, blDoubleQuotation));
		}

		/// <summary>
		/// Sets, inserts or removes data in the given collections and keeps every start index in
		/// sectionList in step. A null section clears everything, a null key removes the section's
		/// key entries, and a null parameter removes the key. Otherwise the value is updated or a
		/// new entry is added. Removals, and removal requests for data that is not present, go to
		/// the delete list.
		/// </summary>
		protected void _SetIniString(string strSection, string strKey, string strParameter, ref ArrayList iniDataArray, ref SortedList sectionList, [MarshalAs(UnmanagedType.U1)] bool blDoubleQuotation)
		{
			if (strSection == null) 
			{
				// Clears both collections and records a null and null removal, which replays as a
				// full clear of the re-read file.
				sectionList.Clear();
				iniDataArray.Clear();
				_AddDeleteList(null, null);
				return;
			}

			//コメントや大文字・小文字の区別を無視した社内キー名をつくる
			string strSectionU = strSection.ToUpper();

			int i = 0;
			// commentCnt counts the comment entries seen since the last key of this section, so a
			// new key can be inserted before them rather than after them.
			int commentCnt = 0;

			int dataCnt = iniDataArray.Count;
			// Looks the section up by its upper-cased name, the same form FileToIni registers.
			int sectionNo = sectionList.IndexOfKey(strSectionU);
			if (sectionNo == -1)
			{
				// A new section is created only when there is something to store. Its single entry
				// goes at the end of the list, and that index becomes its start.
				if (strKey != null && strParameter != null)
				{
					//最後につっこむ
					iniDataArray.Add(new IniData(strSection, strKey, strParameter, blDoubleQuotation));
					sectionList.Add(strSectionU, iniDataArray.Count - 1);
				}
				else
				{
					// 無くても大丈夫だけど記録 - 書き込みで使用
					_AddDeleteList(strSection, strKey);
				}
				return;
			}

			int sectionStart = (int)sectionList.GetByIndex(sectionNo);
			if (strKey == null) 
			{
				// セクションのみの指定削除
				int count = 0;
				// Removes the key entries from the section start up to the first entry of another
				// section. Comment entries stay in place and are stepped over.
				if (iniDataArray.Count>sectionStart){
					i = sectionStart;
					do {
						IniData data1 = (IniData)iniDataArray[i];
						if (String.Compare(data1.Section, strSection, true) != 0) {
							break;
						}
						if(data1.Key != "")
						{
							iniDataArray.RemoveAt(i);
							count++;
						}
						else
						{
							i ++;
						}
					} while ( iniDataArray.Count>i );
				}
				// Every section that starts after this one moves up by the number of removed
				// entries. Example: keys at 2, 3 and 4 are removed, so a section that started at 5
				// now starts at 2.
				int cnt = sectionList.Count;
				for(i = 0; i < cnt; i ++)
				{
					int start = (int)sectionList.GetByIndex(i);
					if(start > sectionStart)
					{
						sectionList.SetByIndex(i, start - count);
					}
				}
				// The section name leaves the index even when comment entries carrying that name
				// remain.
				sectionList.RemoveAt(sectionNo);
				_AddDeleteList(strSection, strKey);
			}
			else 
			{
				// キーの指定
				// A key matches only within its own section; a comment line (Key "") matches only
				// the same text, so each comment keeps its own line.
				for(i = sectionStart; i < dataCnt; i ++)
				{
					IniData data2 = (IniData)iniDataArray[i];
					if (String.Compare(data2.Key, strKey, true) == 0 && String.Compare(data2.Section, strSection, true) == 0
						&& (strKey != "" || data2.Parameter == strParameter))
					{
						if (strParameter == null)
						{
							// Removing one entry shifts every later section start down by one. The
							// loop breaks right after this, so the old dataCnt is not used again.
							iniDataArray.RemoveAt(i);

							int cnt = sectionList.Count;
							for(int j = 0; j < cnt; j ++)
							{
								int start = (int)sectionList.GetByIndex(j);
								if(start > sectionStart)
								{
									sectionList.SetByIndex(j, start - 1);
								}
							}
							_AddDeleteList(strSection, strKey);
						}
						else 
						{
							// An existing key keeps its position and its original spelling; only
							// the value and the quote flag change.
							data2.Parameter = strParameter;
                            data2.blDoubleQuotation = blDoubleQuotation;
						}
						break;	// 一致するのが見つかった
					}
					else 
					{
						// Comment entries are counted but do not end the scan, so this section's
						// trailing comments and the next section's leading comments are both
						// stepped over.
						if ( data2.Key == "")
						{
							commentCnt ++;
							continue;
						}
						else if (String.Compare(strSection, data2.Section, true) == 0) 
						{
							// A key of this section resets the count, so comments that sit between
							// keys are not treated as trailing.
							commentCnt = 0;
							continue;
						}
						else 
						{
							// セクションが見つからない
							if (strParameter == null)
							{
								// クリア
								_AddDeleteList(strSection, strKey);
								// Reaching another section means the key is absent, but the
								// removal is still recorded so that the write removes the key from
								// the file.
								break;
							}
							// Example: keys at 3 and 4, comments at 5 and 6, next section at 7.
							// Then i=7 and commentCnt=2, so the key is inserted at 5 and every other
							// section that starts at 5 or later shifts by 1.
							iniDataArray.Insert(i - commentCnt, new IniData(strSection, strKey, strParameter, blDoubleQuotation));

							// Other sections at or after the insertion point move down by one.
							// This section's own start is left as it is, so it still points to the
							// section's first entry, which can be the new one.
							int cnt = sectionList.Count;
							for(int j = 0; j < cnt; j ++)
							{
								int start = (int)sectionList.GetByIndex(j);
								if(j != sectionNo && start >= i - commentCnt)
								{
									sectionList.SetByIndex(j, start + 1);
								}
							}
							break;
						}
					}
				}
				// The scan ran past the last entry, so this is the final section, and a new key
				// goes before the trailing comment entries.
				if (i == dataCnt) 
				{
					// リストの中にセクションが見つからない
					if (strParameter == null)
					{
						//クリア
						_AddDeleteList(strSection, strKey);
					}
					else 
					{
						iniDataArray.Insert(i - commentCnt, new IniData(strSection, strKey, strParameter, blDoubleQuotation));

						int cnt = sectionList.Count;
						for(int j = 0; j < cnt; j ++)
						{
							int start = (int)sectionList.GetByIndex(j);
							if(j != sectionNo && start >= i - commentCnt)
							{
								sectionList.SetByIndex(j, start + 1);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Parses fileData line by line into iniDataArray and rebuilds sectionList from scratch. A
		/// section's start index is registered on the first entry after its header. Lines before
		/// any header belong to the section with an empty name.
		/// </summary>
		protected void FileToIni(ref string fileData, ref ArrayList iniDataArray, ref SortedList sectionList)
		{
			int    start   = 0;
			string line;
			int    length;
			string strSection;
			string strKey       = "";
			string strParameter = "";
			string feedCode;
			bool   blDoubleQuotation = false;

			//改行を検出する。
			feedCode = GetFeedCode(fileData);
			if(feedCode == ""){
				feedCode = "\r\n";
			}

			//情報の初期化
			iniDataArray.Clear();
			sectionList.Clear();

			//1行づつ解析し取得する
			strSection = "";
			// bSectionSw starts true so that lines before the first header are registered under
			// the empty section name.
			bool bSectionSw = true;
			// bDupli marks that the current header repeats an earlier section. Lines after it are
			// then kept as raw comment entries instead of keys.
			bool bDupli     = false;
			if (fileData.Length > 0) 
			{
				do 
				{
					// 1行ずつ削除
					length = fileData.IndexOf(feedCode, start) - start;
					// The last line may have no line break after it, so it runs to the end of the
					// text.
					if (length < 0) length = fileData.Length-start;
					line =  fileData.Substring(start, length);

					// セクション
					string strSectionN = LineToSection(line);
					if (strSectionN != "") 
					{
						// A repeated header, compared without regard to case, is stored as a
						// comment line in the previous section instead of reopening that section.
						if(sectionList.ContainsKey(strSectionN.ToUpper()))
						{
							bDupli = true;
							_AddIniData(strSection, "", line, ref iniDataArray, blDoubleQuotation);
						}
						else
						{
							// The new section is not registered yet, so a header followed directly
							// by another header leaves no entry and no index for the first one.
							strSection = strSectionN;
							bSectionSw = true;
							bDupli = false;
						}
					}
					// キー
					else 
					{
						blDoubleQuotation = LineToKey(line, ref strKey, ref strParameter);
						// Lines that are not key=value pairs, and keys under a repeated header,
						// are kept verbatim as comment entries so they can be written back
						// unchanged.
						if (strKey != "" && !bDupli)
							_AddIniData(strSection, strKey, strParameter, ref iniDataArray, blDoubleQuotation);
						else
						{
							_AddIniData(strSection, "", line, ref iniDataArray, blDoubleQuotation);
						}
						if (bSectionSw) 
						{
							// 変更はしないのでcaseInsensitiveにしておく
							sectionList.Add(strSection.ToUpper(), iniDataArray.Count - 1);
							bSectionSw = false;
						}
					}

					// Moves past the line and its line break. Example with a two-character break:
					// a 5-character line at 0 moves start to 7.
					start += (feedCode.Length+length);
				} while (fileData.Length > start);
			}
		}

		/// <summary>
		/// 1行はたしてセクションか判定
		/// </summary>
		/// <param name="strLine"></param>
		/// <returns></returns>
		protected string LineToSection(string strLine) {

			// Returns the trimmed text between a leading [ and the first ], or up to the end of
			// the line if there is no ]. Any other line gives an empty string. Example: "[ Main ]
			// ;x" gives Main. A blank name such as "[ ]" also gives an empty string, so that line
			// is handled as a non-section line.
			string strRet = "";
			if (strLine.Length != 0)
			{
				if (strLine.Substring(0, 1) == "[") 
				{
					// セクション指定と解釈する
					int index = strLine.IndexOf("]");
					if (index == -1) index = strLine.Length;
					strRet = strLine.Substring(1, index-1);

					// 前後にスペースがあれば空にしておく
					strRet = strRet.Trim();
				}
			}
			return strRet;
		}

		/// <summary>
		/// 1行はたしてキーか判定
		/// </summary>
		/// <param name="strLine"></param>
		/// <param name="strKey"></param>
		/// <param name="strParameter"></param>
		/// <returns></returns>
		[return: MarshalAs(UnmanagedType.U1)]
		protected bool LineToKey(string strLine, ref string strKey, ref string strParameter) {
			// 戻り値 ダブルクォーテーションで囲んでいれば、true 
			bool blRetDoubleQuotation = false;

			// Splits key=value at the first =. A ; before the = makes the whole line a comment,
			// while a ; after it stays in the value. Example: a = "x;y" gives key a and value x;y,
			// and returns true.
			int lineCommentPos = strLine.IndexOf(";");		// コメント文字

			int keyPos = strLine.IndexOf("=");
			if (keyPos != -1) 
			{
				if (lineCommentPos == -1 || lineCommentPos > keyPos) 
				{
					//= が存在する かつ　;keyのコメントより前にある
					strKey       = strLine.Substring(0, keyPos);
					strParameter = strLine.Substring(keyPos+1);

					// 名前は空白含まない
					strKey = strKey.Trim();

					// 比較のために打読み状態とする
					string strTemp = 	strParameter = strParameter.Trim();

					// 一応while文にしておく
					while (strTemp.Length >= 2 && strParameter.Substring(0,1) == "\"" && strParameter.Substring(strParameter.Length-1, 1) == "\"" ) {
						// 一個目「"」の位置と二進数の位置が一致、かつ最終文字の前のと後ろの一致
						strParameter = strParameter.Substring(1, strParameter.Length-2);
						blRetDoubleQuotation = true;
						break;
					}
				}
				else
				{
					//noParameterKeyの取り扱い                    
					strKey       ="";
					strParameter ="";
				}
			}
			else 
			{
				strKey       ="";
				strParameter ="";
			}

			return blRetDoubleQuotation;
		}

		protected void AddIniData(string strSection, string strKey, string strParameter, [MarshalAs(UnmanagedType.U1)] bool blDoubleQuotation)
		{
			m_IniDataArray.Add(new IniData(strSection, strKey, strParameter, blDoubleQuotation));
		}

		/// <summary>
		/// Writes the entries in order, each ending in \r\n: comment entries as their raw text, and
		/// key entries as key=value, quoted when the flag is set. A [section] header is written
		/// before a key whose section differs from the previous key's, so keys of the empty-named
		/// section at the start get no header, and a section that holds only comment entries gets
		/// none either.
		/// </summary>
		protected void IniToFile(ref string fileData, ref ArrayList iniDataArray)
		{
			IniData iniData;

			int      dataCnt    = iniDataArray.Count;
			string   strSection ="";
			StringBuilder strBuilder= new StringBuilder();
			int      i;
			for (i = 0; i < dataCnt; i ++) 
			{
				iniData = (IniData)iniDataArray[i];

				if (iniData.Key == "")
				{
					strBuilder.Append( iniData.Parameter + "\r\n" );
					continue;
				}

				if (strSection != iniData.Section)
				{
					strSection = iniData.Section;
					strBuilder.Append( "[" + strSection + "]\r\n" );
				}

                if (iniData.blDoubleQuotation)
                {
                    strBuilder.Append( iniData.Key + "=\"" + iniData.Parameter + "\"\r\n" );
                }
                else
                {
                    strBuilder.Append(iniData.Key + "=" + iniData.Parameter + "\r\n");
                }

			}

			fileData = strBuilder.ToString();

		}

		#endregion

		#region メソッド

		/// <summary>
		/// Replaces the in-memory data with the parsed stream; the stream is closed afterwards.
		/// </summary>
		public void ReadIniFile(StreamReader stream, [MarshalAs(UnmanagedType.U1)] bool blMsg)
		{

			m_StreamReader = stream;

			_ReadIniFile(stream, blMsg, ref m_FileData, ref m_IniDataArray, ref m_SectionList);
		}

		public void ReadIniFile(StreamReader stream)
		{

			m_StreamReader = stream;

			_ReadIniFile(stream, false, ref m_FileData, ref m_IniDataArray, ref m_SectionList);
		}

		/// <summary>
		/// m_FilePath is set before reading, so the parameterless WriteIniFile overloads write to
		/// this path even if the read throws.
		/// </summary>
		public void ReadIniFile(string strPath, [MarshalAs(UnmanagedType.U1)] bool blMsg)
		{
			m_FilePath  = strPath;
			_ReadIniFile(strPath, blMsg, ref m_FileData, ref m_IniDataArray, ref m_SectionList);
		}

		public void ReadIniFile(string strPath)
		{
			m_FilePath  = strPath;
			_ReadIniFile(strPath, false, ref m_FileData, ref m_IniDataArray, ref m_SectionList);
		}

		/// <summary>
		/// A missing key, or a value that int.Parse rejects, yields intDefault. Example: "42" gives
		/// 42, while "4x" gives the default.
		/// </summary>
		public int GetIniInt(string strSection, string strKey, int intDefault)
		{
			int intRet = intDefault ;
			string strParameter = null;

			GetIniString(strSection, strKey, null, ref strParameter);
			if (strParameter != null)
			{
				try
				{
					intRet = int.Parse(strParameter);
				}
				catch (Exception )
				{
                    return intDefault;
				}
			}
			return intRet;
		}

		/// <summary>
		/// strParameter is set to strDefault first, so it stays the default when nothing matches.
		/// The scan runs from the section start until the first entry of another section, key
		/// comparison ignores case, and the first match wins. strSection must not be null, because
		/// it is upper-cased.
		/// </summary>
		public void GetIniString(string strSection, string strKey, string strDefault, ref string strParameter)
		{
			strParameter = strDefault;
			int sectionNo = m_SectionList.IndexOfKey(strSection.ToUpper());
			if (sectionNo != -1) 
			{
				int sectionStart = (int)m_SectionList.GetByIndex(sectionNo);
				int dataCnt      = m_IniDataArray.Count;
				for (int i = sectionStart; i < dataCnt; i ++)
				{
					IniData iniData = (IniData)m_IniDataArray[i];

					if (String.Compare(iniData.Section, strSection, true) != 0) 
					{
						break;
					}

					if (String.Compare(iniData.Key, strKey, true) == 0)
					{
						strParameter = iniData.Parameter;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Fills iniData with the section's entries, comment entries included. The list is cleared
		/// only when the section exists; otherwise it is left as passed. The entries are the stored
		/// objects themselves, so changing them changes the data that is written.
		/// </summary>
		public void GetIniSectionParameters(string strSection, ref ArrayList iniData)
		{
			int sectionNo = m_SectionList.IndexOfKey(strSection.ToUpper());
			if (sectionNo != -1) 
			{
				int sectionStart = (int)m_SectionList.GetByIndex(sectionNo);
				int dataCnt      = m_IniDataArray.Count;
				iniData.Clear();
				for (int i = sectionStart; i < dataCnt; i ++)
				{
					IniData data = (IniData)m_IniDataArray[i];

					if (String.Compare(data.Section, strSection, true) != 0) 
					{
						break;
					}

					iniData.Add(data);
				}
			}
		}

		/// <summary>
		/// Section names come back in the sorted order of the upper-cased keys, but spelled as in
		/// each section's first entry. The empty-named section for lines before the first header is
		/// included when present.
		/// </summary>
		public void GetIniSections(ref ArrayList strSections)
		{
			strSections.Clear();
			if (this.m_SectionList.Count != 0)
			{
				ArrayList arrayList = new ArrayList();
				foreach(string sectionName in this.m_SectionList.Keys)
				{						
					this.GetIniSectionParameters(sectionName, ref arrayList);
					if (arrayList.Count != 0)
					{
                        strSections.Add(((IniData)arrayList[0]).Section);
                    }
				}
			}
		}

		/// <summary>
		/// Clears strKeys first, then adds only the key entries of the section, skipping comment
		/// entries.
		/// </summary>
		public void GetIniKeys(string strSection, ref ArrayList strKeys)
		{
			strKeys.Clear();
			int sectionNo = m_SectionList.IndexOfKey(strSection.ToUpper());

			if (sectionNo != -1) 
			{
				int sectionStart = (int)m_SectionList.GetByIndex(sectionNo);
				int dataCnt      = m_IniDataArray.Count;
				for (int i = sectionStart; i < dataCnt; i ++) 
				{
					IniData iniData = (IniData)m_IniDataArray[i];
					if (String.Compare(iniData.Section, strSection, true) != 0) 
					{
						break;
					}

					if ( iniData.Key.Trim() != "")
					{
						strKeys.Add(iniData.Key);
					}
				}
			}
		}

		/// <summary>
		/// The number is stored as its ToString text, without quotes.
		/// </summary>
		public void SetIniInt(string strSection, string strKey, int intParameter)
		{
			_SetIniString(strSection, 
				strKey, intParameter.ToString(), 
				ref m_IniDataArray, ref m_SectionList, false);
		}

		public void SetIniString(string strSection, string strKey, string strParameter, [MarshalAs(UnmanagedType.U1)] bool blDoubleQuotation)
		{
			_SetIniString(strSection, 
				strKey, strParameter, 
				ref m_IniDataArray, ref m_SectionList, blDoubleQuotation);
		}

		public void SetIniString(string strSection, string strKey, string strParameter)
		{
			_SetIniString(strSection, 
				strKey, strParameter, 
				ref m_IniDataArray, ref m_SectionList, false);
		}

		/// <summary>
		/// Unless blnNoSync is true, re-reads strPath into the W fields and applies the recorded
		/// removals. Every in-memory entry is then laid over that copy, and the result is written
		/// to strPath in the m_CodePageName encoding, replacing the file.
		/// </summary>
		public void WriteIniFile(string strPath, [MarshalAs(UnmanagedType.U1)] bool blMsg, [MarshalAs(UnmanagedType.U1)] bool blnNoSync) 
		{
			// Removals are replayed before the merge, so a key that was removed and then set again
			// in memory ends up set.
			if(!blnNoSync)
			{
				// 競合しないようにファイル内容を再読み込み
				try 
				{
					// A failed read, such as when the file does not exist yet, is ignored. The W
					// collections keep their earlier contents, which are empty on the first write.
					_ReadIniFile(strPath, blMsg, ref m_FileDataW, ref m_IniDataArrayW, ref m_SectionListW);
				}
				catch(Exception )
				{
					// m_FileDataWはnullのままになる　InitialIni で補われる
				}

				// 削除リスト全てを再処理
				_ExecuteDeleteList(ref m_IniDataArrayW, ref m_SectionListW);
			}

			// m_IniDataArrayの内容を m_IniDataArrayWに反映されていく
			int dataCnt =  m_IniDataArray.Count;
			// Comment entries merge by exact text within their section, so existing comments are
			// not duplicated. New keys go to the end of their section, and new sections go to the
			// end of the file.
			for (int i = 0; i < dataCnt; i ++) 
			{
				IniData iniData = (IniData)m_IniDataArray[i];
				_SetIniString(iniData.Section, 	iniData.Key, iniData.Parameter,	ref m_IniDataArrayW, ref m_SectionListW, iniData.blDoubleQuotation);
			}

			// m_IniDataArrayWを文字に変換
			IniToFile(ref m_FileDataW, ref m_IniDataArrayW);

			//ファイルを作る
			try 
			{
				// Creates the target folder if it is missing (a bare file name is in the current one).
				Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(strPath)));

				StreamWriter sr = new StreamWriter(strPath, false, Encoding.GetEncoding(m_CodePageName));

				sr.Write(m_FileDataW);
				sr.Close();
			}
			catch (Exception exp)
			{
				Debug.Print("■ INI Write Error   : " + strPath);
				Debug.Print("     - Message    : " + exp.Message);
				Debug.Print("     - HelpLink   : " + exp.HelpLink);
				Debug.Print("     - Source     : " + exp.Source);
				Debug.Print("     - TargetSite : " + exp.TargetSite.ToString());
				Debug.Print("     - StackTrace : " + exp.StackTrace + "\r\n");
				throw exp;
			}
		}

		public void WriteIniFile(string strPath, [MarshalAs(UnmanagedType.U1)] bool blnNoSync)
		{
			WriteIniFile(strPath, false, blnNoSync);
		}

		public void WriteIniFile(string strPath)
		{
			WriteIniFile(strPath, false, false);
		}

		/// <summary>
		/// Uses the path from the constructor or from the last ReadIniFile call that took a path.
		/// </summary>
		public void WriteIniFile([MarshalAs(UnmanagedType.U1)] bool blnNoSync)
		{
			WriteIniFile(this.m_FilePath, false, blnNoSync);
		}

		public void WriteIniFile()
		{
			WriteIniFile(this.m_FilePath, false, false);
		}

		#endregion

		#region プロパティ

		public string FileData
		{
			get { return this.m_FileData; }
			private set { this.m_FileData = value; }
		}

		public string FilePath
		{
			get { return this.m_FilePath; }
			private set { this.m_FilePath = value; }
		}

		/// <summary>
		/// Returns the live list, so changing it directly bypasses the index upkeep done in
		/// _SetIniString.
		/// </summary>
		public ArrayList IniDataArray
		{
			get { return this.m_IniDataArray; }
		}

		/// <summary>
		/// Keys are upper-cased section names; values are start indexes into IniDataArray.
		/// </summary>
		public SortedList SectionList
		{
			get { return this.m_SectionList; }
		}

		#endregion
	}
}
