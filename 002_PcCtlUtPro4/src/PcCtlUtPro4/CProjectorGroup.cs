using CommonLib;
using System;
using System.Collections;

namespace PcCtlUtPro4
{
	/// <summary>
	/// Summary description for CProjectorGroup.
	/// </summary>
	public class CProjectorGroup : IDisposable
	{
		/// <summary>
		/// Edit state of a group name, recorded so that a later save step can tell created, renamed
		/// and deleted groups apart from unchanged ones.
		/// </summary>
		public enum GroupNameEditMode
		{
			GROUP_NOCHANGE,			//	グループ状態に変更はないものを示す値
			GROUP_CREATE,			//	グループの新規追加を行ったものを示す値
			GROUP_RENAME,			//	グループの名称を変更したものを示す値
			GROUP_DELETE,			//	グループを削除したものを示す値
			GROUP_NOUSE,			//	登録有効プロジェクタがないため、使用されていないものを示す値
		}

        public int              m_intGroupID;
		public GroupNameEditMode m_intGroupNameEditMode;
		public string			m_FullPath;			//	"社内,第二営業部"
		/// <summary>
		/// Keyed by sort key with the projector ID as value, so enumeration follows sort-key order
		/// rather than ID order.
		/// </summary>
		public SortedList		m_RegisteredProjectorID;//	ソートキーとプロジェクタＩＤで関連づけています。
		protected bool			m_blnAvailable;		//	有効かどうか

		public string GroupIDString 
		{ 
			get { return m_intGroupID.ToString (); } 
		}

		public string FullPath 
		{ 
			get { return m_FullPath; } 
		}

		/// <summary>
		/// Display text is the full path as stored, including any comma separators between levels.
		/// </summary>
		public string DisplayString
		{ 
			get { return m_FullPath;
            }
		}

		public bool IsAvailable 
		{ 
			get { return m_blnAvailable; } 
			set { m_blnAvailable = value; } 
		}

		/// <summary>
		/// A new group starts as unchanged with an empty projector list; callers must set the ID,
		/// path and edit mode themselves.
		/// </summary>
		public CProjectorGroup ()
		{
			m_RegisteredProjectorID = new SortedList ();
			m_intGroupNameEditMode = GroupNameEditMode.GROUP_NOCHANGE;
		}


		// Use C# destructor syntax for finalization code.
		~CProjectorGroup ()
		{
			// Simply call Dispose(false).
			Dispose (false);
		}
		// Implement IDisposable.
		public void Dispose ()
		{
			Dispose (true);
			// Take yourself off the Finalization queue 
			// to prevent finalization code for this object
			// from executing a second time.
			GC.SuppressFinalize (this);
		}

		/// <summary>
		/// SortedList does not implement IDisposable, so the check below never succeeds and nothing
		/// is released here.
		/// </summary>
		protected virtual void Dispose (bool disposing)
		{
			if (disposing)
			{
				// Release disposable objects used by this instance.
				if (m_RegisteredProjectorID is IDisposable)
				{
					((IDisposable) m_RegisteredProjectorID).Dispose ();
				}
			}
			// Release unmanaged resources. If disposing is false, 
			// only the following code is executed. 
		}

	}
}
