using System;
using System.Windows.Forms;
using com.taldaza.Wizard;
using com.taldaza.Wizard.Forms;
using Xunit;

namespace com.taldaza.Tests
{
	[Collection("Program")]
	public class FormMainTests
	{
		private readonly ProgramFixture _program;

		public FormMainTests(ProgramFixture program)
		{
			_program = program;
		}

		[Fact]
		public void NavigatorCommandsOpenTheirWindows()
		{
			_program.FormMain.ShowNavigator();
			Assert.NotNull(_program.Child<FormNavigator>());
			_program.FormMain.ShowDatabase();
			Assert.NotNull(_program.Child<FormDatabase>());
			_program.FormMain.ShowCharts();
			Assert.NotNull(_program.Child<FormChart>());
			_program.FormMain.ShowStrobe();
			Assert.NotNull(_program.Child<FormStrobeImage>());
			_program.FormMain.ShowCapture();
			Assert.NotNull(_program.Child<FormCaptureVideo>());
			_program.FormMain.ShowSettings();
			Assert.NotNull(_program.Child<FormSettings>());
		}
	}
}
