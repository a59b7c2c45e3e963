using SpriteEditor.Application;
using SpriteEditor.Application.Command;
using SpriteEditor.Domain;
using SpriteEditor.Domain.Command;
using SpriteEditor.ViewModel;
using static SpriteEditor.Base.Brabenia;

namespace SpriteEditor.Tests;

[Collection("GL")]
public class JobsPaletteLayerTests
{
	readonly GLFixture gl;

	public JobsPaletteLayerTests(GLFixture gl) => this.gl = gl;

	/// <summary>The editor as the program builds it, with a new width by 1 canvas open.</summary>
	static (EditorViewModel evm, CommandExecutorAppService cmd, ICanvas canvas) open(int width)
	{
		var evm = TestApp.Create();
		evm.SubWindowViewModelFactory.CreateNewCanvas().OK(new Size(width, 1), false, new Size(8, 8));
		var app = TestApp.Field<AppFactory>(evm, "factory");
		return (evm, app.Command.Executor, TestApp.Field<EditorDomainFactory>(app, "domains").CanvasRegistry.CurrentCanvas!);
	}

	static string colors(ICanvas canvas, int count) => string.Join(",", canvas.Palette.GetSurfaceColors().Take(count).Select(c => c.R == 255 && c.G == 255 ? "W" : c.A == 0 ? "T" : c.R > 0 ? c.R.ToString() : "B"));

	[Fact]
	public void Explore() => gl.Run(() =>
	{
		var (evm, cmd, canvas) = open(4);
		var list = evm.ViewModels.Palette.ListViewModel;
		canvas.Cmd.Palette.SetColor(3, BrabeniaColor.FromARGB(255, 200, 0, 0));
		var mask = new bool[256]; mask[1] = mask[2] = mask[3] = true;
		TestApp.Field<PaletteOperationAppService>(list, "operation").SetMarquee(mask);
		cmd.Execute(CmdName.CopyColors);
		var avail = TestApp.Field<EditorDomainFactory>(TestApp.Field<AppFactory>(evm, "factory"), "domains").CommandAvailability;
		Console.WriteLine($"avail copy {avail.Get(CmdName.CopyColors)} paste {avail.Get(CmdName.PasteColors)} dup {avail.Get(CmdName.DuplicateColors)}");
		var m2 = new bool[256]; m2[6] = true;
		TestApp.Field<PaletteOperationAppService>(list, "operation").SetMarquee(m2);
		Console.WriteLine($"avail copy {avail.Get(CmdName.CopyColors)} paste {avail.Get(CmdName.PasteColors)} dup {avail.Get(CmdName.DuplicateColors)}");
		cmd.Execute(CmdName.PasteColors);
		Console.WriteLine("paste " + colors(canvas, 12) + " " + canvas.Palette.Marquee.Location + canvas.Palette.Marquee.IsFloating);
		TestApp.Field<PaletteOperationAppService>(list, "operation").SetFloatingLocation(8);
		Console.WriteLine("moved " + colors(canvas, 12) + " " + canvas.Palette.Marquee.Location + canvas.Palette.Marquee.IsFloating);
		cmd.Execute(CmdName.DuplicateColors);
		Console.WriteLine("dup " + colors(canvas, 12) + " real " + string.Join(",", canvas.Palette.GetRealColors().Take(12)) + " " + canvas.Palette.Marquee.Location + canvas.Palette.Marquee.IsFloating);
		TestApp.Field<PaletteOperationAppService>(list, "operation").SetFloatingLocation(5);
		Console.WriteLine("moved " + colors(canvas, 12) + " " + canvas.Palette.Marquee.Location + canvas.Palette.Marquee.IsFloating);
	});
}
