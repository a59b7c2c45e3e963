/*
 * Holds observable GUI state. Most of it is groups of EmittingObject values that panels read and
 * watch, plus a few classes that raise their own events. UiState creates one instance of every
 * group in its constructor. It exposes the editor mode only through SetMode and forwards that
 * value's change event as EvEditorModeChanged. UiStateCanvasCollection keeps open canvases keyed
 * by ID and assigns a free ID when one is missing or taken. Footer items are read-only descriptors
 * built from text, a point, a size or a color.
 */
namespace SpriteEditor;

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;

class UiStateCanvasEditGroupWorkspace
{
	/// <summary>
	/// These flags all start false, and the panel size starts empty.
	/// </summary>
	public readonly EmittingObject<bool> Enabled;
	public readonly EmittingObject<bool> IsOperationInProgress;
	public readonly EmittingObject<Size> PanelSize;
	public readonly UiStateCanvasEditGroupWorkspaceCursor Cursor;

	public UiStateCanvasEditGroupWorkspace()
	{
		Enabled = new EmittingObject<bool>(false);
		IsOperationInProgress = new EmittingObject<bool>(false);
		PanelSize = new EmittingObject<Size>(Size.Empty);
		Cursor = new UiStateCanvasEditGroupWorkspaceCursor();
	}
}

class UiStateCanvasEditGroupWorkspaceCursor
{
	public EmittingObject<GuiCursorType> Type { get; }
	public UiStateCanvasEditGroupWorkspaceCursor()
	{
		Type = new EmittingObject<GuiCursorType>(GuiCursorType.Default);
	}
}

class UiStateModeProvider
{
	public readonly UiStateModeFrameAnimation FrameAnimation = new();
}

/// <summary>
/// A frame animation is treated as running while Canvas is set and FrameIndex is non-negative. Stop
/// resets it to null and -1. Update changes only the index and raises EvUpdated, leaving Canvas and
/// IsAnimating untouched.
/// </summary>
class UiStateModeFrameAnimation
{
	public ICanvas? Canvas { get; private set; }
	public int FrameIndex { get; private set; } = -1;
	public bool IsAnimating { get; private set; }
	public event Action? EvStarted;
	public event Action? EvUpdated;
	public event Action? EvStopped;
	public void Start(ICanvas canvas, int index)
	{
		this.Canvas = canvas;
		this.FrameIndex = index;
		this.IsAnimating = true;
		this.EvStarted?.Invoke();
	}

	public void Update(int index)
	{
		this.FrameIndex = index;
		this.EvUpdated?.Invoke();
	}

	public void Stop()
	{
		this.Canvas = null;
		this.FrameIndex = -1;
		this.IsAnimating = false;
		this.EvStopped?.Invoke();
	}
};

class UiStateAnimation
{
	public EmittingObject<CanvasAnimationType> Type { get; } = new(CanvasAnimationType.None);
	public EmittingObject<bool> MenuVisible { get; } = new(false);
}

class UiStateColorPicker
{
	public EmittingObject<bool> Enabled { get; } = new(false);
	public EmittingObject<bool> IsOperationInProgress { get; } = new(false);
	public EmittingObject<ColorPickerTargetType> CurrentTarget { get; } = new(ColorPickerTargetType.MainColor);
	public EmittingObject<NztkColor> CurrentColor { get; } = new(NztkColor.Black);
	public EmittingObject<bool> CanModify { get; } = new(false);
}

class UiStateFrameAnimation
{
	public EmittingObject<bool> Enabled { get; } = new(false);
	public EmittingObject<bool> IsOperationInProgress { get; } = new(false);
}

class UiStateLayerList
{
	public EmittingObject<bool> Enabled { get; } = new(false);
	public EmittingObject<bool> IsOperationInProgress { get; } = new(false);

	public EmittingObject<bool> AlphaEnabled { get; } = new(false);

	public EmittingObject<bool> BlendModeEnabled { get; } = new(false);
}

class FooterOperationStatus
{
	/// <summary>
	/// The caller's array is stored as is, so later writes to that array show through Items.
	/// </summary>
	public readonly IReadOnlyList<IFooterContentItem> Items;
	public FooterOperationStatus(IFooterContentItem[] items)
	{
		this.Items = items;
	}
}

class FooterContentItemText : IFooterContentItem
{
	private string text;
	/// <summary>
	/// The color members keep their defaults, and both visibility flags stay false.
	/// </summary>
	public FooterContentIconType Icon => FooterContentIconType.None;
	public string Text => this.text;
	public NztkColor Color { get; }
	public bool ColorVisible { get; }
	public bool ColorRgbVisible { get; }

	public FooterContentItemText(string text)
	{
		this.text = text;
	}
}

class FooterContentItemCursor : IFooterContentItem
{
	private string text;
	public FooterContentIconType Icon => FooterContentIconType.Cursor;
	public string Text => this.text;
	public NztkColor Color { get; }
	public bool ColorVisible { get; }
	public bool ColorRgbVisible { get; }
	public FooterContentItemCursor(Point pt)
	{
		// For example, point (12, 34) becomes "12, 34 px".
		this.text = pt.X.ToString() + ", " + pt.Y.ToString() + " px";
	}
}

class FooterContentItemRectSize : IFooterContentItem
{
	private string text;
	public FooterContentIconType Icon => FooterContentIconType.RectSize;
	public string Text => this.text;
	public NztkColor Color { get; }
	public bool ColorVisible { get; }
	public bool ColorRgbVisible { get; }
	public FooterContentItemRectSize(Size size)
	{
		// For example, size 32×16 becomes "32 × 16".
		this.text = size.Width.ToString() + " × " + size.Height.ToString();
	}
}

class FooterContentItemColor : IFooterContentItem
{
	public FooterContentIconType Icon => FooterContentIconType.None;
	public string Text { get; }
	public NztkColor Color { get; }
	public bool ColorVisible { get; } = true;
	public bool ColorRgbVisible { get; } = true;
	public FooterContentItemColor(NztkColor color, string opacityText)
	{
		// The opacity is shown as a percentage: NormalizedA times 100, rounded. For example, color
		// (255, 0, 0) at 0.5 alpha with label "Opacity" gives "RGB: (255, 0, 0) Opacity: 50%".
		var alpha = Nztk.RoundI(color.NormalizedA * 100.0F);
		this.Text = $"RGB: ({color.R}, {color.G}, {color.B}) " + opacityText + $": {alpha}%";
		this.Color = color;
	}
}

class FooterContentItemColorAndText : IFooterContentItem
{
	public FooterContentIconType Icon => FooterContentIconType.None;
	public string Text { get; }
	public NztkColor Color { get; }
	/// <summary>
	/// ColorRgbVisible stays false while ColorVisible is true.
	/// </summary>
	public bool ColorRgbVisible { get; }
	public bool ColorVisible { get; } = true;
	public FooterContentItemColorAndText(NztkColor color, string text)
	{
		this.Color = color;
		this.Text = text;
	}
}

/// <summary>
/// "MainWindowFooter"をカッコ良く略したらこう
/// </summary>
class UiStateMainWindowFooter
{
	public EmittingObject<FooterOperationStatus> OperationStatus { get; }
	public UiStateMainWindowFooter()
	{
		// Starts with an empty item list, so readers never receive null.
		this.OperationStatus = new EmittingObject<FooterOperationStatus>(new FooterOperationStatus(Array.Empty<IFooterContentItem>()));
	}
}

class UiStatePalette
{
	public readonly EmittingObject<bool> Enabled;
	public readonly EmittingObject<bool> IsOperationInProgress;
	public readonly EmittingObject<UiStatePaletteToolType> CurrentTool;
	public readonly EmittingObject<int> ColumnCount;
	public UiStatePalette()
	{
		this.Enabled = new EmittingObject<bool>(false);
		this.IsOperationInProgress = new EmittingObject<bool>(false);
		this.CurrentTool = new EmittingObject<UiStatePaletteToolType>(UiStatePaletteToolType.Cursor);
		this.ColumnCount = new(0);
	}
}

class UiStateSpriteAnimation
{
	public EmittingObject<bool> Enabled { get; } = new(false);
	public EmittingObject<bool> IsOperationInProgress { get; } = new(false);
}

class UiStateSpriteAnimationPlayer
{
	public EmittingObject<bool> IsPlaying { get; } = new(false);
	/// <summary>
	/// An index of -1 with a null canvas means no sprite. The parameterless overload restores that
	/// state and still raises EvSpriteUpdated.
	/// </summary>
	public int CurrentSpriteIndex { get; private set; } = -1;
	public ICanvas? CurrentSpriteCanvas { get; private set; }
	public event Action? EvSpriteUpdated;

	public void UpdateSprite(ICanvas canvas, int index)
	{
		this.CurrentSpriteCanvas = canvas;
		this.CurrentSpriteIndex = index;
		this.EvSpriteUpdated?.Invoke();
	}
	public void UpdateSprite()
	{
		this.CurrentSpriteCanvas = null;
		this.CurrentSpriteIndex = -1;
		this.EvSpriteUpdated?.Invoke();
	}
}

class UiStateToolMenu
{
	public EmittingObject<bool> Enabled { get; }
	public EmittingObject<bool> IsOperationInProgress { get; }
	public EmittingObject<Tools> CurrentTool { get; }

	public UiStateToolMenu()
	{
		this.Enabled = new EmittingObject<bool>(false);
		this.IsOperationInProgress = new EmittingObject<bool>(false);
		this.CurrentTool = new EmittingObject<Tools>(Tools.Pen);
	}
}

class UiStateToolOption
{
	public EmittingObject<bool> Enabled = new EmittingObject<bool>(false);
	public EmittingObject<bool> IsOperationInProgress = new EmittingObject<bool>(false);

	public EmittingObject<bool> IsDisplayingInstruction = new EmittingObject<bool>(false);
	public EmittingObject<string> Instruction = new EmittingObject<string>("");
}

/// <summary>
/// グラフィカルユーザインターフェースの状態を格納するクラスです。
/// </summary>
class UiState
{
	/// <summary>
	/// Kept private so that SetMode is the only writer. Its change event is forwarded as
	/// EvEditorModeChanged.
	/// </summary>
	private EmittingObject<UiStateEditorModeType> editorMode;

	public UiStateEditorModeType EditorMode => editorMode.Value;

	public readonly float DpiScale;

	public readonly UiStateModeProvider Modes;

	public UiStateCanvasCollection CanvasCollection { get; }

	public CanvasSlot CurrentCanvas { get; }

	public readonly UiStateEditorActionAvailability ActionAvailability;


	public readonly UiStateMainWindow MainWindow;

	public UiStateCanvasEdit CanvasEdit { get; }

	public UiStateToolMenu ToolMenu { get; }

	public UiStateToolOption ToolOption { get; }

	public UiStateColorPicker ColorPicker { get; }

	public UiStatePalette Palette { get; }

	public UiStateLayerList LayerList { get; }

	public UiStateAnimation Animation { get; }

	public UiStateFrameAnimation FrameAnimation { get; }

	public UiStateSpriteAnimation SpriteAnimation { get; }

	public readonly UiStateSpriteAnimationPlayer SpriteAnimationPlayer;

	public UiStateMainWindowFooter MainWindowFooter { get; }

	public event Action EvEditorModeChanged = () => { };

	public UiState(float dpiScale)
	{
		this.editorMode = new EmittingObject<UiStateEditorModeType>(UiStateEditorModeType.Normal);
		// Subscribed first in the constructor. EvEditorModeChanged starts as a no-op, so
		// forwarding works even with no listeners.
		this.editorMode.EvChanged += () =>
		{
			this.EvEditorModeChanged();
		};

		this.DpiScale = dpiScale;
		this.Modes = new UiStateModeProvider();
		this.CanvasCollection = new UiStateCanvasCollection();
		this.CurrentCanvas = new CanvasSlot();
		this.ActionAvailability = new UiStateEditorActionAvailability();
		this.MainWindow = new UiStateMainWindow();
		this.CanvasEdit = new UiStateCanvasEdit();
		this.ToolMenu = new UiStateToolMenu();
		this.ToolOption = new UiStateToolOption();
		this.ColorPicker = new UiStateColorPicker();
		this.Palette = new UiStatePalette();
		this.LayerList = new UiStateLayerList();
		this.Animation = new UiStateAnimation();
		this.FrameAnimation = new UiStateFrameAnimation();
		this.SpriteAnimation = new UiStateSpriteAnimation();
		this.SpriteAnimationPlayer = new UiStateSpriteAnimationPlayer();
		this.MainWindowFooter = new UiStateMainWindowFooter();
	}

	public void SetMode(UiStateEditorModeType mode)
	{
		this.editorMode.Value = mode;
	}
}


class UiStateCanvasCollection
{
	/// <summary>
	/// The no-op initial handlers let these events be raised without null checks.
	/// </summary>
	public event EventCanvas EvAdded = a => { };
	public event EventCanvasHash EvRemoved = a => { };
	public event EventCanvasHash EvCanvasSaved = a => { };
	public event EventCanvasHash<int> EvCurrentLayerChanged = (a, b) => { };

	private Dictionary<int, ICanvas> canvasDict = new();

	/// <summary>
	/// Adding the same instance twice throws a plain Exception. If the canvas ID is -1 or already
	/// used by another canvas, it is overwritten with the lowest free ID. For example, with IDs 0,
	/// 1 and 3 in use, a canvas arriving with ID 1 becomes 2.
	/// </summary>
	public void Add(ICanvas canvas)
	{
		if (this.canvasDict.ContainsValue(canvas) == true)
		{
			throw new Exception();
		}

		if (canvas.ID == -1 || this.canvasDict.ContainsKey(canvas.ID) == true)
		{
			canvas.ID = this.getEmptyID();
		}
		this.canvasDict.Add(canvas.ID, canvas);
		this.EvAdded(canvas);
	}

	/// <summary>
	/// EvRemoved is raised even when the ID was not present, because Dictionary.Remove just returns
	/// false in that case.
	/// </summary>
	public void Remove(int canvasID)
	{
		this.canvasDict.Remove(canvasID);
		this.EvRemoved(canvasID);
	}

	/// <summary>
	/// An unknown ID throws KeyNotFoundException from the dictionary indexer.
	/// </summary>
	public ICanvas Get(int canvasID)
	{
		return this.canvasDict[canvasID];
	}

	/// <summary>
	/// Returns a snapshot array. Its order follows dictionary enumeration, which is not guaranteed
	/// to match insertion order.
	/// </summary>
	public ICanvas[] GetAllCanvases()
	{
		return this.canvasDict.Values.ToArray();
	}

	public int[] GetCanvasHashes()
	{
		return this.canvasDict.Keys.ToArray();
	}

	/// <summary>
	/// Compares with string equality, which is ordinal and case-sensitive, so differently cased or
	/// unnormalized paths do not match.
	/// </summary>
	public bool IsCanvasOpen(string filePath)
	{
		foreach (var canvas in this.canvasDict.Values)
		{
			if (canvas.FilePath.FullPath == filePath)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Scans upward from 0, so the result is always the lowest unused non-negative ID.
	/// </summary>
	private int getEmptyID()
	{
		for (int i = 0; i < int.MaxValue; i++)
		{
			if (this.canvasDict.ContainsKey(i) == false) return i;
		}
		throw new Exception();
	}
}
class UiStateEditorActionAvailability
{
	/// <summary>
	/// A plain field, so changes to it raise no event, unlike the entries in Actions, which start
	/// as an empty map.
	/// </summary>
	public bool EditorActionExecuting = false;
	public Dictionary<Actions, EmittingObject<bool>> Actions = new();
}

class UiStateMainWindow
{
	public EmittingObject<bool> IsSuspendingDrawing { get; } = new(false);
	public EmittingObject<FocusedPanelType> FocusedPanel { get; } = new(FocusedPanelType.Main);
}
