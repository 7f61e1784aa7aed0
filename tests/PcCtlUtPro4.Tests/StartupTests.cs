/*
 * Tests program startup: parsing the language and boot-import switches, the language table and the
 * culture it sets, the model profile list, resource lookups, and the per-user settings store as
 * read by a new instance. The language test restores the thread culture in finally and clears the
 * default culture for new threads. The two store tests first delete the CurrentUser tree under
 * REG_ROOT, and they refuse to do so unless the personal folder lies under the temp path.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Threading;
using CommonLib;
using CultureLib;
using Microsoft.Win32;
using PJData;
using Xunit;

namespace PcCtlUtPro4.Tests
{
	public class StartupTests
	{
		[Fact]
		public void LanguageArgumentSetsTheCultureOfEveryThread()
		{
			// Switches may start with '-' or '/', and the language switch matches regardless of
			// case, as this test and the next one show.
			var args = new CPcCtlUtPro4Arguments(new[] { "user.lst", "/bootimport", "-LANG:ja" });
			var table = new CLanguageCodeTable();
			CultureInfo saved = Thread.CurrentThread.CurrentUICulture;
			try
			{
				// A known language code returns 0.
				Assert.Equal(0, table.SetLanguageCodeByArg(args.Language));
				Assert.Equal(CLanguageCodeTable.LANGUAGE_CODE.LC_JAPANESE, table.CurrentLanguageCode);
				table.SetCulture();
				string workerCulture = null;
				// The worker is started after SetCulture, so it shows whether the culture reaches
				// new threads as well as the current one.
				var worker = new Thread(() => workerCulture = Thread.CurrentThread.CurrentUICulture.Name);
				worker.Start();
				worker.Join();
				Assert.Equal("ja", Thread.CurrentThread.CurrentUICulture.Name);
				Assert.Equal("ja", workerCulture);
				Assert.True(args.BootImport);
			}
			finally
			{
				Thread.CurrentThread.CurrentUICulture = saved;
				// Clearing the default culture keeps this setting from carrying into threads
				// started by later tests.
				CultureInfo.DefaultThreadCurrentUICulture = null;
			}
		}

		[Fact]
		public void MissingOrUnknownLanguageIsRefusedAndKeepsTheLanguage()
		{
			var table = new CLanguageCodeTable();
			table.CurrentLanguageCode = CLanguageCodeTable.LANGUAGE_CODE.LC_CHINESE;
			var none = new CPcCtlUtPro4Arguments(new string[0]);
			Assert.Null(none.Language);
			Assert.False(none.BootImport);
			// A null language and an unknown code both give a negative result and leave
			// CurrentLanguageCode unchanged.
			Assert.True(table.SetLanguageCodeByArg(none.Language) < 0);
			Assert.True(table.SetLanguageCodeByArg(new CPcCtlUtPro4Arguments(new[] { "/lang:xx" }).Language) < 0);
			Assert.Equal(CLanguageCodeTable.LANGUAGE_CODE.LC_CHINESE, table.CurrentLanguageCode);
		}

		[Fact]
		public void ProfileIniBesideTheProgramGivesEachModelItsProfile()
		{
			using (var list = new CProfileList(CLanguageCodeTable.LANGUAGE_CODE.LC_ENGLISH))
			{
				Assert.False(list.IsError);
				// The ini must hold three profiles, and lens control must be on.
				Assert.Equal(3, list.Profiles.Count);
				Assert.True(list.IsLensCtrl);
				CProfile profile = null;
				// A 6-digit code fits any base.
				Assert.True(list.f_GetProfile(0x12, 0x00, 0x09, 0x07, ref profile));
				Assert.True(profile.Adjustment3D);
				Assert.Equal(5, profile.InputTerminalCount);
				// This is the same family under another code: the second model has no 3D
				// adjustment and three input terminals.
				Assert.True(list.f_GetProfile(0x12, 0x00, 0x08, 0x01, ref profile));
				Assert.False(profile.Adjustment3D);
				Assert.Equal(3, profile.InputTerminalCount);
				// An 8-digit code needs its base; an unknown model gets the dummy, named from the
				// Profile resources.
				Assert.False(list.f_GetProfile(0x12, 0x00, 0x08, 0x02, ref profile));
				// f_GetProfile returns false but still hands back a dummy profile through ref.
				Assert.True(profile.IsDummyProfile);
				Assert.Equal("Computer 1", ((CInputTerminal)profile.Terminals.Terminals[0]).Name);
			}
		}

		/// <summary>
		/// Known keys give their text; an unknown key, or an unknown resource set, gives back the
		/// key itself.
		/// </summary>
		[Theory]
		[InlineData("PcCtlUtPro4Res", "MainPjListColumnSettingName", "Setting Name")]
		[InlineData("PJDataRes", "MsgCommandNotSupport", "The projector does not support this command.")]
		[InlineData("PcCtlUtPro4Res", "NoSuchKey", "NoSuchKey")]
		[InlineData("NoSuchSet", "MainPjListColumnSettingName", "MainPjListColumnSettingName")]
		public void ResourceAccessGivesTheTextOrTheKey(string set, string key, string expected)
		{
			using (var res = new CResourceAccess(set))
			{
				Assert.Equal(expected, res.GetString(key));
			}
		}

		/// <summary>Empties the store; refuses to run against the real home.</summary>
		private static void f_ClearStore()
		{
			// Nothing is deleted unless the personal folder lies under the temp path; otherwise
			// the assert fails first.
			Assert.True(Environment.GetFolderPath(Environment.SpecialFolder.Personal).StartsWith(Path.GetTempPath().TrimEnd('/')),
				"HOME must be a temporary folder (tests/run sets it)");
			// Passing false makes a missing tree not an error, so a first run also works.
			Registry.CurrentUser.DeleteSubKeyTree(CPcCtlUtPro4Reg.REG_ROOT, false);
		}

		[Fact]
		public void SettingsWrittenWithWriteRegistryAllComeBackInANewInstance()
		{
			f_ClearStore();
			DateTime dtHoliday = new DateTime(2026, 12, 24);
			// An empty argument list builds the data as the program does when started with no
			// switches.
			using (var data = new CPcCtlUtPro4Data(new string[0]))
			{
				data.CSVExportPath = "/tmp/csv";
				data.ScheduleFilePath = "/tmp/Schedule.scd";
				data.MainPosX = 10; data.MainPosY = 20; data.MainPosWidth = 640; data.MainPosHeight = 480;
				data.ErrorPainVisible = false;
				data.PjListSortID = 1;
				data.IsPjListSortAssending = false;
				// Column 1 is shown at width 99 and column 2 is moved to display index 5; both
				// changes must come back.
				var column = (CListViewColumnStatus)data.m_arrPjListDetailColumns[1];
				column.Visible = true;
				column.Width = 99;
				((CListViewColumnStatus)data.m_arrPjListDetailColumns[2]).DisplayIndex = 5;
				data.MailSetting.SMTPServer = "127.0.0.1";
				data.MailSetting.ToAddress.Add("a@example.com");
				data.MailSetting.ToAddress.Add("b@example.com");
				data.MailSetting.nAuthorityMethod = (int)CMailSetting.AuthorityMethod.SMTP_AUTH;
				data.MailSetting.IsSendEnable = true;
				data.OptionSetting.AutoUpdateInterval = 30;
				data.OptionSetting.BootImportPath = "/tmp/user.lst";
				data.OptionSetting.SaveTransportLog = true;
				data.NoOperatingDate.Add(dtHoliday);
				// This one call writes every part; a second instance then reads the store after
				// this one is disposed.
				data.WriteRegistryAll();
			}
			using (var back = new CPcCtlUtPro4Data(new string[0]))
			{
				Assert.Equal("/tmp/csv", back.CSVExportPath);
				Assert.Equal("/tmp/Schedule.scd", back.ScheduleFilePath);
				// A stored position and size also set ReadPosMain and ReadSizeMain on reading.
				Assert.True(back.ReadPosMain && back.ReadSizeMain);
				Assert.Equal(new[] { 10, 20, 640, 480 }, new[] { back.MainPosX, back.MainPosY, back.MainPosWidth, back.MainPosHeight });
				Assert.False(back.ErrorPainVisible);
				// SchedulePainVisible was left untouched and reads back as true.
				Assert.True(back.SchedulePainVisible);
				Assert.Equal(1, back.PjListSortID);
				Assert.False(back.IsPjListSortAssending);
				var column = (CListViewColumnStatus)back.m_arrPjListDetailColumns[1];
				Assert.True(column.Visible);
				Assert.Equal(99, column.Width);
				Assert.Equal(5, ((CListViewColumnStatus)back.m_arrPjListDetailColumns[2]).DisplayIndex);
				Assert.Equal("127.0.0.1", back.MailSetting.SMTPServer);
				Assert.Equal(new object[] { "a@example.com", "b@example.com" }, back.MailSetting.ToAddress.ToArray());
				Assert.Equal((int)CMailSetting.AuthorityMethod.SMTP_AUTH, back.MailSetting.nAuthorityMethod);
				Assert.True(back.MailSetting.IsSendEnable);
				Assert.Equal(30, back.OptionSetting.AutoUpdateInterval);
				Assert.Equal("/tmp/user.lst", back.OptionSetting.BootImportPath);
				Assert.True(back.OptionSetting.SaveTransportLog);
				Assert.True(back.NoOperatingDate.IsNoOperatingDate(dtHoliday));
				// The holiday lookup goes by day, so the day after is not held.
				Assert.False(back.NoOperatingDate.IsNoOperatingDate(dtHoliday.AddDays(1)));
			}
		}

		[Fact]
		public void WriteStoresOnlyTheSelectedPartsAndReadFillsTheGaps()
		{
			f_ClearStore();
			using (var reg = new CPcCtlUtPro4Reg())
			{
				reg.MainX = 10;
				reg.MainY = 20;
				reg.OfflineModeMenu = true;
				reg.ScheduleAutoExecute = true;
				reg.MailSetting.SMTPServer = "mail.invalid";
				// Only the mail and offline parts are written, so MainX, MainY and
				// ScheduleAutoExecute must read back as defaults.
				reg.Write(CPcCtlUtPro4Reg.MODE_MAIL | CPcCtlUtPro4Reg.MODE_OFFLINE);
			}
			using (var back = new CPcCtlUtPro4Reg())
			{
				// Read rebuilds parts that were set to null: stored ones come back with their
				// values and the rest get defaults.
				back.PjListColumnStatus = null;
				back.MailSetting = null;
				back.OptionSetting = null;
				back.Read();
				Assert.Equal("mail.invalid", back.MailSetting.SMTPServer);
				Assert.True(back.OfflineModeMenu);
				Assert.False(back.ScheduleAutoExecute);
				Assert.False(back.ReadPosMain);
				Assert.Equal(0, back.MainX);
				Assert.NotNull(back.PjListColumnStatus);
				Assert.NotNull(back.OptionSetting);
				Assert.Equal(COptionSetting.AUTOUPDATEINTERVAL_DEFAULT, back.OptionSetting.AutoUpdateInterval);
			}
		}
	}
}
