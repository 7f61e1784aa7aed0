/*
 * Tests CPcCtlUtPro4Data as the program builds it from its start arguments, together with user
 * list files written to temporary paths. One list is loaded from a file, saved to the default
 * location, and loaded again by a fresh instance. That instance's settings, connect names, serial
 * port and group membership are then checked. A list with a different header is refused with -2 by
 * both the check and the load.
 */
using System.IO;
using System.Text;
using CultureLib;
using Microsoft.Win32;
using PJData;
using Xunit;

namespace PcCtlUtPro4.Tests
{
	/// <summary>CPcCtlUtPro4Data built as the program starts it, and its user list.</summary>
	public class UserListTests
	{
		/// <summary>
		/// A list must carry this header to be accepted; the refused list below differs only in its
		/// MagicCode.
		/// </summary>
		const string HEADER = "[Header Info]\r\nMagicCode=258-0017-686-1-5F\r\nRevCode=Rev.1.0\r\n";

		static string WriteList(string strText)
		{
			string strPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".lst");
			// The text is written in code page 932, and its CRLF line ends come from the strings
			// themselves.
			File.WriteAllText(strPath, strText, Encoding.GetEncoding(932));
			return strPath;
		}

		[Fact]
		public void StartArgumentsPickTheLanguageAndTheProfilesLoad()
		{
			using (var data = new CPcCtlUtPro4Data(new[] { "/lang:de", "/bootimport" }))
			{
				Assert.Equal(CLanguageCodeTable.LANGUAGE_CODE.LC_GERMAN, data.m_LanguageCode.CurrentLanguageCode);
				Assert.False(data.Profiles.IsError);
				CProfile profile = null;
				Assert.True(data.Profiles.f_GetProfile(0x12, 0x00, 0x09, 0x00, ref profile));
				Assert.True(data.Profiles.f_GetProfile(0x12, 0x00, 0x08, 0x01, ref profile));
				// The data sets up 24 detail columns from the start.
				Assert.Equal(24, data.m_arrPjListDetailColumns.Count);
				Assert.True(data.OptionSetting.ShowImportOption);
			}
		}

		[Fact]
		public void UserListLoadsAndSavesBackWithItsGroups()
		{
			// The settings store is cleared so that earlier runs leave nothing behind.
			Registry.CurrentUser.DeleteSubKeyTree(@"Software\PcCtlUtPro4", false);
			// Group 256 is a backslash path under Hall; Right belongs to both groups, so each
			// group should list two projectors.
			string strList = WriteList(HEADER
				+ "[Group]\r\n001=\"Hall\"\r\n256=\"Hall\\Back\"\r\n"
				+ "[Setting 001]\r\nSettingName=Left\r\nComment=stage\r\nDeviceType=LAN\r\nLanType=IP\r\nIPAddress=192.168.0.10\r\nLanPort=7142\r\nEnabled=True\r\nGroupList=1\r\n"
				+ "[Setting 002]\r\nSettingName=Right\r\nDeviceType=LAN\r\nLanType=HOST\r\nHostName=pj-right\r\nLanPort=7000\r\nEnabled=False\r\nGroupList=1,256\r\n"
				+ "[Setting 003]\r\nSettingName=Booth\r\nDeviceType=Serial\r\nCommPort=COM2\r\nEnabled=True\r\nGroupList=256\r\n");
			using (var data = new CPcCtlUtPro4Data(new string[0]))
			{
				Assert.Equal(0, data.LoadUserList(strList));
				// SaveUserList with no path writes to the place that the no-argument LoadUserList
				// below reads from.
				Assert.Equal(0, data.SaveUserList());
				data.DeleteAllProjectors();
			}
			using (var data = new CPcCtlUtPro4Data(new string[0]))
			{
				Assert.Equal(0, data.LoadUserList());
				Assert.Equal(3, data.f_GetProjectorCount());
				// IDs follow the setting sections in order: 001 becomes 1, 002 becomes 2 and 003
				// becomes 3.
				CProjectorDataThread left = data.f_GetProjectorData(1), right = data.f_GetProjectorData(2), booth = data.f_GetProjectorData(3);
				Assert.Equal(new[] { "Left", "192.168.0.10", "7142", "stage" }, new[] { left.SettingName, left.ConnectName, left.ConnectNumber, left.Comment });
				Assert.Equal(new[] { "Right", "pj-right", "7000" }, new[] { right.SettingName, right.ConnectName, right.ConnectNumber });
				Assert.False(right.CheckEnabled);
				Assert.Equal(PelviNex.DeviceType.SERIAL, booth.ConnectType);
				Assert.Equal("COM2", booth.ConnectName);
				Assert.Equal(2, data.m_ProjectorGroups.Count);
				foreach (CProjectorGroup group in data.m_ProjectorGroups)
				{
					// Hall holds projectors 1 and 2 through GroupList 1; the other group holds 2
					// and 3 through 256.
					int[] expected = group.m_FullPath == "Hall" ? new[] { 1, 2 } : new[] { 2, 3 };
					Assert.Equal(group.m_FullPath == "Hall" ? 1 : 256, group.m_intGroupID);
					Assert.Equal(expected, new System.Collections.ArrayList(group.m_RegisteredProjectorID.Values).ToArray(typeof(int)));
				}
				data.DeleteAllProjectors();
			}
		}

		[Fact]
		public void ListWithAnotherHeaderIsRefused()
		{
			string strList = WriteList("[Header Info]\r\nMagicCode=something-else\r\n[Setting 001]\r\nSettingName=Left\r\nIPAddress=192.168.0.10\r\n");
			using (var data = new CPcCtlUtPro4Data(new string[0]))
			{
				// Both calls refuse the list with -2, and no projector is registered.
				Assert.Equal(-2, data.CheckUserList(strList));
				Assert.Equal(-2, data.LoadUserList(strList));
				Assert.Equal(0, data.f_GetProjectorCount());
			}
		}
	}
}
