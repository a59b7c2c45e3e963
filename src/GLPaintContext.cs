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
      // 8-bit rows are as wide as the image, not padded to four bytes.
      OpenTK.Graphics.OpenGL.GL.PixelStore(OpenTK.Graphics.OpenGL.PixelStoreParameter.UnpackAlignment, 1);
      OpenTK.Graphics.OpenGL.GL.PixelStore(OpenTK.Graphics.OpenGL.PixelStoreParameter.PackAlignment, 1);
      Control = ctrl;
    }

    public GLPaintContextFunctionCollection GetFunctions()
    {
      // Created lazily on the first request and reused afterwards.
      if (functions == null)
      {
        functions = new();
      }

      return functions;
    }
  }
}
