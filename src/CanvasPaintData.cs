/*
 * Holds the view state used to paint one canvas slot and keeps a set of optional paint layers in
 * step with it. The owner calls Enable methods to create the layers it needs, sets PanelSize, and
 * calls Update; slot events call Update too. Update copies view position, scale and flips from the
 * canvas unless an Auto flag is off, hands them to the shared Base, updates each layer that
 * exists, then raises EvUpdated. A layer's own local event is forwarded as EvUpdated without a
 * full update.
 */
using System;
using System.Drawing;

namespace SpriteEditor;

internal class CanvasPaintData
{
	public Size PanelSize;

	public bool ViewFlipH;

	public bool ViewFlipV;

	public readonly CanvasPaintDataBase Base;

	/// <summary>
	/// When an Auto flag is true, Update overwrites the matching public view field from the canvas.
	/// When it is false, the field keeps what the owner wrote, and the matching slot event no
	/// longer triggers an update.
	/// </summary>
	public bool AutoViewPosition = true;

	public bool AutoViewScale = true;

	public bool AutoViewFlipH = true;

	public bool AutoViewFlipV = true;

	public PointF ViewPosition = PointF.Empty;

	public float ViewScale = 1f;

	private CanvasPaintDataBackground background;

	private CanvasPaintDataOnionSkin onionSkin;

	private ReadOnlyCanvasSlot slot;

	private ModelProvider models;

	private ServiceProvider services;

	private bool animatable;

	public CanvasPaintDataCanvasMain CanvasMain { get; private set; }

	public CanvasPaintDataTemporaryImage TemporaryImage { get; private set; }

	public CanvasPaintDataGridLarge GridLarge { get; private set; }

	public CanvasPaintDataGridSmall GridSmall { get; private set; }

	public CanvasPaintDataMarquee Marquee { get; private set; }

	public CanvasPaintDataModeCanvasSize ModeCanvasSize { get; private set; }

	/// <summary>
	/// Starts with an empty handler so it can be raised without a null check.
	/// </summary>
	public event Action EvUpdated = delegate
	{
	};

	public CanvasPaintData(ReadOnlyCanvasSlot slot, ModelProvider models, ServiceProvider services, bool animatable)
	{
		this.slot = slot;
		this.models = models;
		this.services = services;
		this.animatable = animatable;
		Base = new CanvasPaintDataBase(slot, models, services);
		slot.EvChanged += onCanvasChanged;
		slot.EvViewPositionChanged += onViewPositionChanged;
		slot.EvViewScaleChanged += onViewScaleChanged;
		slot.EvViewFlipHChanged += onViewFlipHChanged;
		slot.EvViewFlipVChanged += onViewFlipVChanged;
		slot.EvEmptied += Update;
		slot.EvCurrentFrameChanged += Update;
		slot.EvResized += Update;
		slot.EvGridVisibleChanged += Update;
		slot.EvGridSizeChanged += Update;
		// Frame-animation start and stop cause an update only for instances created as animatable.
		if (animatable)
		{
			services.UiStateManager.Modes.FrameAnimation.EvStarted += Update;
			services.UiStateManager.Modes.FrameAnimation.EvStopped += Update;
		}
	}

	/// <summary>
	/// Background and onion skin are created at most once and shared by the main canvas and
	/// temporary image layers.
	/// </summary>
	private void enableBackground()
	{
		if (background == null)
		{
			background = new CanvasPaintDataBackground(Base, models, services);
			background.EvLocalUpdated += onLocalUpdated;
		}
	}

	private void enableOnionSkin()
	{
		if (onionSkin == null)
		{
			onionSkin = new CanvasPaintDataOnionSkin(Base, models, services);
			onionSkin.EvLocalUpdated += onLocalUpdated;
		}
	}

	/// <summary>
	/// The background is created first because the main layer takes it as a constructor argument;
	/// each call builds a new main layer.
	/// </summary>
	public void EnableCanvasMain(bool useOnionSkin)
	{
		enableBackground();
		CanvasMain = new CanvasPaintDataCanvasMain(Base, background, models, services, animatable);
		CanvasMain.EvLocalUpdated += onLocalUpdated;
		if (useOnionSkin)
		{
			enableOnionSkin();
			CanvasMain.SetOnionSkin(onionSkin);
		}
	}

	public void EnableTemporaryImage(bool useOnionSkin)
	{
		enableBackground();
		TemporaryImage = new CanvasPaintDataTemporaryImage(Base, background, models, services);
		TemporaryImage.EvLocalUpdated += onLocalUpdated;
		if (useOnionSkin)
		{
			enableOnionSkin();
			TemporaryImage.SetOnionSkin(onionSkin);
		}
	}

	public void EnableGridLarge()
	{
		GridLarge = new CanvasPaintDataGridLarge(Base, models, services);
		GridLarge.EvLocalUpdated += onLocalUpdated;
	}

	public void EnableGridSmall()
	{
		GridSmall = new CanvasPaintDataGridSmall(Base, models, services);
		GridSmall.EvLocalUpdated += onLocalUpdated;
	}

	public void EnableMarquee()
	{
		Marquee = new CanvasPaintDataMarquee(Base);
		Marquee.EvLocalUpdated += onLocalUpdated;
	}

	public void EnableModeCanvasSizeMode(UiStateManagerCanvasEditGroup group)
	{
		ModeCanvasSize = new CanvasPaintDataModeCanvasSize(Base, group);
		ModeCanvasSize.EvLocalUpdated += onLocalUpdated;
	}

	public void Update()
	{
		if (AutoViewPosition)
		{
			// With no canvas, the position falls back to the origin, the scale to 1 and both flips
			// to false.
			ViewPosition = ((slot.Canvas != null) ? slot.Canvas.ViewPosition : PointF.Empty);
		}
		if (AutoViewScale)
		{
			ViewScale = ((slot.Canvas != null) ? slot.Canvas.ViewScale : 1f);
		}
		if (AutoViewFlipH)
		{
			ViewFlipH = ((slot.Canvas != null) && slot.Canvas.ViewFlipH);
		}
		if (AutoViewFlipV)
		{
			ViewFlipV = ((slot.Canvas != null) && slot.Canvas.ViewFlipV);
		}
		// Base must update before the layers, because the background reads Base's rectangles and
		// flags during its own update.
		Base.Update(PanelSize, ViewPosition, ViewScale, ViewFlipH, ViewFlipV);
		background?.Update();
		onionSkin?.Update();
		CanvasMain?.Update();
		TemporaryImage?.Update();
		GridLarge?.Update();
		GridSmall?.Update();
		Marquee?.Update();
		ModeCanvasSize?.Update();
		this.EvUpdated();
	}

	private void onCanvasChanged()
	{
		Update();
	}

	private void onViewPositionChanged()
	{
		if (AutoViewPosition)
		{
			Update();
		}
	}

	private void onViewScaleChanged()
	{
		if (AutoViewScale)
		{
			Update();
		}
	}

	private void onViewFlipHChanged()
	{
		if (AutoViewFlipH)
		{
			Update();
		}
	}

	private void onViewFlipVChanged()
	{
		if (AutoViewFlipV)
		{
			Update();
		}
	}

	/// <summary>
	/// A layer changed on its own, such as after a settings change, so only the notification is
	/// passed on.
	/// </summary>
	private void onLocalUpdated()
	{
		this.EvUpdated();
	}
}
