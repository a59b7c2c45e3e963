/*
 * Runs the program's start path on the GL thread of the shared "GL" collection fixture.
 * Program.Start opens a canvas file given as an argument, and closing the form writes the settings
 * file with that path. After Program.Listen, a second Program.Send hands file names to the running
 * instance. Each test sets a temporary working directory by hand and restores and deletes it in
 * finally, since the settings file is written relative to it.
 */
using SpriteEditor.Windows;

namespace SpriteEditor.Tests;

[Collection("GL")]
public class StartTests
{
	readonly GLFixture gl;

	public StartTests(GLFixture gl) => this.gl = gl;

	[Fact]
	public void StartOpensTheGivenCanvasAndQuitWritesTheSettings() => gl.Run(() =>
	{
		var previous = Environment.CurrentDirectory;
		var directory = Path.Combine(Path.GetTempPath(), "start-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(directory);
		Environment.CurrentDirectory = directory;
		try
		{
			var path = Path.Combine(directory, "walk.spcv");
			new WindowsCanvasStorage().Save(TestCanvas.New(8, 8), new FilePath(path));

			// The returned handler's form is already visible with the file open, its title
			// starting with the path and " - ".
			var handler = Program.Start([path]);
			Assert.True(handler.Form.Visible);
			Assert.StartsWith(path + " - ", handler.Form.Text);

			handler.Form.Close();
			Assert.True(handler.Form.IsDisposed);
			var settings = File.ReadAllText(Path.Combine(directory, "user_data", "settings.json"));
			// JSON escapes backslashes, so the path is searched for with each backslash doubled.
			Assert.Contains(path.Replace("\\", "\\\\"), settings);
		}
		finally
		{
			Environment.CurrentDirectory = previous;
			Directory.Delete(directory, true);
		}
	});

	[Fact]
	public void ASecondStartHandsItsFilesToTheRunningProgram() => gl.Run(() =>
	{
		var previous = Environment.CurrentDirectory;
		var directory = Path.Combine(Path.GetTempPath(), "start-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(directory);
		Environment.CurrentDirectory = directory;
		MainWindowHandler? handler = null;
		try
		{
			var walk = Path.Combine(directory, "walk.spcv");
			var run = Path.Combine(directory, "run.spcv");
			new WindowsCanvasStorage().Save(TestCanvas.New(8, 8), new FilePath(walk));
			new WindowsCanvasStorage().Save(TestCanvas.New(8, 8), new FilePath(run));
			handler = Program.Start([walk]);
			Program.Listen(handler);

			// Only the file name is sent, yet the title check below expects the full path inside
			// the temporary directory.
			Assert.True(Program.Send(["run.spcv"]));
			// The handoff arrives later, so this polls up to 100 times at 50 ms, about five
			// seconds, pumping messages with DoEvents so the form can handle it.
			for(var i = 0; i < 100 && !handler.Form.Text.StartsWith(run); i++) {
				Thread.Sleep(50);
				System.Windows.Forms.Application.DoEvents();
			}
			Assert.StartsWith(run + " - ", handler.Form.Text);

			handler.Form.Close();
			// Once the form is closed, Send is expected to find no running instance and return
			// false.
			Assert.False(Program.Send([]));
		}
		finally
		{
			// Closes the form only when an assertion failed before the test closed it, so no
			// window is left open.
			if (handler?.Form.IsDisposed == false) handler.Form.Close();
			Environment.CurrentDirectory = previous;
			Directory.Delete(directory, true);
		}
	});
}
