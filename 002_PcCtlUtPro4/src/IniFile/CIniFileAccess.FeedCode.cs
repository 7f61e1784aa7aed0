namespace IniFile
{
	public partial class CIniFileAccess
	{
		/// <summary>
		/// Returns the line feed of the first line break in the text ("\r\n", "\n" or "\r"),
		/// or "" when the text holds none.
		/// </summary>
		protected static string GetFeedCode(string fileData)
		{
			int pos = fileData.IndexOfAny(new char[] { '\r', '\n' });
			if (pos < 0)
			{
				return "";
			}
			if (fileData[pos] == '\n')
			{
				return "\n";
			}
			return (pos + 1 < fileData.Length && fileData[pos + 1] == '\n') ? "\r\n" : "\r";
		}
	}
}
