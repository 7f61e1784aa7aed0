using System;

namespace PcCtlUtPro4
{
	/// <summary>
	/// 調整値の変更を記録する Undo 用の情報です。
	/// </summary>
	public class CEventGainChange : IDisposable
	{
		#region 内部で使用している列挙型
		/// <summary>
		/// 出来事
		/// </summary>
		public enum CHANGE_GAIN
		{

			/// <summary>
			/// 輝度
			/// </summary>
			CG_BRIGHTNESS,

			/// <summary>
			/// コントラスト
			/// </summary>
			CG_CONTRAST,

			/// <summary>
			/// 色の濃さ
			/// </summary>
			CG_COLOR,

			/// <summary>
			/// 色あい
			/// </summary>
			CG_HUE,

			/// <summary>
			/// シャープネス
			/// </summary>
			CG_SHARPNESS,

			/// <summary>
			/// 音量
			/// </summary>
			CG_VOLUME,

			/// <summary>
			/// 輝度 Ｒ
			/// </summary>
			CG_WHTBAL_BRIGHTNESS_R,

			/// <summary>
			/// 輝度 Ｇ
			/// </summary>
			CG_WHTBAL_BRIGHTNESS_G,

			/// <summary>
			/// 輝度 Ｂ
			/// </summary>
			CG_WHTBAL_BRIGHTNESS_B,

			/// <summary>
			/// コントラスト Ｒ
			/// </summary>
			CG_WHTBAL_CONTRAST_R,

			/// <summary>
			/// コントラスト Ｇ
			/// </summary>
			CG_WHTBAL_CONTRAST_G,

			/// <summary>
			/// コントラスト Ｂ
			/// </summary>
			CG_WHTBAL_CONTRAST_B,

			/// <summary>
			/// 色温度
			/// </summary>
			CG_COLOR_TEMPERATURE,

			/// <summary>
			/// 3D 漏れ光補正
			/// </summary>
			CG_3D_DARK_TIME,

			/// <summary>
			/// 3D 同期反転設定
			/// </summary>
			CG_3D_SYNC_INVERT,

			/// <summary>
			/// 3D 同期遅延設定
			/// </summary>
			CG_3D_SYNC_DELAY,

			/// <summary>
			/// 3D 同期基準設定
			/// </summary>
			CG_3D_SYNC_REFERENCE, 
		}
		#endregion

		#region メンバー
		/// <summary>
		/// 変更前の値
		/// </summary>
		protected int m_intOldValue;

		/// <summary>
		/// 変更後の値
		/// </summary>
		protected int m_intNewValue;

		/// <summary>
		/// どのパラメータを変更したのか
		/// </summary>
		protected CHANGE_GAIN m_cgKind;
		#endregion

		#region プロパティ
		/// <summary>
		/// 変更前の値を参照する
		/// </summary>
		public int OldValue
		{
			get
			{
				return( m_intOldValue );
			}
		}

		/// <summary>
		/// 変更後の値を参照する
		/// </summary>
		public int NewValue
		{
			get
			{
				return( m_intNewValue );
			}
		}

		/// <summary>
		/// 変更したパラメータのタイプを参照する
		/// </summary>
		public CHANGE_GAIN Kind
		{
			get
			{
				return( m_cgKind );
			}
		}
		#endregion

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="intOldValue">変更前の値</param>
		/// <param name="intNewValue">変更後の値</param>
		/// <param name="cgKind">どのパラメータか</param>
		public CEventGainChange(int intOldValue, int intNewValue, CHANGE_GAIN cgKind)
		{
			// The values are stored as given, with no range check. The instance cannot be changed
			// after construction.
			m_intOldValue = intOldValue;
			m_intNewValue = intNewValue;
			// Kind takes its number from the enum order, so inserting a member renumbers the ones
			// after it.
			m_cgKind = cgKind;
		}

		/// <summary>
		/// オブジェクトの終了処理
		/// </summary>
		/// <param name="disposing">動作コード</param>
		protected virtual void Dispose(bool disposing)
		{
		}

		/// <summary>
		/// デストラクタ
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			// The class has no finalizer. The call keeps the usual dispose pattern for subclasses.
			GC.SuppressFinalize(this);
		}
	}
}
