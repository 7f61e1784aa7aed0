/*
 * Checks CIniFileAccess on temporary files: values are set in memory, WriteIniFile saves them, and
 * the result is compared as text or read back through a new instance.
 */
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
			// Lines end in \n here while the checks below expect \r\n, so the saved file uses CRLF
			// whatever the input used.
			File.WriteAllText(path, "; list of projectors\n[Setting 001]\nSettingName=Hall\n; port\nLanPort=7142\n");

			var ini = new CIniFileAccess(path);
			ini.SetIniString("Setting 001", "SettingName", "Lobby");
			// Setting 002 is not in the file; setting a key creates the section.
			ini.SetIniInt("Setting 002", "LanPort", 7000);
			ini.WriteIniFile(path);

			string text = File.ReadAllText(path);
			Assert.Contains("; list of projectors\r\n", text);
			Assert.Contains("; port\r\n", text);

			var back = new CIniFileAccess(path);
			string name = "";
			back.GetIniString("Setting 001", "SettingName", "", ref name);
			Assert.Equal("Lobby", name);
			Assert.Equal(7142, back.GetIniInt("Setting 001", "LanPort", 0));
			Assert.Equal(7000, back.GetIniInt("Setting 002", "LanPort", 0));
			var sections = new ArrayList();
			back.GetIniSections(ref sections);
			Assert.True(sections.Contains("Setting 002"));
		}

		[Fact]
		public void EveryCommentAndRepeatedSectionKeepsItsOwnLineOnSave()
		{
			string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			// Holds a comment, a blank line, another comment and a second [Setting 001] after
			// another section.
			string strText = "[Setting 001]\r\nSettingName=Hall\r\n; first\r\n\r\n; second\r\nLanPort=7142\r\n"
				+ "[Setting 002]\r\nSettingName=Lobby\r\n[Setting 001]\r\nSettingName=Old\r\n";
			File.WriteAllText(path, strText);

			var ini = new CIniFileAccess(path);
			string name = "";
			ini.GetIniString("Setting 001", "SettingName", "", ref name);
			// Reading finds the first [Setting 001], not the later one.
			Assert.Equal("Hall", name);
			ini.SetIniInt("Setting 001", "LanPort", 7000);
			ini.WriteIniFile(path);
			// Only the changed value differs: comments, the blank line and the repeated section
			// come back as they were.
			Assert.Equal(strText.Replace("7142", "7000"), File.ReadAllText(path));
		}

		[Fact]
		public void KeysAreSetAndDeletedInTheirOwnSectionOnly()
		{
			string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			File.WriteAllText(path, "[A]\r\nName=a\r\n[B]\r\nPort=1\r\n[C]\r\nPort=3\r\n");
			var ini = new CIniFileAccess(path);

			// A has no Port, though the next section starts with one.
			ini.SetIniInt("A", "Port", 2);
			Assert.Equal(1, ini.GetIniInt("B", "Port", 0));
			// B loses its only key and then gets another; C stays where it is.
			ini.SetIniString("B", "Port", null);
			ini.SetIniString("B", "Name", "b");
			Assert.Equal(3, ini.GetIniInt("C", "Port", 0));
			Assert.Equal(2, ini.GetIniInt("A", "Port", 0));

			ini.WriteIniFile(path);
			// Port lands at the end of A, Name takes the place of B's deleted key, and C is
			// unchanged.
			Assert.Equal("[A]\r\nName=a\r\nPort=2\r\n[B]\r\nName=b\r\n[C]\r\nPort=3\r\n", File.ReadAllText(path));
		}
	}
}
