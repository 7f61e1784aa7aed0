/*
 * Event data classes for the commands handed to a worker thread. Each one derives from
 * CDataThreadEventBase and adds only a public int array named TargetList. The classes carry
 * identical fields. Code that tells one command from another can therefore do so only by its
 * runtime type.
 */
namespace PcCtlUtPro4
{
	#region CDataThreadEventDisconnect クラスの定義
	public class CDataThreadEventDisconnect : CDataThreadEventBase
	{
		/// <summary>
		/// TargetList has no initializer, so it is null until the sender assigns it. The same holds
		/// for every TargetList below.
		/// </summary>
		public int[] TargetList;
	}
	#endregion

	#region CDataThreadEventGetSetupOptions クラスの定義
	public class CDataThreadEventGetSetupOptions : CDataThreadEventBase
	{
		public int[] TargetList;
	}
	#endregion

	#region CDataThreadEventGetKeystons クラスの定義
	public class CDataThreadEventGetKeystons : CDataThreadEventBase
	{
		public int[] TargetList;
	}
	#endregion

	#region CDataThreadEventGetSharpness クラスの定義
	public class CDataThreadEventGetSharpness : CDataThreadEventBase
	{
		public int[] TargetList;
	}
	#endregion

	#region CDataThreadEventGetHue クラスの定義
	public class CDataThreadEventGetHue : CDataThreadEventBase
	{
		public int[] TargetList;
	}
	#endregion

	#region CDataThreadEventGetColor クラスの定義
	public class CDataThreadEventGetColor : CDataThreadEventBase
	{
		public int[] TargetList;
	}
	#endregion

	#region CDataThreadEventGetContrast クラスの定義
	public class CDataThreadEventGetContrast : CDataThreadEventBase
	{
		public int[] TargetList;
	}
	#endregion

	#region CDataThreadEventGetBrightness クラスの定義
	public class CDataThreadEventGetBrightness : CDataThreadEventBase
	{
		public int[] TargetList;
	}
	#endregion

	#region CDataThreadEventGetVolume クラスの定義
	public class CDataThreadEventGetVolume : CDataThreadEventBase
	{
		public int[] TargetList;
	}
	#endregion

	#region CDataThreadEventGetLampSetups クラスの定義
	public class CDataThreadEventGetLampSetups : CDataThreadEventBase
	{
		public int[] TargetList;
	}
	#endregion

	#region CDataThreadEventAutoAllUpdate クラスの定義
	/// <summary>
	/// AutoAllUpdate has the same shape as the single-item Get commands. Only its type sets it
	/// apart.
	/// </summary>
	public class CDataThreadEventAutoAllUpdate : CDataThreadEventBase
	{
		public int[] TargetList;
	}
	#endregion

	#region CDataThreadEventStop クラスの定義
	public class CDataThreadEventStop : CDataThreadEventBase
	{
		public int[] TargetList;
	}
	#endregion
}
