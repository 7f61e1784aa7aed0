namespace PcCtlUtPro4
{
	/// <summary>
	/// PJ_MODEL_IMAGE_INFO ‚ÌäT Ž¾Å‚·B
	/// </summary>
	public class PJ_MODEL_IMAGE_INFO
	{
		public string	strModelImage;
		public string	strModelID;
		// ‹¤’Ê‹@\
		public bool	blnCommon;
		public byte	bytCmnModelID;
		public byte	bytCmnModelYear;
	}
}
