namespace PJData
{
	/// <summary>
	/// The State value of the power and mute commands: 1 is on, any other value is off.
	/// </summary>
	public static class DevicePowerStatus
	{
		public const int PowerOn = 1;
	}

	/// <summary>
	/// Running state codes as the projector reports them: 0 is standby and 1 to 5 count as
	/// powered (CProjectorData.PowerState). RUNNING_STATE is the same set under its other name.
	/// </summary>
	public class PjRunningState
	{
		public const int Standby = 0;
		public const int CoolingTimeM1 = 1;
		public const int CoolingTime0 = 2;
		public const int CoolingTime1 = 3;
		public const int CoolingTime2 = 4;
		public const int WarningTime = 5;
		/// <summary>The state a scheduled power on shows offline until the next read.</summary>
		public const int Warming = WarningTime;

		protected PjRunningState()
		{
		}
	}

	/// <summary>
	/// The name the power toggle uses for PjRunningState.
	/// </summary>
	public sealed class RUNNING_STATE : PjRunningState
	{
		private RUNNING_STATE()
		{
		}
	}

	/// <summary>
	/// Input terminal codes, as SetInputTerminal sends them. IMTYPE is
	/// the same set under the name the schedule path uses. Inside CProjectorDataThread the bare
	/// name InputTerminal is the inherited property, so write PJData.InputTerminal there.
	/// </summary>
	public class InputTerminal
	{
		public const int Computer1 = 1;
		public const int ComponentOrYPbPr = 16;
		public const int Component3 = 18;
		/// <summary>The network (LAN) input.</summary>
		public const int PjLink = 32;

		public const int IM_COMPUTER1 = Computer1;
		public const int IM_COMPONENT1 = ComponentOrYPbPr;
		public const int IM_COMPONENT3 = Component3;

		protected InputTerminal()
		{
		}
	}

	/// <summary>
	/// The name the schedule path uses for InputTerminal.
	/// </summary>
	public sealed class IMTYPE : InputTerminal
	{
		private IMTYPE()
		{
		}
	}

	/// <summary>
	/// Model bytes of the models that need their own handling, named after CProjectorData's
	/// model, type and year codes.
	/// </summary>
	public static class ModelConst
	{
		public enum Fixed
		{
			NP_PX700 = (int)CProjectorData.PJ_MODEL.NP_MODEL,
		}
	}

	/// <summary>
	/// Type bytes of the models in ModelConst.Fixed. Inside CProjectorDataThread the bare name
	/// ModelType is the inherited property, so write PJData.ModelType there.
	/// </summary>
	public static class ModelType
	{
		public enum NP_PX700_FIX
		{
			NORMAL = (int)CProjectorData.NP_PJ_MODEL.MDL_NP_BASIC,
		}
	}

	/// <summary>
	/// Year bytes (CProjectorData.PJ_MODEL_YEAR).
	/// </summary>
	public enum Year
	{
		Y2005 = (int)CProjectorData.PJ_MODEL_YEAR.MODEL_2005,
	}

	/// <summary>
	/// The 3D items GetAllGainProc walks: the options from OPTION_3D_TYPE up to, not including,
	/// INFO_3D_VALUE_MIN, each read with the id item - INFO_3D_GAIN_MAX (_3D_PARAM_ID 1 to 4).
	/// </summary>
	public enum GET_3D_KIND_ITEM
	{
		INFO_3D_GAIN_MAX = 0,
		OPTION_3D_TYPE = INFO_3D_GAIN_MAX + (int)_3D_PARAM_ID.DARK_TIME,
		INFO_3D_VALUE_MIN = INFO_3D_GAIN_MAX + (int)_3D_PARAM_ID.SYNC_REFERENCE + 1,
	}

	/// <summary>
	/// The kinds of CSetupOptionsArgs entries, under the name the lamp set-up path uses.
	/// </summary>
	public static class CSetupArgsKind
	{
		public const CSetupOptionsArgs.EXTRA_SETUP_ID SAK_LAMP = CSetupOptionsArgs.EXTRA_SETUP_ID.EXSTUP_LAMP;
	}
}
