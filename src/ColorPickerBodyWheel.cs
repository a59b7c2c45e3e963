/*
 * Combines a hue/saturation/value wheel, a vertical alpha slider and a preview box into one color
 * picker body, keeping the current color in a field. Wheel and slider changes rebuild that color
 * from both controls, show it in the preview box and raise EvColorChanged; SetColor pushes a color
 * in from outside. The enabled and transparent flags are combined in setEnabled, and setLayout
 * repositions the three children whenever the size or the layout side changes.
 */
namespace SpriteEditor;

/// <summary>色選択ボディ部分 カラーホイールモード</summary>
sealed class ColorPickerBodyWheel : ColorPickerBody
{
	private bool isEnabled;
	private bool transparentMode;
	private BrabeniaColor color;
	private bool colorBoxRight;
	private ColorWheel hsvWheel;
	private ColorSlider aSlider;
	private ColorPreviewBox colorViewBox;
	private bool isHovered;

	/// <summary>ドラッグ開始時に発生するイベント</summary>
	public override event Action? EvDragStart;
	/// <summary>ドラッグ終了時に発生するイベント</summary>
	public override event Action? EvDragEnd;

	public override ColorPickerType Type => ColorPickerType.ColorWheel;

	/// <summary>アクセプトの有効状態 無効時は選択不可</summary>
	public override bool IsEnabled
	{
		get => isEnabled;
		set
		{
			isEnabled = value;
			// Recomputes every child state from both flags, so the order in which IsEnabled and
			// TransparentMode are set does not matter.
			setEnabled();
		}
	}
	/// <summary>透明モード 有効時はホイールとスライダーを無効化する</summary>
	public override bool TransparentMode
	{
		get => transparentMode;
		set
		{
			transparentMode = value;
			setEnabled();
		}
	}
	/// <summary>配色箱を右側に配置するか</summary>
	public override bool ReverseLayout
	{
		get => colorBoxRight;
		set
		{
			colorBoxRight = value;
			setLayout(); // リアルタイムに変更
		}
	}
	/// <summary>現在色 色を設定するにはSetColor()を呼ぶこと</summary>
	public override BrabeniaColor Color => color;

	/// <summary>カラープレビューボックスの背景パターン</summary>
	public override SqStyleDuoColor ColorViewBoxBgPattern
	{
		get => colorViewBox.BgPattern;
		set => colorViewBox.BgPattern = value;
	}

	public override event Action EvMouseEnter = () => { };
	public override event Action EvMouseLeave = () => { };
	public override event Action<BrabeniaColor> EvColorChanged = (BrabeniaColor _) => { };
	public override event Action EvColorCanceled = () => { };

	/// <summary>新しいインスタンスを作ります</summary>
	public ColorPickerBodyWheel()
	{
		this.DoubleBuffered = true;

		hsvWheel = new ColorWheel();
		hsvWheel.BorderColor = BrabeniaColor.FromARGB(255, 128, 128, 128);
		hsvWheel.EvHSVChanged += onWheelHSVChanged;
		hsvWheel.EvHSVCanceled += onWheelHSVCanceled;
		hsvWheel.EvMouseEnter += onMouseEnterChild;
		hsvWheel.EvMouseLeave += onMouseLeaveChild;
		// Only the wheel and the slider forward mouse button presses as drag start and end; the
		// preview box raises no drag events.
		hsvWheel.MouseDown += (object? _, MouseEventArgs _) => EvDragStart?.Invoke();
		hsvWheel.MouseUp += (object? _, MouseEventArgs _) => EvDragEnd?.Invoke();

		// Alpha is read back as 1 - IntValue / 255, so IntValue 255 gives alpha 0 and 0 gives full
		// opacity; e.g. IntValue 51 yields 0.8. The gradient runs from opaque white to transparent
		// white to match.
		aSlider = new ColorSlider(Orientation.Vertical, 1, 255);
		aSlider.SetGradationColor(BrabeniaColor.FromARGB(0xff, 0xff, 0xff, 0xff), BrabeniaColor.FromARGB(0x00, 0xff, 0xff, 0xff), ColorType.ARGB);
		aSlider.EvIntValueChanged += onSliderAlphaChanged;
		aSlider.MouseDown += (object? _, MouseEventArgs _) => EvDragStart?.Invoke();
		aSlider.MouseUp += (object? _, MouseEventArgs _) => EvDragEnd?.Invoke();

		colorViewBox = new ColorPreviewBox();
		colorViewBox.EvMouseEnter += onMouseEnterChild;
		colorViewBox.EvMouseLeave += onMouseLeaveChild;

		Controls.Add(colorViewBox);
		Controls.Add(aSlider);
		Controls.Add(hsvWheel);
		// Runs after all three children exist, since it sizes each of them; OnSizeChanged repeats
		// it whenever the control is resized.
		setLayout();
	}

	private void setLayout()
	{
		// Works in unscaled units: the wheel side is the smaller of 81% of the width and the full
		// height. E.g. Width 200 and Height 150 at DpiScale 1 give boxSize 150, a 15×142 slider, a
		// 150×150 wheel and a 30×30 preview box.
		float boxSize = MathF.Min((Width * 0.81f) / DpiScale, Height / DpiScale);
		aSlider.Size = DpiSize(boxSize * 0.1f, boxSize - 8);
		hsvWheel.Size = DpiSize(boxSize, boxSize);
		colorViewBox.Size = DpiSize(boxSize * 0.2f, boxSize * 0.2f);
		float sliderX, wheelX, boxX, sumX, left, top;
		if (colorBoxRight) {
			sliderX = 0;
			wheelX = sliderX + aSlider.Width / DpiScale;
			// The preview box is pulled back by 9% of boxSize so it overlaps the wheel's corner;
			// the whole row of width sumX is then centered horizontally and the wheel vertically.
			boxX = wheelX + hsvWheel.Width / DpiScale - boxSize * 0.09f;
			sumX = boxX + colorViewBox.Width / DpiScale;
			left = (Width / DpiScale - sumX) / 2;
			top = (Height / DpiScale - boxSize) / 2;
			// The slider starts 4 below the wheel's top and is 8 shorter, so it is vertically
			// centered against it; the preview box's bottom sits 4 above the wheel's bottom.
			aSlider.Location = DpiPoint(left + sliderX, top + 4);
			hsvWheel.Location = DpiPoint(left + wheelX, top);
			colorViewBox.Location = new Point(DpiRound(left + boxX), hsvWheel.Bottom - colorViewBox.Height - DpiRound(4));
		} else {
			boxX = 0;
			// Same row mirrored as box, wheel, slider. With the 200×150 example, wheelX = 30 -
			// 13.5 = 16.5, sliderX = 166.5, sumX = 181.5 and left = 9.25.
			wheelX = boxX + colorViewBox.Width / DpiScale - boxSize * 0.09f;
			sliderX = wheelX + hsvWheel.Width / DpiScale;
			sumX = sliderX + aSlider.Width / DpiScale;
			left = (Width / DpiScale - sumX) / 2;
			top = (Height / DpiScale - boxSize) / 2;
			aSlider.Location = DpiPoint(left + sliderX, top + 4);
			hsvWheel.Location = DpiPoint(left + wheelX, top);
			colorViewBox.Location = new Point(DpiRound(left + boxX), hsvWheel.Bottom - colorViewBox.Height - DpiRound(4));
		}
	}

	private void setEnabled()
	{
		// Transparent mode disables the wheel and the slider but leaves the preview box enabled,
		// only hiding its RGB display.
		hsvWheel.IsEnabled = isEnabled && !transparentMode;
		aSlider.IsEnabled = isEnabled && !transparentMode;
		colorViewBox.IsEnabled = isEnabled;
		colorViewBox.RgbVisible = !transparentMode;
	}

	/// <summary>色を設定する</summary>
	public override void SetColor(BrabeniaColor color)
	{
		// Setting the current color again returns before any child update, so EvColorChanged is
		// not raised for an unchanged value.
		if (color == this.color) {
			return;
		}
		this.color = color;
		var hsva = color.ToHSV();
		var h = hsva.Item1;
		var s = hsva.Item2;
		var v = hsva.Item3;
		var a = hsva.Item4;
		hsvWheel.SetHSV(s, v, a);
		aSlider.SetValue(Brabenia.RoundI(255 - h * 255));
		colorViewBox.ViewColor = color;
		EvColorChanged(color);
	}

	protected override void OnSizeChanged(EventArgs e)
	{
		base.OnSizeChanged(e);
		setLayout();
	}

	protected override void OnMouseEnter(EventArgs e)
	{
		base.OnMouseEnter(e);
		// Entering a child also raises EvMouseEnter through onMouseEnterChild, so subscribers can
		// receive it more than once while the cursor stays over the picker.
		EvMouseEnter();
	}

	protected override void OnMouseLeave(EventArgs e)
	{
		base.OnMouseLeave(e);
		EvMouseLeave();
	}

	private void onWheelHSVChanged()
	{
		// Both change handlers rebuild the whole color from the slider and all three wheel
		// components, so a change in one control keeps the other control's part.
		color = BrabeniaColor.FromAHSV(1f - aSlider.IntValue / 255f, hsvWheel.Hue, hsvWheel.Saturation, hsvWheel.Value);
		colorViewBox.ViewColor = color;
		EvColorChanged(color);
	}

	private void onWheelHSVCanceled()
	{
		EvColorCanceled();
	}

	private void onSliderAlphaChanged(int alpha)
	{
		color = BrabeniaColor.FromAHSV(1f - aSlider.IntValue / 255f, hsvWheel.Hue, hsvWheel.Saturation, hsvWheel.Value);
		colorViewBox.ViewColor = color;
		EvColorChanged(color);
	}

	private void onMouseEnterChild()
	{
		EvMouseEnter();
	}

	private void onMouseLeaveChild()
	{
		// A child's leave event also fires when the cursor just moves onto this control or another
		// child, so EvMouseLeave is raised only when the screen cursor lies outside the whole
		// picker rectangle.
		var pointOnScreen = Cursor.Position;
		var pickerCornerOnScreen = PointToScreen(Point.Empty);
		var pickerRectOnScreen = new Rectangle(pickerCornerOnScreen, Size);
		if (!pickerRectOnScreen.Contains(pointOnScreen)) {
			EvMouseLeave();
		}
	}
}
