/*
 * One object per GL context holds every drawing function as a nullable field and a property. The
 * first read of a property constructs the function and caches it, and later reads return the same
 * instance. Nothing here disposes the functions, so they live as long as the collection.
 */
namespace SpriteEditor;

/// <summary>
/// The drawing functions of one GL context. Each function (with its VAO and program, which belong
/// to the context) is made on first use, while its context is current; making them all up front
/// would fail, because some functions create textures, and creating a texture draws through
/// GLPaint, which needs this collection in place first.
/// </summary>
internal class GLPaintContextFunctionCollection
{
    /// <summary>
    /// Each field stays null until its property is first read.
    /// </summary>
    private GLPaintFuncBlendTextureAlpha32To32? blendTextureAlpha32To32;
    private GLPaintFuncBlendTextureMultiply32To32? blendTextureMultiply32To32;
    private GLPaintFuncClippingBlendTextureAlpha32To32? clippingBlendTextureAlpha32To32;
    private GLPaintFuncClippingBlendTextureMultiply32To32? clippingBlendTextureMultiply32To32;
    private GLPaintFuncDrawTexture8To8? drawTexture8To8;
    private GLPaintFuncDrawTexture8To32? drawTexture8To32;
    private GLPaintFuncDrawTexture32To32? drawTexture32To32;
    private GLPaintFuncDrawTextureAdjustColor32To32? drawTextureAdjustColor32To32;
    private GLPaintFuncCopyTexture8To8? copyTexture8To8;
    private GLPaintFuncCopyTextureWithMask8To8? copyTextureWithMask8To8;
    private GLPaintFuncCopyTextureTransform8To8? copyTextureTransform8To8;
    private GLPaintFuncRemapTexture8To8? remapTexture8To8;
    private GLPaintFuncCopyTextureWithMask8To32? copyTextureWithMask8To32;
    private GLPaintFuncCopyTexture8To32? copyTexture8To32;
    private GLPaintFuncCopyTexture32To32? copyTexture32To32;
    private GLPaintFuncCopyTextureTiling32To32? copyTextureTiling32To32;
    private GLPaintFuncConvert32To8? convert32To8;
    private GLPaintFuncAnalyzeDrawnRect8? analyzeDrawnRect8;
    private GLPaintFuncDrawLines32? drawLines32;
    private GLPaintFuncDrawDashedLines32? drawDashedLines32;
    private GLPaintFuncDrawDashedLineStrip32? drawDashedLineStrip32;
    private GLPaintFuncDrawRectangle32? drawRectangle32;
    private GLPaintFuncFillRectangle32? fillRectangle32;
    private GLPaintFuncFillMask32? fillMask32;
    private GLPaintFuncReverseFillMask32? reverseFillMask32;
    private GLPaintFuncFillMaskOppositeColor32? fillMaskOppositeColor32;
    private GLPaintFuncFillRectangle8? fillRectangle8;
    private GLPaintFuncDrawRectangle8? drawRectangle8;
    private GLPaintFuncFillEllipse8? fillEllipse8;
    private GLPaintFuncDrawEllipse8? drawEllipse8;
    private GLPaintFuncDrawThickEllipse8? drawThickEllipse8;
    private GLPaintFuncDrawLine8? drawLine8;
    private GLPaintFuncDrawThickLine8? drawThickLine8;
    private GLPaintFuncFillMask8? fillMask8;
    private GLPaintFuncFillMaskOutline8? fillMaskOutline8;
    private GLPaintFuncFillMaskWithSpecificColor8To8? fillMaskWithSpecificColor8To8;
    private GLPaintFuncFillMaskWithSpecificColor32To8? fillMaskWithSpecificColor32To8;
    private GLPaintFuncReverseFillMask8? reverseFillMask8;
    private GLPaintFuncShiftColorIndex8To8? shiftColorIndex8To8;

    /// <summary>
    /// ??= assigns only after new() returns, so if a constructor throws, for example when
    /// GLProgram's link or compile check fails, the field stays null and the next read tries again.
    /// </summary>
    public GLPaintFuncBlendTextureAlpha32To32 BlendTextureAlpha32To32 => blendTextureAlpha32To32 ??= new();
    public GLPaintFuncBlendTextureMultiply32To32 BlendTextureMultiply32To32 => blendTextureMultiply32To32 ??= new();
    public GLPaintFuncClippingBlendTextureAlpha32To32 ClippingBlendTextureAlpha32To32 => clippingBlendTextureAlpha32To32 ??= new();
    public GLPaintFuncClippingBlendTextureMultiply32To32 ClippingBlendTextureMultiply32To32 => clippingBlendTextureMultiply32To32 ??= new();
    /// <summary>
    /// Like every property here, the first read must happen while this collection's context is
    /// current, since construction makes context-owned objects.
    /// </summary>
    public GLPaintFuncDrawTexture8To8 DrawTexture8To8 => drawTexture8To8 ??= new();
    public GLPaintFuncDrawTexture8To32 DrawTexture8To32 => drawTexture8To32 ??= new();
    public GLPaintFuncDrawTexture32To32 DrawTexture32To32 => drawTexture32To32 ??= new();
    public GLPaintFuncDrawTextureAdjustColor32To32 DrawTextureAdjustColor32To32 => drawTextureAdjustColor32To32 ??= new();
    public GLPaintFuncCopyTexture8To8 CopyTexture8To8 => copyTexture8To8 ??= new();
    public GLPaintFuncCopyTextureWithMask8To8 CopyTextureWithMask8To8 => copyTextureWithMask8To8 ??= new();
    public GLPaintFuncCopyTextureTransform8To8 CopyTextureTransform8To8 => copyTextureTransform8To8 ??= new();
    public GLPaintFuncRemapTexture8To8 RemapTexture8To8 => remapTexture8To8 ??= new();
    public GLPaintFuncCopyTextureWithMask8To32 CopyTextureWithMask8To32 => copyTextureWithMask8To32 ??= new();
    public GLPaintFuncCopyTexture8To32 CopyTexture8To32 => copyTexture8To32 ??= new();
    public GLPaintFuncCopyTexture32To32 CopyTexture32To32 => copyTexture32To32 ??= new();
    public GLPaintFuncCopyTextureTiling32To32 CopyTextureTiling32To32 => copyTextureTiling32To32 ??= new();
    /// <summary>
    /// Built on first read like the rest; reading the property is all that creates it.
    /// </summary>
    public GLPaintFuncConvert32To8 Convert32To8 => convert32To8 ??= new();
    public GLPaintFuncAnalyzeDrawnRect8 AnalyzeDrawnRect8 => analyzeDrawnRect8 ??= new();
    /// <summary>
    /// Each property caches its own instance, so reading two different properties builds two
    /// separate functions, each with its own objects.
    /// </summary>
    public GLPaintFuncDrawLines32 DrawLines32 => drawLines32 ??= new();
    public GLPaintFuncDrawDashedLines32 DrawDashedLines32 => drawDashedLines32 ??= new();
    public GLPaintFuncDrawDashedLineStrip32 DrawDashedLineStrip32 => drawDashedLineStrip32 ??= new();
    public GLPaintFuncDrawRectangle32 DrawRectangle32 => drawRectangle32 ??= new();
    public GLPaintFuncFillRectangle32 FillRectangle32 => fillRectangle32 ??= new();
    public GLPaintFuncFillMask32 FillMask32 => fillMask32 ??= new();
    public GLPaintFuncReverseFillMask32 ReverseFillMask32 => reverseFillMask32 ??= new();
    public GLPaintFuncFillMaskOppositeColor32 FillMaskOppositeColor32 => fillMaskOppositeColor32 ??= new();
    /// <summary>
    /// Reading one property never builds another, so a context pays only for the functions it
    /// actually uses.
    /// </summary>
    public GLPaintFuncFillRectangle8 FillRectangle8 => fillRectangle8 ??= new();
    public GLPaintFuncDrawRectangle8 DrawRectangle8 => drawRectangle8 ??= new();
    public GLPaintFuncFillEllipse8 FillEllipse8 => fillEllipse8 ??= new();
    public GLPaintFuncDrawEllipse8 DrawEllipse8 => drawEllipse8 ??= new();
    public GLPaintFuncDrawThickEllipse8 DrawThickEllipse8 => drawThickEllipse8 ??= new();
    public GLPaintFuncDrawLine8 DrawLine8 => drawLine8 ??= new();
    public GLPaintFuncDrawThickLine8 DrawThickLine8 => drawThickLine8 ??= new();
    public GLPaintFuncFillMask8 FillMask8 => fillMask8 ??= new();
    public GLPaintFuncFillMaskOutline8 FillMaskOutline8 => fillMaskOutline8 ??= new();
    public GLPaintFuncFillMaskWithSpecificColor8To8 FillMaskWithSpecificColor8To8 => fillMaskWithSpecificColor8To8 ??= new();
    public GLPaintFuncFillMaskWithSpecificColor32To8 FillMaskWithSpecificColor32To8 => fillMaskWithSpecificColor32To8 ??= new();
    public GLPaintFuncReverseFillMask8 ReverseFillMask8 => reverseFillMask8 ??= new();
    public GLPaintFuncShiftColorIndex8To8 ShiftColorIndex8To8 => shiftColorIndex8To8 ??= new();
}
