namespace PelviNex
{
	/// <summary>
	/// The model bytes and model name that PjControl.GetPjSettingInfo reads.
	/// </summary>
	public struct PJ_SETTING_INFO
	{
		public byte ModelID;
		public byte ModelType;
		public byte ModelYear;
		public byte ModelBase;
		/// <summary>The model name as the projector sends it, NUL-padded to 50 bytes.</summary>
		public byte[] ModelName;
	}

	/// <summary>
	/// The running state that PjControl.GetProjectorInfo reads; the mutes, freeze and 1W standby
	/// are 1 for on and 0 for off.
	/// </summary>
	public struct PJ_PROJECTOR_INFO
	{
		/// <summary>0 = standby, 4 = power on; 1 to 5 count as on.</summary>
		public int RunningState;
		/// <summary>1 = on, 0 = off.</summary>
		public int Power;
		/// <summary>The one-byte input code, as SetInputTerminal sends it.</summary>
		public int InputSignal;
		public int PictureMute;
		public int SoundMute;
		public int OSDMute;
		public int Freeze;
		public int Standby1W;
	}

	/// <summary>
	/// The range and value of one gain or 3D parameter (the fields of GAIN_INFO2).
	/// </summary>
	public struct PJ_GAIN_PARAMETER
	{
		/// <summary>As the projector sends it: 2 = adjustable for gains (as COfflineProjector has it),
		/// _3D_ADJ_STATUS (1 = adjustable) for 3D parameters.</summary>
		public byte Status;
		public short MinVal;
		public short MaxVal;
		/// <summary>The default value.</summary>
		public short CenterVal;
		public short CurrentVal;
		public short LargeChange;
		public short SmallChange;
	}
}
