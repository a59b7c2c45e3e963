/*
 * A static facade that forwards each drawing, copying, filling and conversion call to the current
 * context's function collection, always passing the shared render target. Controls register
 * through AddGLControl: the first becomes the main control and Init must follow to build its
 * context, while later controls share the main control's GL context and get their own framebuffer.
 * The static target field is the state every call reads. SetTargetControl points it at a control's
 * default framebuffer, and SetTarget8/32/32Rg16i attach a texture to the current context's
 * framebuffer instead. SaveTarget and RestoreTarget bracket temporary switches, as
 * GetPixelFromControl and GetTexture8From32 do under one fixed key.
 */
using OpenTK.Graphics.OpenGL;
using OpenTK.GLControl;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace SpriteEditor
{
  class GLPaint
  {
    /// <summary>
    /// Index used by the parameterless Clear8 overload, so an 8-bit target is cleared to this
    /// value.
    /// </summary>
    public const int TRANSPARENT_COLOR = 0;
    public const int MASK_COLOR = 255;

    /// <summary>
    /// Raised at the end of Init, after the main context and its functions exist; the empty
    /// delegate lets it be invoked without a null check.
    /// </summary>
    static public event Action EvInitialized = delegate { };

    /// <summary>
    /// The render target that every drawing call passes to its function. SetTarget* calls replace
    /// it with a new instance rather than changing it in place.
    /// </summary>
    static GLPaintTargetInfo target = new();
    /// <summary>
    /// Targets stored by SaveTarget under a string key; a key holds at most one entry until
    /// RestoreTarget removes it, so the same key cannot be nested.
    /// </summary>
    static Dictionary<string, GLPaintTargetInfo> savedTargets = new();
    /// <summary>
    /// Bookkeeping of textures by GL id; Dictionary.Add throws if an id is activated again before
    /// DeactivateTexture removes it.
    /// </summary>
    static Dictionary<int, GLActiveTexture> activeTextures = new();

    /// <summary>
    /// One GLPaintContext per registered control, each with its own framebuffer object;
    /// SetTargetControl looks controls up here and throws for one that was never added or was
    /// removed.
    /// </summary>
    static Dictionary<GLControl, GLPaintContext> contexts = new();

    static bool isInitialized = false;

    /// <summary>
    /// First control passed to AddGLControl; every later control uses it as its SharedContext, and
    /// it is the fallback target when the target control is removed.
    /// </summary>
    static GLControl mainControl;
    static GLPaintContext currentContext;
    /// <summary>
    /// Function collection of currentContext; it must be refreshed whenever currentContext changes,
    /// which Init and SetTargetControl both do.
    /// </summary>
    static GLPaintContextFunctionCollection func;

    static public bool IsInitialized => isInitialized;
    static public GLPaintContext Context => currentContext;
    static public GLPaintTargetInfo Target => target;

    /// <summary>
    /// Scratch texture kept by SetupMultiUseTexture32; it is public so callers can draw into it and
    /// read it back.
    /// </summary>
    public static GLTexture32 MultiUseTexture32;

    /// <summary>
    /// GLペイントの初期化
    /// </summary>
    static public void Init()
    {
      // AddGLControl only records the first control without creating a context, so Init needs that
      // call to have happened first.
      if (mainControl == null)
      {
        throw new ZalsaVan(85832);
      }
      // Creating the context makes the main control current; Dictionary.Add throws if Init runs a
      // second time.
      contexts.Add(mainControl, new GLPaintContext(mainControl));
      currentContext = contexts[mainControl];
      func = currentContext.GetFunctions();
      isInitialized = true;
      EvInitialized();
    }

    /// <summary>
    /// The first call only stores the control, because Init builds its context later. Later calls
    /// first set SharedContext to the main control so that textures are visible across controls,
    /// then create the control's own context and framebuffer.
    /// </summary>
    static public void AddGLControl(GLControl ctrl)
    {
      if (mainControl == null)
      {
        mainControl = ctrl;
        return;
      }
      ctrl.SharedContext = mainControl;
      contexts.Add(ctrl, new GLPaintContext(ctrl));
      // The GLPaintContext constructor made the new control current, so the previously current
      // control is made current again. This also resets target to that control's default
      // framebuffer, even if a texture was the target before.
      SetTargetControl(currentContext.Control);
    }

    public static void RemoveGLControl(GLControl ctrl)
    {
      contexts.Remove(ctrl);
      // Drawing falls back to the main control when the removed control was the active target.
      if (target.Control == ctrl)
      {
        SetTargetControl(mainControl);
      }
    }

    static public void ActivateTexture(GLTexture32 tx)
    {
      // Records id, size and texture kind; the overloads differ only in the kind they store.
      activeTextures.Add(tx.Id, new(tx.Id, tx.Size, GLObjectType.Texture32));
    }
    static public void ActivateTexture(GLTexture32Rg16i tx)
    {
      activeTextures.Add(tx.Id, new(tx.Id, tx.Size, GLObjectType.Texture32_Rg16i));
    }
    static public void ActivateTexture(GLTexture8 tx)
    {
      activeTextures.Add(tx.Id, new(tx.Id, tx.Size, GLObjectType.Texture8));
    }

    static public void DeactivateTexture(int id)
    {
      activeTextures.Remove(id);
    }

    static public void ShowActiveTextureList()
    {
      foreach (var item in activeTextures.Values)
      {
      }
    }

    static public void ErrorCheck()
    {
      var i = GL.GetError();
    }

    static public void Clear8()
    {
      Clear8(TRANSPARENT_COLOR);
    }

    /// <summary>
    /// The byte index is normalized into the red clear channel, e.g. 128 becomes 128/255 ≈ 0.502,
    /// so an 8-bit normalized target stores 128 again. Green, blue and alpha are cleared to zero.
    /// </summary>
    static public void Clear8(byte color)
    {
      var format = target.PixelFormat;
      GL.Viewport(0, 0, target.Width, target.Height);
      GL.ClearColor(color / 255f, 0f, 0f, 0f);
      GL.Clear(ClearBufferMask.ColorBufferBit);
    }

    static public void Clear32()
    {
      Clear32(NztkColor.Transparent);
    }

    static public void Clear32(NztkColor color)
    {
      // Unlike Clear8, this clear runs only when the target is 32-bit and silently does nothing
      // otherwise.
      if(target.PixelFormat != GLPaintTargetPixelFormat.Bit32)
      {
        return;
      }
      GL.Viewport(0, 0, target.Width, target.Height);
      GL.ClearColor(color.ToColor());
      GL.Clear(ClearBufferMask.ColorBufferBit);
    }

    /// <summary>
    /// GL rows start at the bottom, so y is flipped: with a client area 100 pixels high, pt.Y of 0
    /// reads row 99. The target is switched to the control and then restored under the "_glpaint"
    /// key, so calling this while that key is already saved throws.
    /// </summary>
    static public NztkColor GetPixelFromControl(GLControl ctrl, Point pt)
    {
      var x = pt.X;
      var y = ctrl.ClientSize.Height - pt.Y - 1;
      SaveTarget("_glpaint");
      SetTargetControl(ctrl);
      var result = new byte[4];
      GL.ReadPixels(x, y, 1, 1, PixelFormat.Rgba, PixelType.UnsignedByte, result);
      RestoreTarget("_glpaint");

      // ReadPixels fills the bytes in R, G, B, A order, and they are reordered here into
      // FromARGB's alpha-first arguments.
      return NztkColor.FromARGB(result[3], result[0], result[1], result[2]);
    }

    static public void BlendTexture32To32(IReadOnlyGLTexture32 src, int distX, int distY, BlendMode blendMode)
    {
      // The position overloads copy the whole source at its own size, so the destination rectangle
      // equals the source size placed at (distX, distY).
      BlendTexture32To32(src, new Rectangle(distX, distY, src.Width, src.Height), new(0, 0, src.Width, src.Height), blendMode, new());
    }

    static public void BlendTexture32To32(IReadOnlyGLTexture32 src, int distX, int distY, BlendMode blendMode, GLDrawTextureOption option)
    {
      BlendTexture32To32(src, new Rectangle(distX, distY, src.Width, src.Height), new(0, 0, src.Width, src.Height), blendMode, option);
    }

    static public void BlendTexture32To32(IReadOnlyGLTexture32 src, int distX, int distY, Rectangle srcRect, BlendMode blendMode, GLDrawTextureOption option)
    {
      // The destination size is taken from srcRect, so only a sub-rectangle is drawn, without
      // scaling.
      BlendTexture32To32(src, new(distX, distY, srcRect.Width, srcRect.Height), srcRect, blendMode, option);
    }

    static public void BlendTexture32To32(IReadOnlyGLTexture32 src, Rectangle distRect, Rectangle srcRect, BlendMode blendMode, GLDrawTextureOption option)
    {
      // Only Normal and Multiply are dispatched here; any other BlendMode value matches no case
      // and draws nothing.
      switch (blendMode)
      {
        case BlendMode.Normal:
          func.BlendTextureAlpha32To32.Run(target, src, distRect, srcRect, option);
          break;
        case BlendMode.Multiply:
          func.BlendTextureMultiply32To32.Run(target, src, distRect, srcRect, option);
          break;
      }
    }

    static public void ClippingBlendTexture32To32(IReadOnlyGLTexture32 src, Rectangle distRect, Rectangle srcRect, BlendMode blendMode, GLDrawTextureOption option)
    {
      // Same dispatch as BlendTexture32To32, but through the clipping function variants.
      switch (blendMode)
      {
        case BlendMode.Normal:
          func.ClippingBlendTextureAlpha32To32.Run(target, src, distRect, srcRect, option);
          break;
        case BlendMode.Multiply:
          func.ClippingBlendTextureMultiply32To32.Run(target, src, distRect, srcRect, option);
          break;
      }
    }

    static public void DrawTexture8To8(IReadOnlyGLTexture8 src, int distX, int distY)
    {
      DrawTexture8To8(src, new Rectangle(distX, distY, src.Width, src.Height), new(0, 0, src.Width, src.Height));
    }

    static public void DrawTexture8To8(IReadOnlyGLTexture8 src, Rectangle distRect, Rectangle srcRect)
    {
      func.DrawTexture8To8.Run(target, src, distRect, srcRect);
    }

    static public void DrawTexture8To32(IReadOnlyGLTexture8 src, int distX, int distY, IReadOnlyGLTexturePalette palette, float alpha = 1f)
    {
      // The source rectangle is built from the origin and src.Size, so it covers the whole
      // texture; alpha defaults to 1, fully opaque.
      DrawTexture8To32(src, new Rectangle(distX, distY, src.Width, src.Height), new(new(), src.Size), palette, alpha);
    }

    static public void DrawTexture8To32(IReadOnlyGLTexture8 src, Rectangle distRect, RectangleF srcRect, IReadOnlyGLTexturePalette palette, float alpha = 1f)
    {
      func.DrawTexture8To32.Run(target, src, distRect, srcRect, palette, alpha);
    }

    static public void DrawTexture32To32(IReadOnlyGLTexture32 src, int distX, int distY)
    {
      // Passes a default GLDrawTextureOption when the caller supplies none.
      func.DrawTexture32To32.Run(target, src, new(distX, distY, src.Width, src.Height), new(0, 0, src.Width, src.Height), new GLDrawTextureOption());
    }

    static public void DrawTexture32To32(IReadOnlyGLTexture32 src, int distX, int distY, GLDrawTextureOption option)
    {
      func.DrawTexture32To32.Run(target, src, new(distX, distY, src.Width, src.Height), new(0, 0, src.Width, src.Height), option);
    }

    static public void DrawTexture32To32(IReadOnlyGLTexture32 src, Rectangle distRect, RectangleF srcRect)
    {
      func.DrawTexture32To32.Run(target, src, distRect, srcRect, new GLDrawTextureOption());
    }

    static public void DrawTexture32To32(IReadOnlyGLTexture32 src, Rectangle distRect, RectangleF srcRect, GLDrawTextureOption option)
    {
      func.DrawTexture32To32.Run(target, src, distRect, srcRect, option);
    }

    static public void DrawTextureAdjustColor32To32(IReadOnlyGLTexture32 src, Rectangle distRect, RectangleF srcRect, float r, float g, float b, GLDrawTextureOption option)
    {
      func.DrawTextureAdjustColor32To32.Run(target, src, distRect, srcRect, r, g, b, option);
    }

    static public void CopyTexture8To8(IReadOnlyGLTexture8 src, int distX, int distY)
    {
      // Copy overloads without an explicit destination size take it from the source rectangle, so
      // the copy is always one to one in scale.
      CopyTexture8To8(src, new Rectangle(distX, distY, src.Width, src.Height), new(0, 0, src.Width, src.Height), new());
    }

    static public void CopyTexture8To8(IReadOnlyGLTexture8 src, int distX, int distY, GLDrawTextureOption option)
    {
      CopyTexture8To8(src, new Rectangle(distX, distY, src.Width, src.Height), new(0, 0, src.Width, src.Height), option);
    }

    static public void CopyTexture8To8(IReadOnlyGLTexture8 src, int distX, int distY, Rectangle srcRect)
    {
      CopyTexture8To8(src, new(distX, distY, srcRect.Width, srcRect.Height), srcRect, new());
    }

    static public void CopyTexture8To8(IReadOnlyGLTexture8 src, int distX, int distY, Rectangle srcRect, GLDrawTextureOption option)
    {
      CopyTexture8To8(src, new(distX, distY, srcRect.Width, srcRect.Height), srcRect, option);
    }

    static public void CopyTexture8To8(IReadOnlyGLTexture8 src, Rectangle distRect, Rectangle srcRect)
    {
      func.CopyTexture8To8.Run(target, src, distRect, srcRect, new GLDrawTextureOption());
    }

    static public void CopyTexture8To8(IReadOnlyGLTexture8 src, Rectangle distRect, Rectangle srcRect, GLDrawTextureOption option)
    {
      func.CopyTexture8To8.Run(target, src, distRect, srcRect, option);
    }

    static public void CopyTextureWithMask8To8(IReadOnlyGLTexture8 src, IReadOnlyGLTexture8 mask, int distX, int distY)
    {
      CopyTextureWithMask8To8(src, mask, new Rectangle(distX, distY, src.Width, src.Height), new(0, 0, src.Width, src.Height));
    }

    static public void CopyTextureWithMask8To8(IReadOnlyGLTexture8 src, IReadOnlyGLTexture8 mask, int distX, int distY, Rectangle srcRect)
    {
      CopyTextureWithMask8To8(src, mask, new(distX, distY, srcRect.Width, srcRect.Height), srcRect);
    }

    static public void CopyTextureWithMask8To8(IReadOnlyGLTexture8 src, IReadOnlyGLTexture8 mask, Rectangle distRect, Rectangle srcRect)
    {
      func.CopyTextureWithMask8To8.Run(target, src, mask, distRect, srcRect);
    }

    static public void CopyTextureTransform8To8(IReadOnlyGLTexture8 src, Point topLeft, Point topRight, Point bottomLeft, Point bottomRight, Rectangle srcRect)
    {
      // The four destination corners are passed separately, so the source rectangle may be drawn
      // as any quadrilateral rather than an axis-aligned rectangle.
      func.CopyTextureTransform8To8.Run(target, src, topLeft, topRight, bottomLeft, bottomRight, srcRect);
    }

    static public void RemapTexture8To8(IReadOnlyGLTexture8 src, Rectangle distRect, Rectangle srcRect, RearrangementObject remapObj)
    {
      func.RemapTexture8To8.Run(target, src, distRect, srcRect, remapObj);
    }

    static public void CopyTextureWithMask8To32(IReadOnlyGLTexture8 src, IReadOnlyGLTexture8 mask, int distX, int distY, IReadOnlyGLTexturePalette palette)
    {
      CopyTextureWithMask8To32(src, mask, new Rectangle(distX, distY, src.Width, src.Height), new(0, 0, src.Width, src.Height), palette);
    }

    static public void CopyTextureWithMask8To32(IReadOnlyGLTexture8 src, IReadOnlyGLTexture8 mask, int distX, int distY, Rectangle srcRect, IReadOnlyGLTexturePalette palette)
    {
      CopyTextureWithMask8To32(src, mask, new(distX, distY, srcRect.Width, srcRect.Height), srcRect, palette);
    }

    static public void CopyTextureWithMask8To32(IReadOnlyGLTexture8 src, IReadOnlyGLTexture8 mask, Rectangle distRect, Rectangle srcRect, IReadOnlyGLTexturePalette palette)
    {
      func.CopyTextureWithMask8To32.Run(target, src, mask, distRect, srcRect, palette);
    }

    static public void CopyTexture8To32(IReadOnlyGLTexture8 src, int distX, int distY, IReadOnlyGLTexturePalette palette)
    {
      CopyTexture8To32(src, new Rectangle(distX, distY, src.Width, src.Height), new Rectangle(0, 0, src.Width, src.Height), palette);
    }

    static public void CopyTexture8To32(IReadOnlyGLTexture8 src, int distX, int distY, Rectangle srcRect, IReadOnlyGLTexturePalette palette)
    {
      CopyTexture8To32(src, new(distX, distY, srcRect.Width, srcRect.Height), srcRect, palette);
    }

    static public void CopyTexture8To32(IReadOnlyGLTexture8 src, Rectangle distRect, Rectangle srcRect, IReadOnlyGLTexturePalette palette)
    {
      func.CopyTexture8To32.Run(target, src, distRect, srcRect, palette);
    }

    static public void CopyTexture32To32(IReadOnlyGLTexture32 src, int distX, int distY)
    {
      CopyTexture32To32(src, new Rectangle(distX, distY, src.Width, src.Height), new(0, 0, src.Width, src.Height));
    }

    static public void CopyTexture32To32(IReadOnlyGLTexture32 src, int distX, int distY, Rectangle srcRect)
    {
      CopyTexture32To32(src, new(distX, distY, srcRect.Width, srcRect.Height), srcRect);
    }

    static public void CopyTexture32To32(IReadOnlyGLTexture32 src, Rectangle distRect, RectangleF srcRect)
    {
      func.CopyTexture32To32.Run(target, src, distRect, srcRect, new GLDrawTextureOption());
    }

    static public void CopyTexture32To32(IReadOnlyGLTexture32 src, Rectangle distRect, RectangleF srcRect, GLDrawTextureOption option)
    {
      func.CopyTexture32To32.Run(target, src, distRect, srcRect, option);
    }

    static public void CopyTextureTiling32To32(IReadOnlyGLTexture32 src, Rectangle viewport, RectangleF distRect)
    {
      func.CopyTextureTiling32To32.Run(target, src, viewport, distRect);
    }

    static public GLBucketResult8 GenerateBucketMask8(IReadOnlyGLTexture32 src, Point distPt)
    {
      // Bucket masks come from static helpers that take the source texture directly and do not
      // receive the current target.
      return GLBucketPaintRef32To8.GenerateMask(src, distPt);
    }

    static public GLBucketResult8 GenerateBucketMask8(IReadOnlyGLTexture8 src, Point distPt)
    {
      return GLBucketPaintRef8To8.GenerateMask(src, distPt);
    }

    /// <summary>
    /// アルファ付き32bitテクスチャを8bitテクスチャへ変換する。
    /// 内部でFBターゲットを切り替えるため、DisposeしていないGLPaint.Targetを上書きする。
    /// </summary>
    public static GLTexture8 GetTexture8From32(IReadOnlyGLTexture32 src, IReadOnlyGLTexturePalette palette)
    {
      // The caller's target is saved so that it can be put back after conversion; this uses the
      // same key as GetPixelFromControl.
      SaveTarget("_glpaint");

      var tex8 = new GLTexture8(src.Size);
      GLPaint.SetTarget8(tex8);
      // When the collection has no Convert32To8 function, the new texture is returned without
      // anything drawn into it.
      func.Convert32To8?.Run(target, src, palette);

      RestoreTarget("_glpaint");

      // The returned texture is new, and its lifetime belongs to the caller.
      return tex8;
    }

    static public Rectangle AnalyzeDrawnRect8(IReadOnlyGLTexture8 tx)
    {
      // Throws instead of returning an empty rectangle when the collection lacks this function.
      if (func.AnalyzeDrawnRect8 == null)
      {
        throw new ZalsaVan(85932);
      }
      return func.AnalyzeDrawnRect8.Run(tx);
    }

    static public GLTexturePalette GeneratePalette(IGuiImage32 src)
    {
      // Palette generation works from the image alone and does not touch the current target.
      return GLPaletteReduction.Generate(src);
    }

    static public void DrawLines32(PointF[] points, PointF location, NztkColor color)
    {
      func.DrawLines32.Run(target, points, location, color);
    }

    static public void DrawDashedLines32(PointF[] points, PointF location, NztkColor colorA, NztkColor colorB, float dashLength, float dashShift)
    {
      func.DrawDashedLines32.Run(target, points, location, colorA, colorB, dashLength, dashShift);
    }

    static public void DrawDashedLineStrip32(PointF[] points, PointF location, NztkColor colorA, NztkColor colorB, float dashLength, float dashShift)
    {
      func.DrawDashedLineStrip32.Run(target, points, location, colorA, colorB, dashLength, dashShift);
    }

    static public void DrawRect32(int x, int y, int width, int height, int lineWidth, NztkColor color, bool blendEnabled)
    {
      DrawRect32(new(x, y, width, height), lineWidth, color, blendEnabled);
    }

    static public void DrawRect32(Rectangle dstRect, int lineWidth, NztkColor color, bool blendEnabled)
    {
      // blendEnabled is passed through, so the function can either blend the color or overwrite
      // pixels with it.
      func.DrawRectangle32.Run(target, dstRect, lineWidth, color, blendEnabled);
    }

    static public void FillRect32(int x, int y, int width, int height, NztkColor color, bool blendEnabled)
    {
      FillRect32(new(x, y, width, height), color, blendEnabled);
    }

    static public void FillRect32(Rectangle dstRect, NztkColor color, bool blendEnabled)
    {
      func.FillRectangle32.Run(target, dstRect, color, blendEnabled);
    }

    static public void FillMask32(IReadOnlyGLTexture8 mask, Rectangle distRect, Rectangle maskRect, NztkColor color)
    {
      func.FillMask32.Run(target, mask, distRect, maskRect, color);
    }

    static public void ReverseFillMask32(IReadOnlyGLTexture8 mask, Rectangle viewport, Rectangle distRect, NztkColor color)
    {
      func.ReverseFillMask32.Run(target, mask, viewport, distRect, color);
    }
    static public void FillMaskOppositeColor32(IReadOnlyGLTexture32 src, IReadOnlyGLTexture8 mask, Rectangle distRect, RectangleF srcRect, RectangleF maskRect, GLDrawTextureOption option)
    {
      func.FillMaskOppositeColor32.Run(target, src, mask, distRect, srcRect, maskRect, option);
    }

    static public void FillRect8(int x, int y, int width, int height, byte color)
    {
      FillRect8(new Rectangle(x, y, width, height), color);
    }

    static public void FillRect8(Rectangle dstRect, byte color)
    {
      func.FillRectangle8.Run(target, dstRect, color);
    }

    static public void DrawRect8(int x, int y, int width, int height, float lineWidth, byte color)
    {
      DrawRect8(new Rectangle(x, y, width, height), lineWidth, color);
    }

    static public void DrawRect8(Rectangle dstRect, float lineWidth, byte color)
    {
      func.DrawRectangle8.Run(target, dstRect, lineWidth, color);
    }

    static public void FillEllipse8(Rectangle dstRect, byte color)
    {
      func.FillEllipse8.Run(target, dstRect, color);
    }

    static public void DrawEllipse8(Rectangle dstRect, float lineWidth, byte color)
    {
      // A width of 3 or more uses the thick-outline function. A width of exactly 2 draws four
      // one-pixel outlines, each one pixel smaller and shifted by 0 or 1 on each axis, so a 10×10
      // rectangle gives four 9×9 outlines that together span the original bounds. Any other width,
      // such as 1 or 2.5, draws a single outline.
      if (lineWidth >= 3)
      {
        func.DrawThickEllipse8.Run(target, dstRect, lineWidth, color);
        return;
      }
      if (lineWidth == 2)
      {
        func.DrawEllipse8.Run(target, new(dstRect.X, dstRect.Y, dstRect.Width - 1, dstRect.Height - 1), color);
        func.DrawEllipse8.Run(target, new(dstRect.X + 1, dstRect.Y, dstRect.Width - 1, dstRect.Height - 1), color);
        func.DrawEllipse8.Run(target, new(dstRect.X, dstRect.Y + 1, dstRect.Width - 1, dstRect.Height - 1), color);
        func.DrawEllipse8.Run(target, new(dstRect.X + 1, dstRect.Y + 1, dstRect.Width - 1, dstRect.Height - 1), color);
        return;
      }
      func.DrawEllipse8.Run(target, dstRect, color);
    }

    static public void DrawLine8(Point pt1, Point pt2, int width, byte color)
    {
      // The half-pixel offset puts each endpoint at the center of its integer pixel.
      PointF ptf1 = new(pt1.X + 0.5f, pt1.Y + 0.5f);
      PointF ptf2 = new(pt2.X + 0.5f, pt2.Y + 0.5f);

      // Draws one copy of the line shifted by (x, y). Because it writes pixels through
      // target.Texture8, the current target must be an 8-bit texture.
      void drawLine(int x, int y)
      {
        // The end pixels are set explicitly, because line rasterization can leave out the last
        // pixel (and some drivers the first, on lines drawn towards smaller y).
        target.Texture8.SetPixel(new(pt1.X + x, pt1.Y + y), color);
        target.Texture8.SetPixel(new(pt2.X + x, pt2.Y + y), color);
        func.DrawLine8.Run(target, new(ptf1.X + x, ptf1.Y + y), new(ptf2.X + x, ptf2.Y + y), color);
      }

      // Wide lines get round caps from filled circles at both ends. For width 5 at x=10:
      // Ceiling(10 - 2.5) = 8, so the cap spans x 8 to 12 and is centered on the endpoint.
      if (width >= 5)
      {
        func.DrawThickLine8.Run(target, ptf1, ptf2, width, color);
        func.FillEllipse8.Run(target, new((int)MathF.Ceiling(pt1.X - (width / 2f)), (int)MathF.Ceiling(pt1.Y - (width / 2f)), width, width), color);
        func.FillEllipse8.Run(target, new((int)MathF.Ceiling(pt2.X - (width / 2f)), (int)MathF.Ceiling(pt2.Y - (width / 2f)), width, width), color);
        return;
      }
      // Twelve shifted copies form a 4×4 block with its corners removed, spanning offsets -2 to 1
      // on both axes.
      if (width == 4)
      {
        drawLine(-1, -2);
        drawLine(0, -2);
        drawLine(-2, -1);
        drawLine(-1, -1);
        drawLine(0, -1);
        drawLine(1, -1);
        drawLine(-2, 0);
        drawLine(-1, 0);
        drawLine(0, 0);
        drawLine(1, 0);
        drawLine(-1, 1);
        drawLine(0, 1);
        return;
      }
      // Five copies in a plus shape centered on the line.
      if (width == 3)
      {
        drawLine(0, -1);
        drawLine(-1, 0);
        drawLine(0, 0);
        drawLine(1, 0);
        drawLine(0, 1);
        return;
      }
      // A 2×2 block that grows up and to the left of the line.
      if (width == 2)
      {
        drawLine(-1, -1);
        drawLine(0, -1);
        drawLine(-1, 0);
        drawLine(0, 0);
        return;
      }
      // Any width below 2, including 0 or negative values, draws a single one-pixel line.
      drawLine(0, 0);
    }

    static public void FillMask8(IReadOnlyGLTexture8 mask, Rectangle dstRect, Rectangle maskRect, byte color)
    {
      func.FillMask8.Run(target, mask, dstRect, maskRect, color);
    }

    static public void FillMaskOutline8(IReadOnlyGLTexture8 mask, Rectangle dstRect, Rectangle maskRect, byte color)
    {
      func.FillMaskOutline8.Run(target, mask, dstRect, maskRect, color);
    }

    static public void FillMaskWithSpecificColor8To8(IReadOnlyGLTexture8 mask, Rectangle dstRect, Rectangle maskRect, byte color, byte maskColor)
    {
      func.FillMaskWithSpecificColor8To8.Run(target, mask, dstRect, maskRect, color, maskColor);
    }

    static public void FillMaskWithSpecificColor32To8(IReadOnlyGLTexture32 mask, Rectangle dstRect, Rectangle maskRect, byte color, NztkColor maskColor)
    {
      func.FillMaskWithSpecificColor32To8.Run(target, mask, dstRect, maskRect, color, maskColor);
    }

    static public void ReverseFillMask8(IReadOnlyGLTexture8 mask, Rectangle viewport, Rectangle dstRect, byte color)
    {
      func.ReverseFillMask8.Run(target, mask, viewport, dstRect, color);
    }

    static public void ShiftColorIndex8(IReadOnlyGLTexture8 src, Rectangle dstRect, Rectangle srcRect, int shiftAmount)
    {
      func.ShiftColorIndex8To8.Run(target, src, dstRect, srcRect, shiftAmount);
    }

    static public void SetupMultiUseTexture32(Size size)
    {
      // The texture is recreated only when it is missing or too small on some axis, and then at
      // exactly the requested size. So an existing 256×256 texture asked for 512×128 becomes
      // 512×128, and its height shrinks.
      if (MultiUseTexture32 == null || MultiUseTexture32.Width < size.Width || MultiUseTexture32.Height < size.Height)
      {
        MultiUseTexture32?.Dispose();
        MultiUseTexture32 = new GLTexture32(size);
      }
    }

    static public void SetTargetControl(GLControl ctrl)
    {
      // The color attachment of the currently bound framebuffer is cleared before switching to the
      // default framebuffer, so the previous texture target is no longer attached. This runs in
      // whichever context was current before the switch.
      GL.FramebufferTexture2D(FramebufferTarget.Framebuffer, FramebufferAttachment.ColorAttachment0, TextureTarget.Texture2D, 0, 0);
      GL.BindFramebuffer(FramebufferTarget.Framebuffer, 0);

      // The control is made current before its context's functions are fetched.
      ctrl.MakeCurrent();
      currentContext = contexts[ctrl];
      func = currentContext.GetFunctions();
      target = new(ctrl);
    }

    static public void SetTarget8(GLTexture8 texture)
    {
      // Returns early when this texture is already the target, which skips binding the framebuffer
      // again.
      if (target.Texture8 == texture)
      {
        return;
      }

      // Each context has a single framebuffer that is reused for every texture target; attaching a
      // texture replaces the one attached before.
      GL.BindFramebuffer(FramebufferTarget.Framebuffer, currentContext.FrameBuffer);
      GL.FramebufferTexture2D(FramebufferTarget.Framebuffer, FramebufferAttachment.ColorAttachment0, TextureTarget.Texture2D, texture.Id, 0);
      // Sends fragment output to the attached texture rather than to the control's default buffer.
      GL.DrawBuffer(DrawBufferMode.ColorAttachment0);
      target = new(texture);
    }

    static public void SetTarget32(GLTexture32 texture)
    {
      if (target.Texture32 == texture)
      {
        return;
      }

      GL.BindFramebuffer(FramebufferTarget.Framebuffer, currentContext.FrameBuffer);
      GL.FramebufferTexture2D(FramebufferTarget.Framebuffer, FramebufferAttachment.ColorAttachment0, TextureTarget.Texture2D, texture.Id, 0);
      GL.DrawBuffer(DrawBufferMode.ColorAttachment0);
      target = new(texture);
    }

    static public void SetTarget32Rg16i(GLTexture32Rg16i texture)
    {
      if (target.Texture32Rg16i == texture)
      {
        return;
      }

      GL.BindFramebuffer(FramebufferTarget.Framebuffer, currentContext.FrameBuffer);
      GL.FramebufferTexture2D(FramebufferTarget.Framebuffer, FramebufferAttachment.ColorAttachment0, TextureTarget.Texture2D, texture.Id, 0);
      GL.DrawBuffer(DrawBufferMode.ColorAttachment0);
      target = new(texture);
    }

    /// <summary>
    /// 現在のターゲットを保存する。
    /// </summary>
    static public void SaveTarget(string key)
    {
      // Saving under a key that is already held throws, so each SaveTarget must be matched by
      // RestoreTarget before the key is used again.
      if (savedTargets.ContainsKey(key))
      {
        throw new ZalsaVan(85838);
      }
      savedTargets.Add(key, target);
    }

    /// <summary>
    /// 現在のターゲットを復帰する。
    /// </summary>
    static public void RestoreTarget(string key)
    {
      if (!savedTargets.ContainsKey(key))
      {
        throw new ZalsaVan(89875);
      }

      // The restored target is chosen from the first non-null field, in the order Control,
      // Texture8, Texture32, Texture32Rg16i. If none is set, the current target stays as it is,
      // but the key is still removed.
      if (savedTargets[key].Control != null)
      {
        SetTargetControl(savedTargets[key].Control);
      }
      else if (savedTargets[key].Texture8 != null)
      {
        SetTarget8(savedTargets[key].Texture8);
      }
      else if (savedTargets[key].Texture32 != null)
      {
        SetTarget32(savedTargets[key].Texture32);
      }
      else if (savedTargets[key].Texture32Rg16i != null)
      {
        SetTarget32Rg16i(savedTargets[key].Texture32Rg16i);
      }
      savedTargets.Remove(key);
    }
  }
}
