/*
 * Draws line segments from a point array onto a 32-bit target in one color under source-over
 * blending. The points and a location go to a line-strip VAO, and GLProgramDrawLine32 receives the
 * color.
 */
using OpenTK.Graphics.OpenGL;

namespace SpriteEditor
{
    internal class GLPaintFuncDrawLines32 : GLPaintFunc
    {
        private GLVaoLineStrip vao = null;
        private GLProgramDrawLine32 program = null;

        public GLPaintFuncDrawLines32()
        {
            vao = new GLVaoLineStrip();
            program = new GLProgramDrawLine32();
        }


        public void Run(GLPaintTargetInfo target, PointF[] points, PointF location, BrabeniaColor color)
        {
            // 図形はRenderState.Actionsにせず、SetDataの都度描くことにした。
            // RenderState.Actionsを使う場合は Clear() してない事と、VBOを変更しない事が前提となるが、
            // そうすると、キャンバスサイズを変更した場合などに、これまでに追加した図形を描きなおす事が難しくなってしまうためである。

            if (target.PixelFormat != GLPaintTargetPixelFormat.Bit32) throw new SqException(0x144a0);

            vao.SetData(target, points, location);

            GL.BindVertexArray(vao.Id);
            GL.UseProgram(program.Id);
            GL.Enable(EnableCap.Blend);
            GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);
            program.SetColor(color);
            // Lines mode pairs consecutive indices into separate segments (0-1, 2-3, …), unlike
            // the LineStrip mode that GLPaintFuncDrawLineStrip8 uses with the same VAO type.
            GL.DrawElements(BeginMode.Lines, vao.EboCount, DrawElementsType.UnsignedInt, 0);
        }
    }
}
