/*
 * Holds, for one control, a framebuffer object created in that control's context, plus a lazily
 * built function collection that GLPaint fetches whenever this context becomes current.
 */
using OpenTK.GLControl;

namespace SpriteEditor
{
  class GLPaintContext
  {
    public readonly int FrameBuffer;
    public readonly GLControl Control;


    GLPaintContextFunctionCollection functions;

    public GLPaintContext(GLControl ctrl)
    {
      // 共有コンテキスト作成タイミングの都合上、MakeCurrent同時のフレームバッファ作成は必須
      ctrl.MakeCurrent();
      FrameBuffer = OpenTK.Graphics.OpenGL.GL.GenFramebuffer();
      Control = ctrl;
    }

    public GLPaintContextFunctionCollection GetFunctions()
    {
      if (functions == null)
      {
        functions = new();
      }

      return functions;
    }
  }
}
