/*
 * Declares the enums and field-only structs for the editor's menus, lists, tools and windows:
 * which items are enabled, checked or selected, the shortcut text and captions beside them, tool
 * option values, load and save outcomes, and the kinds of mode and window. Most panels are
 * described by a family of structs sharing a prefix, such as Enabled, Checked or Selected flags,
 * ShortcutKeyString(s) labels and String(s) captions, whose field names line up item by item. The
 * structs hold only public fields and no logic, so a default instance has every flag false, every
 * string null and every number zero.
 */
using System;

namespace SpriteEditor
{
    /// <summary>
    /// Other is the zero member, so an unset value reads as Other rather than as any specific
    /// content kind.
    /// </summary>
    internal enum ClipboardContentType
    {
        Other,
        Image,
        Palette,
        Frames,
        Layers,
        Sprites,
    }

    /// <summary>
    /// None is the zero member, so an unset value names no button; the other five follow the usual
    /// left, middle, right and two extra mouse buttons.
    /// </summary>
    internal enum DeviceButtonType
    {
        None,
        Left,
        Middle,
        Right,
        XButton1,
        XButton2,
    }

    /// <summary>
    /// Returned by IFooterContentItem.Icon; None is the zero value.
    /// </summary>
    internal enum FooterContentIconType
    {
        None,
        Cursor,
        RectSize
    }

    /// <summary>
    /// Holds one enabled flag per frame-animation control. List, Disable, EditorSettings and
    /// LayoutSettings have no matching field in FrameAnimationPropertyShortcutKeyStrings, and List
    /// has no caption in FrameAnimationPropertyStrings.
    /// </summary>
    internal struct FrameAnimationPropertyEnabled
    {
        public bool List;
        public bool NewFrame;
        public bool DeleteFrames;
        public bool PlayPause;
        public bool First;
        public bool Last;
        public bool Prev;
        public bool Next;
        public bool OnionSkin;
        public bool DuplicateFrames;
        public bool DuplicateLinked;
        public bool CutFrames;
        public bool CopyFrames;
        public bool PasteFrames;
        public bool RenameFrame;
        public bool AnimationSpeed;
        public bool Disable;
        public bool EditorSettings;
        public bool LayoutSettings;
    }

    internal struct FrameAnimationPropertyShortcutKeyStrings
    {
        public string NewFrame;
        public string DeleteFrames;
        public string PlayPause;
        public string First;
        public string Last;
        public string Prev;
        public string Next;
        public string OnionSkin;
        public string DuplicateFrames;
        public string DuplicateLinked;
        public string CutFrames;
        public string CopyFrames;
        public string PasteFrames;
        public string RenameFrame;
        public string AnimationSpeed;
    }

    internal struct FrameAnimationPropertyStrings
    {
        public string NewFrame;
        public string DeleteFrames;
        public string PlayPause;
        public string First;
        public string Last;
        public string Prev;
        public string Next;
        public string OnionSkin;
        public string DuplicateFrames;
        public string DuplicateLinked;
        public string CutFrames;
        public string CopyFrames;
        public string PasteFrames;
        public string RenameFrame;
        public string AnimationSpeed;
        public string Disable;
        public string EditorSettings;
        public string LayoutSettings;
    }

    /// <summary>
    /// None, the zero member, is neither success nor failure and is what a default
    /// LoadImageAsTextureResult reports. NotFound is kept apart from Failed, so a caller can tell a
    /// missing file from other failures.
    /// </summary>
    internal enum ImageFileLoadStatus
    {
        None,
        Success,
        NotFound,
        Failed,
    }

    /// <summary>
    /// Returned by IImageIoService.Save; unlike the load status it has no NotFound member, and None
    /// is the zero value.
    /// </summary>
    internal enum ImageFileSaveStatus
    {
        None,
        Success,
        Failed,
    }

    /// <summary>
    /// List, Alpha and BlendMode have flags but no field in LayerListPropertiesShortcutKeyString;
    /// the remaining eleven line up with it by name.
    /// </summary>
    internal struct LayerListPropertiesEnabled
    {
        public bool List;
        public bool Alpha;
        public bool BlendMode;
        public bool NewLayer;
        public bool NewFolder;
        public bool MergeDown;
        public bool LockTransparent;
        public bool Clipping;
        public bool DuplicateLayers;
        public bool RenameLayer;
        public bool CutLayers;
        public bool CopyLayers;
        public bool PasteLayers;
        public bool DeleteLayers;
    }

    internal struct LayerListPropertiesShortcutKeyString
    {
        public string NewLayer;
        public string NewFolder;
        public string MergeDown;
        public string LockTransparent;
        public string Clipping;
        public string DuplicateLayers;
        public string RenameLayer;
        public string CutLayers;
        public string CopyLayers;
        public string PasteLayers;
        public string DeleteLayers;
    }

    internal struct LayerListPropertiesString
    {
        /// <summary>
        /// Holds one caption per blend mode as an array rather than a named field each, so the
        /// array's length, not the struct layout, sets how many modes have text.
        /// </summary>
        public string[] BlendModes;
        public string NewLayer;
        public string NewFolder;
        public string MergeDown;
        public string LockTransparent;
        public string Clipping;
        public string DuplicateLayers;
        public string RenameLayer;
        public string CutLayers;
        public string CopyLayers;
        public string PasteLayers;
        public string DeleteLayers;
    }

    /// <summary>
    /// Pairs the load outcome with the texture, and is returned by
    /// IImageIoService.LoadImageAsTexture; a default instance has Status None and Texture at its
    /// type's default value.
    /// </summary>
    internal struct LoadImageAsTextureResult
    {
        public ImageFileLoadStatus Status;
        public GLTexture32 Texture;
    }

    /// <summary>
    /// The field names match MainMenuCanvasPropertiesShortcutKeyString one for one; the String
    /// struct adds only Title.
    /// </summary>
    internal struct MainMenuCanvasPropertiesEnabled
    {
        public bool CanvasSize;
        public bool GridSize;
        public bool EnableFrameAnimation;
        public bool EnableSpriteAnimation;
        public bool DisableAnimation;
    }

    internal struct MainMenuCanvasPropertiesShortcutKeyString
    {
        public string CanvasSize;
        public string GridSize;
        public string EnableFrameAnimation;
        public string EnableSpriteAnimation;
        public string DisableAnimation;
    }

    internal struct MainMenuCanvasPropertiesString
    {
        public string Title;
        public string CanvasSize;
        public string GridSize;
        public string EnableFrameAnimation;
        public string EnableSpriteAnimation;
        public string DisableAnimation;
    }

    /// <summary>
    /// The seven edit items share names across the Enabled, ShortcutKeyString and String structs;
    /// only the String struct has Title.
    /// </summary>
    internal struct MainMenuEditPropertiesEnabled
    {
        public bool Undo;
        public bool Redo;
        public bool Cut;
        public bool Copy;
        public bool Paste;
        public bool PasteNewLayer;
        public bool Delete;
    }

    internal struct MainMenuEditPropertiesShortcutKeyString
    {
        public string Undo;
        public string Redo;
        public string Cut;
        public string Copy;
        public string Paste;
        public string PasteNewLayer;
        public string Delete;
    }

    internal struct MainMenuEditPropertiesString
    {
        public string Title;
        public string Undo;
        public string Redo;
        public string Cut;
        public string Copy;
        public string Paste;
        public string PasteNewLayer;
        public string Delete;
    }

    /// <summary>
    /// OpenRecent has an enabled flag and a caption but no shortcut field, unlike the other eight
    /// items.
    /// </summary>
    internal struct MainMenuFilePropertiesEnabled
    {
        public bool New;
        public bool NewFromClipboard;
        public bool Open;
        public bool OpenRecent;
        public bool Save;
        public bool SaveAs;
        public bool ExportImage;
        public bool ExportFrames;
        public bool Quit;
    }

    internal struct MainMenuFilePropertiesShortcutKeyString
    {
        public string New;
        public string NewFromClipboard;
        public string Open;
        public string Save;
        public string SaveAs;
        public string ExportImage;
        public string ExportFrames;
        public string Quit;
    }

    internal struct MainMenuFilePropertiesString
    {
        public string Title;
        public string New;
        public string NewFromClipboard;
        public string Open;
        public string OpenRecent;
        public string Save;
        public string SaveAs;
        public string ExportImage;
        public string ExportFrames;
        public string Quit;
    }

    /// <summary>
    /// Only About has a flag here, while the shortcut struct holds only Manual and the caption
    /// struct has both plus Title.
    /// </summary>
    internal struct MainMenuHelpPropertiesEnabled
    {
        public bool About;
    }

    internal struct MainMenuHelpPropertiesShortcutKeyStrings
    {
        public string Manual;
    }

    internal struct MainMenuHelpPropertiesString
    {
        public string Title;
        public string Manual;
        public string About;
    }

    /// <summary>
    /// Only Preview carries a checked state. EditorSettings and LayoutSettings have enabled flags
    /// and captions, but no checked flag or shortcut field.
    /// </summary>
    internal struct MainMenuOptionsPropertiesChecked
    {
        public bool Preview;
    }

    internal struct MainMenuOptionsPropertiesEnabled
    {
        public bool EditorSettings;
        public bool LayoutSettings;
        public bool Preview;
    }

    internal struct MainMenuOptionsPropertiesString
    {
        public string Title;
        public string EditorSettings;
        public string LayoutSettings;
        public string Preview;
    }

    /// <summary>
    /// Mirrors the marquee menu's enabled flags without Cut, Copy, Paste, PasteNewLayer and Delete,
    /// and names the transform entry Transform instead of TransformMarquee.
    /// </summary>
    internal struct MainMenuSelectPropertiesEnabled
    {
        public bool FlipH;
        public bool FlipV;
        public bool Rotate90;
        public bool Rotate180;
        public bool Rotate270;
        public bool Transform;
        public bool SelectAll;
        public bool DisableMarquee;
        public bool InverseMarquee;
        public bool ShiftColorIndex;
    }

    internal struct MainMenuSelectPropertiesShortcutKeyString
    {
        public string FlipH;
        public string FlipV;
        public string Rotate90;
        public string Rotate180;
        public string Rotate270;
        public string Transform;
        public string SelectAll;
        public string DisableMarquee;
        public string InverseMarquee;
        public string ShiftColorIndex;
    }

    /// <summary>
    /// Rotate, ModifySelection, ModifyImage and Title exist only as captions here, with no flag or
    /// shortcut key.
    /// </summary>
    internal struct MainMenuSelectPropertiesString
    {
        public string Title;
        public string FlipH;
        public string FlipV;
        public string Rotate;
        public string Rotate90;
        public string Rotate180;
        public string Rotate270;
        public string Transform;
        public string ModifySelection;
        public string SelectAll;
        public string DisableMarquee;
        public string InverseMarquee;
        public string ModifyImage;
        public string ShiftColorIndex;
    }

    /// <summary>
    /// The four view items carry both a checked and an enabled flag, and the two are independent,
    /// so an item can be checked while disabled.
    /// </summary>
    internal struct MainMenuViewPropertiesChecked
    {
        public bool FlipH;
        public bool FlipV;
        public bool GridVisible;
        public bool GridSnap;
    }

    internal struct MainMenuViewPropertiesEnabled
    {
        public bool FlipH;
        public bool FlipV;
        public bool GridVisible;
        public bool GridSnap;
    }

    internal struct MainMenuViewPropertiesShortcutKeyString
    {
        public string FlipH;
        public string FlipV;
        public string GridVisible;
        public string GridSnap;
    }

    internal struct MainMenuViewPropertiesString
    {
        public string Title;
        public string FlipH;
        public string FlipV;
        public string GridVisible;
        public string GridSnap;
    }

    /// <summary>
    /// Set is the zero member and therefore the default mode; Add and Subtract are the other two.
    /// </summary>
    internal enum MarqueeSelectingMode
    {
        Set,
        Add,
        Subtract,
    }

    internal struct ModalWindowAboutPropertiesString
    {
        public string Title;
        public string Application;
        public string OkButton;
    }

    /// <summary>
    /// Has the same captions as the export image struct, plus ZeroPadding.
    /// </summary>
    internal struct ModalWindowExportFramesPropertiesString
    {
        public string Title;
        public string FolderPath;
        public string FileName;
        public string ZeroPadding;
        public string Scale;
        public string OkButton;
        public string CancelButton;
    }

    internal struct ModalWindowExportImagePropertiesString
    {
        public string Title;
        public string FolderPath;
        public string FileName;
        public string Scale;
        public string OkButton;
        public string CancelButton;
    }

    internal struct ModalWindowFrameAnimationSpeedPropertiesString
    {
        public string Title;
        public string Fps;
        public string OkButton;
        public string CancelButton;
    }

    internal struct ModalWindowNewCanvasPropertiesString
    {
        public string Title;
        public string OkButton;
        public string CancelButton;
        public string Canvas;
        public string Grid;
        public string Width;
        public string Height;
    }

    /// <summary>
    /// None is the zero member, so a default value selects no modal window.
    /// </summary>
    internal enum ModalWindowType
    {
        None,
        NewCanvas,
        ExportImage,
        ExportFrames,
        RenameLayer,
        RenameFrame,
        FrameAnimationSpeed,
        ShortcutKeySettings,
        About,
    }

    /// <summary>
    /// Has the same three members in the same order as ErrorDialogResult, with Cancel as the zero
    /// default. The two enums are separate types, so turning a value of one into the other needs an
    /// explicit cast.
    /// </summary>
    internal enum NormalDialogResult
    {
        Cancel,
        Yes,
        No,
    }

    /// <summary>
    /// Only the four SelectColor directions have shortcut fields. The caption struct adds
    /// SelectColorActions, which has no flag, and List has a flag but no caption.
    /// </summary>
    internal struct PalettePropertiesEnabled
    {
        public bool List;
        public bool Cursor;
        public bool MarqueeSlide;
        public bool MarqueeFloat;
        public bool DuplicateColors;
        public bool CutColors;
        public bool CopyColors;
        public bool PasteColors;
        public bool DeleteColors;
        public bool EditorSettings;
        public bool LayoutSettings;
        public bool SelectColorUp;
        public bool SelectColorLeft;
        public bool SelectColorDown;
        public bool SelectColorRight;
    }

    internal struct PalettePropertiesShortcutKeyString
    {
        public string SelectColorUp;
        public string SelectColorLeft;
        public string SelectColorDown;
        public string SelectColorRight;
    }

    internal struct PalettePropertiesString
    {
        public string Cursor;
        public string MarqueeSlide;
        public string MarqueeFloat;
        public string DuplicateColors;
        public string CutColors;
        public string CopyColors;
        public string PasteColors;
        public string DeleteColors;
        public string EditorSettings;
        public string LayoutSettings;
        public string SelectColorActions;
        public string SelectColorUp;
        public string SelectColorLeft;
        public string SelectColorDown;
        public string SelectColorRight;
    }

    /// <summary>
    /// CameraLock has an enabled flag, a selected flag and a caption; ZoomIn and ZoomOut have only
    /// enabled flags.
    /// </summary>
    internal struct PreviewPropertiesEnabled
    {
        public bool ZoomIn;
        public bool ZoomOut;
        public bool CameraLock;
    }

    internal struct PreviewPropertiesSelected
    {
        public bool CameraLock;
    }

    internal struct PreviewPropertiesStrings
    {
        public string CameraLock;
    }

    /// <summary>
    /// Thumbnail is typed as the read-only IReadOnlyGuiImage32 interface, so it exposes no write
    /// members through this struct; Selected and Checked are independent flags.
    /// </summary>
    internal struct SpriteAnimationItemInformation
    {
        public int Index;
        public IReadOnlyGuiImage32 Thumbnail;
        public bool Selected;
        public bool Checked;
    }

    internal struct SpriteAnimationPlayerPropertyEnabled
    {
        public bool ZoomIn;
        public bool ZoomOut;
    }

    internal struct SpriteAnimationPlayerPropertyStrings
    {
        public string ZoomIn;
        public string ZoomOut;
    }

    /// <summary>
    /// Covers EditorSettings and LayoutSettings too, unlike the frame animation and palette
    /// shortcut structs. AddSprite, PlayerVisible, PlayPause, AnimationSpeed and Disable have no
    /// shortcut field.
    /// </summary>
    internal struct SpriteAnimationPropertiesShortcutKeyStrings
    {
        public string DeleteSprites;
        public string DuplicateSprites;
        public string Cut;
        public string Copy;
        public string Paste;
        public string Delete;
        public string EditorSettings;
        public string LayoutSettings;
    }

    /// <summary>
    /// AddSprite and PlayerVisible carry a checked state alongside their enabled flags.
    /// </summary>
    internal struct SpriteAnimationPropertyChecked
    {
        public bool AddSprite;
        public bool PlayerVisible;
    }

    internal struct SpriteAnimationPropertyEnabled
    {
        public bool List;
        public bool AddSprite;
        public bool DeleteSprites;
        public bool PlayerVisible;
        public bool PlayPause;
        public bool AnimationSpeed;
        public bool Disable;
        public bool DuplicateSprites;
        public bool Cut;
        public bool Copy;
        public bool Paste;
        public bool Delete;
        public bool EditorSettings;
        public bool LayoutSettings;
    }

    internal struct SpriteAnimationPropertyStrings
    {
        public string AddSprite;
        public string DeleteSprites;
        public string PlayerVisible;
        public string PlayPause;
        public string AnimationSpeed;
        public string Disable;
        public string DuplicateSprites;
        public string Cut;
        public string Copy;
        public string Paste;
        public string Delete;
        public string EditorSettings;
        public string LayoutSettings;
    }

    internal struct SubWindowCanvasSizePropertiesString
    {
        public string Title;
        public string OkButton;
        public string CancelButton;
        public string Anchor;
        public string Size;
        public string Width;
        public string Height;
        public string GridUnits;
    }

    /// <summary>
    /// Holds every caption of the editor settings window in one flat struct, with section headings
    /// such as General and Palette beside option labels such as ThemeLight and ThemeDark.
    /// </summary>
    internal struct SubWindowEditorSettingsPropertiesString
    {
        public string Title;
        public string OkButton;
        public string ApplyButton;
        public string CancelButton;
        public string General;
        public string CanvasControls;
        public string CanvasView;
        public string ColorPicker;
        public string Palette;
        public string FrameAnimation;
        public string SpriteAnimation;
        public string Language;
        public string Theme;
        public string ThemeLight;
        public string ThemeDark;
        public string RightClick;
        public string RightClickInDrawingTools;
        public string PaintWithTransparentColor;
        public string PickColor;
        public string ScrollBar;
        public string ScrollBarsConnected;
        public string Undo;
        public string UndoLimit;
        public string GridLarge;
        public string GridLOpacity;
        public string GridSmall;
        public string GridSVisibilityHidden;
        public string GridSVisibilityShown0;
        public string GridSVisibilityShown1;
        public string GridSVisibilityShown2;
        public string Background;
        public string BackgroundPattern;
        public string FixedSize;
        public string MatchGridSize;
        public string AutoSwitch;
        public string Size;
        public string IgnoreZoom;
        public string ColorPickerType;
        public string ColorWheel;
        public string RgbSliders;
        public string ColorPickerReverseLayout;
        public string PaletteChipSize;
        public string OnionSkinOpacity;
        public string ThumbnailSize;
        public string Small;
        public string Medium;
        public string Large;
    }

    internal struct SubWindowGridSizePropertiesString
    {
        public string Title;
        public string OkButton;
        public string CancelButton;
        public string Grid;
        public string Width;
        public string Height;
    }

    /// <summary>
    /// Has the same button captions as DialogNormalViewModelPropertyStrings, but no Title.
    /// </summary>
    internal struct SubWindowPropertiesString
    {
        public string OkButton;
        public string CancelButton;
        public string ApplyButton;
        public string YesButton;
        public string NoButton;
        public string SaveButton;
        public string DontSaveButton;
    }

    internal struct SubWindowRenameFramePropertiesString
    {
        public string Title;
        public string Name;
        public string OkButton;
        public string CancelButton;
    }

    internal struct SubWindowRenameLayerPropertiesString
    {
        public string Title;
        public string Name;
        public string OkButton;
        public string CancelButton;
    }

    internal struct SubWindowShiftColorIndexPropertiesString
    {
        public string Title;
        public string OkButton;
        public string CancelButton;
        public string ShiftAmount;
    }

    internal struct SubWindowTransformMarqueePropertiesString
    {
        public string Title;
        public string Scale;
        public string Width;
        public string Height;
        public string LockAspect;
        public string Orientation;
        public string Angle;
        public string FlipH;
        public string FlipV;
        public string OkButton;
        public string CancelButton;
    }

    /// <summary>
    /// None is the zero member. The other four match the sub-window modes of UiStateEditorModeType
    /// and UiStateCanvasEditGroupModeType by name, minus the SubWindow prefix.
    /// </summary>
    internal enum SubWindowType
    {
        None,
        CanvasSize,
        GridSize,
        TransformMarquee,
        ShiftColorIndex,
    }

    /// <summary>
    /// The fifteen tool fields here and in ToolMenuPropertiesToolShortcutKeyString appear in the
    /// same order with the same names.
    /// </summary>
    internal struct ToolMenuPropertiesToolNameString
    {
        public string Pen;
        public string Eraser;
        public string Line;
        public string DrawRectangle;
        public string FillRectangle;
        public string DrawEllipse;
        public string FillEllipse;
        public string Bucket;
        public string Eyedropper;
        public string Move;
        public string Hand;
        public string Zoom;
        public string RectangularMarquee;
        public string MagicWand;
        public string MarqueePen;
    }

    internal struct ToolMenuPropertiesToolShortcutKeyString
    {
        public string Pen;
        public string Eraser;
        public string Line;
        public string DrawRectangle;
        public string FillRectangle;
        public string DrawEllipse;
        public string FillEllipse;
        public string Bucket;
        public string Eyedropper;
        public string Move;
        public string Hand;
        public string Zoom;
        public string RectangularMarquee;
        public string MagicWand;
        public string MarqueePen;
    }

    /// <summary>
    /// Each ToolOption...PropertiesValue struct holds only the options of its own tool. Pen and
    /// Eraser have LineWidth and LineSmoothing, while Line, the rectangles, the ellipses and
    /// MarqueePen have only LineWidth.
    /// </summary>
    internal struct ToolOptionBucketPropertiesValue
    {
        public bool ReferCurrentLayerOnly;
        public bool OutlineFill;
    }

    internal struct ToolOptionDrawEllipsePropertiesValue
    {
        public int LineWidth;
    }

    internal struct ToolOptionEraserPropertiesValue
    {
        public int LineWidth;
        public bool LineSmoothing;
    }

    internal struct ToolOptionEyedropperPropertiesValue
    {
        public bool ReferCurrentLayerOnly;
    }

    internal struct ToolOptionLinePropertiesValue
    {
        public int LineWidth;
    }

    internal struct ToolOptionMagicWandPropertiesValue
    {
        public bool TransparentMode;
        public bool ReferCurrentLayerOnly;
        public bool SelectAll;
    }

    internal struct ToolOptionMarqueePenPropertiesValue
    {
        public int LineWidth;
    }

    internal struct ToolOptionPenPropertiesValue
    {
        public int LineWidth;
        public bool LineSmoothing;
    }

    /// <summary>
    /// Pairs short labels with Caption variants, and splits the ReferCurrentLayerOnly caption three
    /// ways for Bucket, MagicWand and Eyedropper while there is only one ReferCurrentLayerOnly
    /// label.
    /// </summary>
    internal struct ToolOptionPropertiesString
    {
        public string LineWidth;
        public string LineSmoothing;
        public string ReferCurrentLayerOnly;
        public string OutlineFill;
        public string MagicWandSelectAll;
        public string TransparentMode;
        public string CaptionLineWidth;
        public string CaptionLineSmoothing;
        public string CaptionReferCurrentLayerOnlyForBucket;
        public string CaptionReferCurrentLayerOnlyForMagicWand;
        public string CaptionReferCurrentLayerOnlyForEyedropper;
        public string CaptionOutlineFill;
        public string CaptionMagicWandSelectAll;
        public string CaptionTransparentMode;
    }

    /// <summary>
    /// TransparentMode here has a matching Visible flag below, and is a separate field from the
    /// same-named ones in the MagicWand and RectangularMarquee value structs.
    /// </summary>
    internal struct ToolOptionPropertiesValue
    {
        public bool TransparentMode;
    }

    internal struct ToolOptionPropertiesVisible
    {
        public bool TransparentMode;
    }

    internal struct ToolOptionRectanglePropertiesValue
    {
        public int LineWidth;
    }

    internal struct ToolOptionRectangularMarqueePropertiesValue
    {
        public bool TransparentMode;
    }

    /// <summary>
    /// Unlike UiStateEditorModeType, it has Disabled, lacks the layout settings and play-on-canvas
    /// modes, and uses AddSpriteFrame where that enum has SpriteAnimationAddFrame.
    /// </summary>
    internal enum UiStateCanvasEditGroupModeType
    {
        Normal,
        Disabled,
        CanvasSize,
        GridSize,
        TransformMarquee,
        ShiftColorIndex,
        FrameAnimationPlay,
        AddSpriteFrame,
    }

    internal enum UiStateEditorModeType
    {
        Normal,
        SubWindowLayoutSettings,
        SubWindowCanvasSize,
        SubWindowGridSize,
        SubWindowTransformMarquee,
        SubWindowShiftColorIndex,
        FrameAnimationPlay,
        SpriteAnimationPlayOnCanvas,
        SpriteAnimationAddFrame,
    }

    /// <summary>
    /// Uses the same names as the Cursor, MarqueeSlide and MarqueeFloat palette items; Cursor is
    /// zero and therefore the default.
    /// </summary>
    internal enum UiStatePaletteToolType
    {
        Cursor,
        MarqueeSlide,
        MarqueeFloat,
    }
}
