/*
 * Drives real WinForms dialogs on the GL thread, covering the new-canvas dialog's numeric fields
 * and Enter key and the theme switch through the settings view model. It also checks the about
 * window's licence text height and that every modal and sub window opens and closes.
 * TestApp.Create builds the view models, and TestApp.Field looks controls up by their field names,
 * so renaming those fields breaks these tests.
 */
using SpriteEditor.Domain.Theme;

namespace SpriteEditor.Tests;

[Collection("GL")]
public class DialogTests
{
	readonly GLFixture gl;

	public DialogTests(GLFixture gl)
	{
		this.gl = gl;
	}

	[Fact]
	public void NewCanvasFieldsClampAndReachTheViewModel() => gl.Run(() =>
	{
		var evm = TestApp.Create();
		using var form = new ModalWindowNewCanvas(evm.SubWindowViewModelFactory.CreateNewCanvas());
		form.Show();
		// Lets the shown form process its pending messages before its controls are read.
		System.Windows.Forms.Application.DoEvents();
		var size = TestApp.Field<ControlGroupNumericFieldArray>(form, "groupCanvasSize").Inputs;
		var grid = TestApp.Field<ControlGroupNumericFieldArray>(form, "groupGridSize").Inputs;
		var gridVisible = TestApp.Field<ControlGroupHeadlineCheckBox>(form, "groupHeadlineGridSize").CheckBox;
		Assert.Equal((256m, 256m), (size[0].Value, size[1].Value));

		size[1].Value = 20000;
		// Values above the maximum clamp to 10000.
		Assert.Equal(10000m, size[1].Value);
		gridVisible.Checked = false;
		// Unchecking grid visibility disables the grid size inputs.
		Assert.False(grid[0].Enabled);

		// Enter takes the typed width, clamped to 1, and confirms the dialog.
		TestApp.Type(size[0].NumericUpDown.Body, "-5", '\r');
		Assert.Equal(1m, size[0].Value);
		// A new view model starts from what the confirmed dialog stored: width 1, height 10000,
		// grid hidden.
		var next = evm.SubWindowViewModelFactory.CreateNewCanvas();
		Assert.Equal(new Size(1, 10000), next.InitialCanvasSize);
		Assert.False(next.InitialGridVisible);
	});

	[Fact]
	public void ThemeSwitchReachesBoundControls() => gl.Run(() =>
	{
		var evm = TestApp.Create();
		using var form = new ModalWindowNewCanvas(evm.SubWindowViewModelFactory.CreateNewCanvas());
		var light = form.BackColor;
		var settings = evm.SubWindowViewModelFactory.CreateEditorSettings().GeneralViewModel;

		// SetTheme applies at once to open forms, and Cancel restores the earlier theme.
		settings.SetTheme(ThemeId.Dark);
		var dark = form.BackColor;
		Assert.NotEqual(light, dark);
		Assert.True(dark.GetBrightness() < light.GetBrightness());
		settings.Cancel();
		Assert.Equal(light, form.BackColor);
	});

	[Fact]
	public void AboutLicencesScrollOverTheirWholeWrappedText() => gl.Run(() =>
	{
		using var form = new ModalWindowAbout(TestApp.Create().SubWindowViewModelFactory.CreateAbout());
		form.Show();
		System.Windows.Forms.Application.DoEvents();
		var body = TestApp.Field<AdvancedTextViewerBody>(TestApp.Field<AdvancedTextViewer>(form, "ctrlLicenses"), "body");
		var label = TestApp.Field<AdvancedLabel>(body, "label");
		using var graphics = label.CreateGraphics();
		// The scrollable content must be at least as tall as the label text measured with wrapping
		// at the label's width.
		Assert.True(body.Content.Height >= graphics.MeasureString(label.Text, label.Font, label.Width).Height);
	});

	[Fact]
	public void EveryWindowOpensAndCloses() => gl.Run(() =>
	{
		var evm = TestApp.Create(out var modal, out var sub);
		// A canvas is created first so that the windows that work on a canvas have one.
		evm.SubWindowViewModelFactory.CreateNewCanvas().OK(new Size(16, 16), true, new Size(8, 8));
		var opened = new List<string>();
		// On idle, records and closes the topmost modal form, so each modal Show call returns and
		// the next one can run.
		EventHandler closeDialog = (s, e) =>
		{
			var form = System.Windows.Forms.Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Modal);
			if (form != null)
			{
				opened.Add(form.GetType().Name);
				form.Close();
			}
		};
		System.Windows.Forms.Application.Idle += closeDialog;
		try
		{
			modal.ShowNewCanvas();
			modal.ShowExportImage();
			modal.ShowExportImageSequence();
			foreach (var page in Enum.GetValues(typeof(EditorSettingsPageType)).Cast<EditorSettingsPageType>())
			{
				modal.ShowEditorSettings(page);
			}
			modal.ShowRenameLayer();
			modal.ShowRenameFrame();
			modal.ShowAnimationSpeed();
			modal.ShowAbout();
		}
		finally
		{
			System.Windows.Forms.Application.Idle -= closeDialog;
		}
		// Seven of the calls open one dialog each, so 13 means the settings loop opened 6, one per
		// page value.
		Assert.Equal(13, opened.Count);

		sub.ShowCanvasResize();
		sub.ShowGridResize();
		sub.ShowMarqueeShiftColor();
		sub.ShowMarqueeTransform();
		sub.ShowLayoutSettings(EditorPanelType.Palette);
		// The sub windows are not modal, so they stay open and are counted directly.
		var windows = System.Windows.Forms.Application.OpenForms.Cast<Form>().ToArray();
		Assert.Equal(5, windows.Length);
		foreach (var window in windows)
		{
			window.Close();
		}
		Assert.Empty(System.Windows.Forms.Application.OpenForms);
	});
}
