using System.Collections;
using System.IO;
using IniFile;
using Xunit;

namespace PcCtlUtPro4.Tests
{
	public class IniFileTests
	{
		[Fact]
		public void SectionWithCommentSurvivesRoundTrip()
		{
			string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(dir);
			string path = Path.Combine(dir, "user.lst");
			// Written with LF line endings; the writer emits CRLF, which the asserts below check.
			File.WriteAllText(path, "; list of projectors\n[Setting 001]\nSettingName=Hall\n; port\nLanPort=7142\n");

			var ini = new CIniFileAccess(path);
			ini.SetIniString("Setting 001", "SettingName", "Lobby");
			// Setting a key in a section that does not exist yet creates the section.
			ini.SetIniInt("Setting 002", "LanPort", 7000);
			ini.WriteIniFile(path);

			string text = File.ReadAllText(path);
			Assert.Contains("; list of projectors\r\n", text);
			Assert.Contains("; port\r\n", text);

			var back = new CIniFileAccess(path);
			string name = "";
			back.GetIniString("Setting 001", "SettingName", "", ref name);
			Assert.Equal("Lobby", name);
			// Keys that were not written keep their original values.
			Assert.Equal(7142, back.GetIniInt("Setting 001", "LanPort", 0));
			Assert.Equal(7000, back.GetIniInt("Setting 002", "LanPort", 0));
			var sections = new ArrayList();
			back.GetIniSections(ref sections);
			Assert.True(sections.Contains("Setting 002"));
		}
	}
}
