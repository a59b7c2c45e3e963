/*
 * Base class of the paint functions; its viewport helper flips Y for control targets, so height
 * 100, Y 10 and height 20 give 70.
 */
using OpenTK.Graphics.OpenGL;
using OpenTK;

namespace SpriteEditor;

internal class GLPaintFunc
{
    protected static void SetViewport(GLPaintTargetInfo target, Rectangle rect)
    {
        if (target.Type == GLPaintTargetType.Control)
            GL.Viewport(rect.X, target.Height - rect.Height - rect.Y, rect.Width, rect.Height);
        else
            GL.Viewport(rect.X, rect.Y, rect.Width, rect.Height);
    }
}
