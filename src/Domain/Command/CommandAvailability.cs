/*
 * Keeps a table of which commands are enabled and rebuilds it from a snapshot of editor state each
 * time Update is called. Update first evaluates the base commands, then computes the umbrella Cut,
 * Copy, Paste, Delete, Duplicate and Rename entries from entries already written in the same pass,
 * and raises EvUpdated once at the end. Separately, it tracks the current command target and
 * raises EvTargetChanged when the target changes; Update itself never reads the target.
 */
using SpriteEditor.Application.Command;

namespace SpriteEditor.Domain.Command;

/// <summary>
/// Holds no state beyond the table and the target, so its answers reflect only the arguments of the
/// most recent Update, not the live editor state.
/// </summary>
internal class CommandAvailability {
	/// <summary>
	/// Current command target; it changes only through SetTarget.
	/// </summary>
	public CommandTargetType Target { get; private set; }
	public event Action? EvTargetChanged;
	/// <summary>
	/// Raises EvTargetChanged only when the value actually differs, so setting the same target
	/// twice notifies once.
	/// </summary>
	public void SetTarget( CommandTargetType target ) {
		if( Target != target ) {
			Target =target;
			EvTargetChanged?.Invoke();
		}
	}

	/// <summary>
	/// Raised once at the end of each Update, after the whole table has been rewritten, so handlers
	/// never see a half-updated table.
	/// </summary>
	public event Action? EvUpdated;

	/// <summary>
	/// Maps each command to its last computed state; Update overwrites entries in place and never
	/// removes them.
	/// </summary>
	private readonly Dictionary<CmdName,bool> availabilities = new();

	/// <summary>
	/// True once some Update has evaluated the command; before the first Update it is false for
	/// every command.
	/// </summary>
	public bool Contains( CmdName cmd ) => availabilities.ContainsKey( cmd );
	/// <summary>
	/// Treats an unknown command as disabled instead of throwing, so it can be called before the
	/// first Update.
	/// </summary>
	public bool Get( CmdName cmd ) => availabilities.ContainsKey( cmd ) && availabilities[ cmd ];

	/// <summary>
	/// Most rules require normal mode, and a few also allow sprite-add or playback modes. The
	/// umbrella lines read the table through its indexer, which throws for a missing key, so each
	/// must stay after the variants it reads. Example: normal mode, canvas open and CanDeleteLayers
	/// false give CopyLayers true and DeleteLayers false, so CutLayers is false. DuplicateLayers
	/// copies CopyLayers and is true, which makes Duplicate true. Cut is then true only if another
	/// cut variant is.
	/// </summary>
	public void Update( CommandAvailabilityUpdatingArgs a ) {
		set( CmdName.ToolChange, a.ModeNormal );
		
		set( CmdName.CanvasNew, a.ModeNormal );
		set( CmdName.CanvasOpen, a.ModeNormal );
		set( CmdName.CanvasOpenRecent, a.ModeNormal );
		set( CmdName.CanvasNewFromClipboard, a.ModeNormal && ( a.HasClipboardImage || a.HasClipboardLayers || a.HasClipboardFrames ) );
		set( CmdName.CanvasSave, a.ModeNormal && a.CanvasOpen );
		set( CmdName.CanvasSaveAs, a.ModeNormal && a.CanvasOpen );
		set( CmdName.ExportImage, a.ModeNormal && a.CanvasOpen );
		set( CmdName.ExportImageSequence, a.ModeNormal && ( a.IsAnimeTypeFrame || ( a.IsAnimeTypeSprite && a.ExistsSprites ) ) );
		set( CmdName.Quit, true );
		
		set( CmdName.Undo, (a.ModeNormal || a.ModeSpriteAdd ) && a.CanUndo );
		set( CmdName.Redo, (a.ModeNormal || a.ModeSpriteAdd ) && a.CanRedo );
		set( CmdName.ResizeCanvas, a.ModeNormal && a.CanvasOpen );
		set( CmdName.ResizeGrid, a.ModeNormal && a.CanvasOpen );
		set( CmdName.EnableFrameAnimation, a.ModeNormal && a.CanvasOpen  && !a.IsAnimeTypeFrame && !a.IsAnimeTypeSprite );
		set( CmdName.EnableSpriteAnimation, a.ModeNormal && a.CanvasOpen  && !a.IsAnimeTypeFrame && !a.IsAnimeTypeSprite );
		set( CmdName.DisableAnimation, a.ModeNormal && a.CanvasOpen  && ( a.IsAnimeTypeFrame || a.IsAnimeTypeSprite ) );
		
		set( CmdName.MarqueeFlipH, a.ModeNormal && a.MarqueeEnabled && a.PaperInSelected );
		set( CmdName.MarqueeFlipV, a.ModeNormal && a.MarqueeEnabled && a.PaperInSelected );
		set( CmdName.MarqueeRotate90, a.ModeNormal && a.MarqueeEnabled && a.PaperInSelected );
		set( CmdName.MarqueeRotate180, a.ModeNormal && a.MarqueeEnabled && a.PaperInSelected );
		set( CmdName.MarqueeRotate270, a.ModeNormal && a.MarqueeEnabled && a.PaperInSelected );
		set( CmdName.MarqueeTransform, a.ModeNormal && a.MarqueeEnabled && a.PaperInSelected );
		set( CmdName.MarqueeSelectAll, a.ModeNormal && a.CanvasOpen );
		set( CmdName.MarqueeDisable, a.ModeNormal && a.MarqueeEnabled );
		set( CmdName.MarqueeInverse, a.ModeNormal && a.MarqueeEnabled && a.PaperInSelected );
		set( CmdName.MarqueeShiftColor, a.ModeNormal && a.MarqueeEnabled && a.PaperInSelected );
		
		set( CmdName.ViewFlipH, a.CanvasOpen );
		set( CmdName.ViewFlipV, a.CanvasOpen );
		set( CmdName.GridVisible, a.CanvasOpen );
		set( CmdName.GridSnap, a.GridVisible );
		
		set( CmdName.EditorSettings, a.ModeNormal );
		set( CmdName.LayoutSettings, a.ModeNormal );
		set( CmdName.PreviewVisible, !a.ModeLayoutSettings );
		set( CmdName.OpenManual, true );
		set( CmdName.About, a.ModeNormal );
		
		set( CmdName.PaletteSelectLeft, a.ModeNormal && a.CanvasOpen );
		set( CmdName.PaletteSelectUp, a.ModeNormal && a.CanvasOpen );
		set( CmdName.PaletteSelectRight, a.ModeNormal && a.CanvasOpen );
		set( CmdName.PaletteSelectDown, a.ModeNormal && a.CanvasOpen );
		
		set( CmdName.LayerLockTransparent, a.ModeNormal && a.IsCurrentPaper );
		set( CmdName.LayerClipping, a.ModeNormal && a.CanvasOpen );
		set( CmdName.NewLayer, a.ModeNormal && a.CanvasOpen );
		set( CmdName.NewFolder, a.ModeNormal && a.CanvasOpen );
		set( CmdName.DeleteLayers, a.ModeNormal && a.CanDeleteLayers );
		set( CmdName.LayerMergeDown, a.ModeNormal && a.CanLayerMergeDown );
		
		set( CmdName.NewFrame, a.ModeNormal && a.CanvasOpen );
		set( CmdName.FramePlayPause, a.ExistsFrames && ( a.ModeNormal || a.ModeFramePlay ) );
		set( CmdName.OnionskinVisible, a.ModeNormal && a.ExistsFrames );
		set( CmdName.DuplicateLinkedFrame, a.ModeNormal && a.CanvasOpen );
		set( CmdName.AnimationSpeed, a.ModeNormal && a.CanvasOpen );
		
		set( CmdName.AddSprite, a.IsAnimeTypeSprite && ( a.ModeNormal || a.ModeSpriteAdd ) );
		set( CmdName.SpritePlayPause, a.ExistsSprites && ( a.ModeNormal || a.ModeSpritePlayOnCanvas ) );
		set( CmdName.SpritePlayerVisible, !a.ModeLayoutSettings );
		set( CmdName.ZoomIn, a.CanvasOpen && !a.ModeSpritePlayOnCanvas );
		set( CmdName.ZoomOut, a.CanvasOpen && !a.ModeSpritePlayOnCanvas );
		set( CmdName.ZoomInSprite, a.IsAnimeTypeSprite && a.ExistsSprites );
		set( CmdName.ZoomOutSprite, a.IsAnimeTypeSprite && a.ExistsSprites );
		
		set( CmdName.RenameLayer, a.ModeNormal && a.CanvasOpen );
		set( CmdName.RenameFrame, a.ModeNormal && a.CanvasOpen && a.IsAnimeTypeFrame );
		set( CmdName.Rename, availabilities[ CmdName.RenameLayer ] || availabilities[ CmdName.RenameFrame ] );
		
		set( CmdName.CopyMarquee, a.ModeNormal && a.MarqueeEnabled && a.PaperInSelected );
		set( CmdName.CopyLayers, a.ModeNormal && a.CanvasOpen );
		set( CmdName.CopyColors, a.ModeNormal && a.PaletteMarqueeEnabled );
		set( CmdName.CopyFrames,  a.TargetFrame  && a.ModeNormal && a.IsAnimeTypeFrame );
		set( CmdName.CopySprites, a.TargetSprite && ( a.ModeNormal || a.ModeSpriteAdd ) && a.IsAnimeTypeSprite && a.ExistsCurrentSprite );
		set( CmdName.Copy, availabilities[ CmdName.CopyMarquee ] || availabilities[ CmdName.CopyLayers ] || availabilities[ CmdName.CopyColors ] || availabilities[ CmdName.CopyFrames ] || availabilities[ CmdName.CopySprites ] );
		
		set( CmdName.PasteMarquee, a.ModeNormal && a.CanvasOpen && ( a.HasClipboardImage || a.HasClipboardLayers ) );
		set( CmdName.PasteLayers, a.ModeNormal && a.CanvasOpen && ( a.HasClipboardImage || a.HasClipboardLayers ) );
		set( CmdName.PasteColors, a.ModeNormal && a.CanvasOpen && a.HasClipboardColors );
		set( CmdName.PasteFrames, a.ModeNormal && a.IsAnimeTypeFrame && a.HasClipboardFrames );
		set( CmdName.PasteSprites, ( a.ModeNormal || a.ModeSpriteAdd ) && a.IsAnimeTypeSprite && a.HasClipboardSprites );
		set( CmdName.Paste, availabilities[ CmdName.PasteMarquee ] || availabilities[ CmdName.PasteLayers ] || availabilities[ CmdName.PasteColors ] || availabilities[ CmdName.PasteFrames ] || availabilities[ CmdName.PasteSprites ] );
		
		set( CmdName.DeleteMarquee, a.ModeNormal && a.MarqueeEnabled && a.PaperInSelected );
		set( CmdName.DeleteLayers, a.ModeNormal && a.CanDeleteLayers );
		set( CmdName.DeleteColors, a.ModeNormal && a.PaletteMarqueeEnabled );
		set( CmdName.DeleteFrames,  a.TargetFrame  && a.ModeNormal && a.CanDeleteFrames );
		set( CmdName.DeleteSprites, a.TargetSprite && ( a.ModeNormal || a.ModeSpriteAdd ) && a.IsAnimeTypeSprite && a.ExistsCurrentSprite );
		set( CmdName.Delete, availabilities[ CmdName.DeleteMarquee ] || availabilities[ CmdName.DeleteLayers ] || availabilities[ CmdName.DeleteColors ] || availabilities[ CmdName.DeleteFrames ] || availabilities[ CmdName.DeleteSprites ] );

		set( CmdName.CutMarquee, availabilities[ CmdName.CopyMarquee ] && availabilities[ CmdName.DeleteMarquee ] );
		set( CmdName.CutLayers, availabilities[ CmdName.CopyLayers ] && availabilities[ CmdName.DeleteLayers ] );
		set( CmdName.CutColors, availabilities[ CmdName.CopyColors ] && availabilities[ CmdName.DeleteColors ] );
		set( CmdName.CutFrames, availabilities[ CmdName.CopyFrames ] && availabilities[ CmdName.DeleteFrames ] );
		set( CmdName.CutSprites, availabilities[ CmdName.CopySprites ] && availabilities[ CmdName.DeleteSprites ] );
		set( CmdName.Cut, availabilities[ CmdName.CutMarquee ] || availabilities[ CmdName.CutLayers ] || availabilities[ CmdName.CutColors ] || availabilities[ CmdName.CutFrames ] || availabilities[ CmdName.CutSprites ] );
		
		set( CmdName.DuplicateLayers, availabilities[ CmdName.CopyLayers ] );
		set( CmdName.DuplicateColors, availabilities[ CmdName.CopyColors ] );
		set( CmdName.DuplicateFrames, availabilities[ CmdName.CopyFrames ] );
		set( CmdName.DuplicateSprites, availabilities[ CmdName.CopySprites ] );
		set( CmdName.Duplicate, availabilities[ CmdName.CutMarquee ] || availabilities[ CmdName.DuplicateLayers ] || availabilities[ CmdName.DuplicateColors ] || availabilities[ CmdName.DuplicateFrames ] || availabilities[ CmdName.DuplicateSprites ] );

		// Handlers run synchronously, before Update returns.
		EvUpdated?.Invoke();
	}
	/// <summary>
	/// Indexer assignment adds a missing entry or overwrites an existing one, so a command set
	/// twice in one pass keeps its last value.
	/// </summary>
	private void set( CmdName cmd, bool enabled ) => availabilities[ cmd ] = enabled;
}
