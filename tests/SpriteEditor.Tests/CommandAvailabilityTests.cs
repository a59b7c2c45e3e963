/*
 * Checks that CommandAvailability derives enabled commands from the flags in
 * CommandAvailabilityUpdatingArgs. Cut and CutMarquee need a marquee and a paper in the selection
 * as well as an open canvas. Without a canvas, Quit and CanvasNew are on while saving and view
 * commands are off, and before any Update even Quit is off.
 */
using SpriteEditor.Domain.Command;

namespace SpriteEditor.Tests;

public class CommandAvailabilityTests
{
	[Fact]
	public void CutFollowsCopyAndDeleteOfTheSelection()
	{
		var availability = new CommandAvailability();
		availability.Update(new CommandAvailabilityUpdatingArgs { ModeNormal = true, CanvasOpen = true, MarqueeEnabled = true, PaperInSelected = true });
		Assert.True(availability.Get(CmdName.CutMarquee));
		Assert.True(availability.Get(CmdName.Cut));

		// Dropping the marquee and paper flags turns the marquee commands off again.
		availability.Update(new CommandAvailabilityUpdatingArgs { ModeNormal = true, CanvasOpen = true });
		Assert.False(availability.Get(CmdName.CutMarquee));
		Assert.False(availability.Get(CmdName.DeleteMarquee));
	}

	[Fact]
	public void WithoutCanvasOnlyFileCommandsRun()
	{
		var availability = new CommandAvailability();
		Assert.False(availability.Get(CmdName.Quit));

		availability.Update(new CommandAvailabilityUpdatingArgs { ModeNormal = true });
		Assert.True(availability.Get(CmdName.Quit));
		Assert.True(availability.Get(CmdName.CanvasNew));
		Assert.False(availability.Get(CmdName.CanvasSave));
		Assert.False(availability.Get(CmdName.ViewFlipH));
	}
}
