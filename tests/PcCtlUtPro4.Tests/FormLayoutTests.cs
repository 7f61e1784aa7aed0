using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace PcCtlUtPro4.Tests
{
	/// <summary>
	/// The forms take their layout from their .resx through ApplyResources. A name missing from
	/// a .resx leaves its control at 0,0 with a default size, and a missing .resx makes the
	/// constructor throw.
	/// </summary>
	public class FormLayoutTests
	{
		static CPcCtlUtPro4Data s_Data;

		/// <summary>
		/// One entry per form that has a .resx.
		/// </summary>
		static Form f_Create(string name)
		{
			switch (name)
			{
				case "About": return new About();
				case "FormAdjustment": return new FormAdjustment();
				case "FormProperty": return new FormProperty();
				case "FormOptionSetting": return new FormOptionSetting();
				case "FormChooseProjectorListColumn": return new FormChooseProjectorListColumn();
				case "FormAutoSearchSerial": return new FormAutoSearchSerial();
				case "FormSchedule": return new FormSchedule(f_Data());
				case "FormScheduleEdit": return new FormScheduleEdit(new CScheduleManager(), FormScheduleEdit.EDITMODE.EM_ADD, f_Data());
				case "FormSettingNoOperatingDate": return new FormSettingNoOperatingDate(FormSettingNoOperatingDate.CALENDARMODE.CM_MULTISELECT);
			}
			throw new ArgumentException(name);
		}

		/// <summary>The schedule forms need the program's data (tests/run gives them a temporary HOME).</summary>
		static CPcCtlUtPro4Data f_Data()
		{
			if (s_Data == null)
			{
				s_Data = new CPcCtlUtPro4Data(new string[0]);
			}
			return s_Data;
		}

		[Theory]
		[InlineData("About")]
		[InlineData("FormAdjustment")]
		[InlineData("FormProperty")]
		[InlineData("FormOptionSetting")]
		[InlineData("FormChooseProjectorListColumn")]
		[InlineData("FormAutoSearchSerial")]
		[InlineData("FormSchedule")]
		[InlineData("FormScheduleEdit")]
		[InlineData("FormSettingNoOperatingDate")]
		public void ControlsAreLaidOut(string name)
		{
			using (Form form = f_Create(name))
			{
				var resources = new ComponentResourceManager(form.GetType());
				Assert.NotNull(resources.GetObject("$this.ClientSize"));
				f_CheckChildren(form, resources);
			}
		}

		/// <summary>
		/// Checks the named controls that the .resx leaves visible (code may hide some later; inner
		/// parts of controls have no name): each has a place from the .resx, no two siblings share
		/// one, and a plain label has a text. Tab pages share their place by design, and a label
		/// with a border and no text is a line or frame.
		/// </summary>
		static void f_CheckChildren(Control parent, ComponentResourceManager resources)
		{
			var shown = new System.Collections.Generic.List<Control>();
			foreach (Control c in parent.Controls)
			{
				if (c.Name != "" && (!(resources.GetObject(c.Name + ".Visible") is bool visible) || visible))
				{
					shown.Add(c);
				}
			}
			for (int i = 0; i < shown.Count; i++)
			{
				Control c = shown[i];
				if (!(c is TabPage))
				{
					Assert.True(resources.GetObject(c.Name + ".Location") != null, c.Name + " has no place");
					for (int j = i + 1; j < shown.Count; j++)
					{
						Assert.True(c.Location != shown[j].Location, c.Name + " and " + shown[j].Name + " share a place");
					}
				}
				if (c is Label label && label.BorderStyle == BorderStyle.None)
				{
					Assert.True(label.Text != "", c.Name + " has no text");
				}
				f_CheckChildren(c, resources);
			}
		}

		[Fact]
		public void AboutShowsProgramAndProfileVersions()
		{
			using (var about = new About())
			{
				about.ProfileVersion = "3.05.0001";
				about.Show();
				Application.DoEvents();

				string[] version = Application.ProductVersion.Split('.');
				Assert.Equal(Int32.Parse(version[0]) + "." + Int32.Parse(version[1]).ToString("D2"), f_Text(about, "lblAppVer"));
				Assert.Equal("3.05", f_Text(about, "lblProfileVer"));
			}
		}

		static string f_Text(Form form, string name)
		{
			return form.Controls.Find(name, true)[0].Text;
		}
	}
}
