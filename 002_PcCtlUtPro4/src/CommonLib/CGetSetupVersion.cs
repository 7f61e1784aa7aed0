using System.Reflection;

namespace CommonLib
{
	/// <summary>
	/// The version of the installed set-up. There is no installer here, so it is the version of
	/// the program's assembly.
	/// </summary>
	public class CGetSetupVersion
	{
		/// <returns>a version such as "1.0.0.0"; never null</returns>
		public string GetSetupVersion()
		{
			return Assembly.GetExecutingAssembly().GetName().Version.ToString();
		}
	}
}
