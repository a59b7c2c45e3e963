/*
 * Draws an ellipse outline of a given width into an 8-bit target by building the ring as
 * triangles. It samples 256 points on an ellipse inset by half the width. Each sample is pushed to
 * both sides along the curve normal, and the resulting left and right vertices are uploaded to a
 * line-strip VAO and drawn as a TriangleStrip.
 */
using OpenTK.Graphics.OpenGL;

namespace SpriteEditor
{
    /// <summary>
    /// GL.LineWitdh(float)の代わりに、ラインを三角形で描く
    /// </summary>
    internal class GLPaintFuncDrawThickEllipse8
    {
        private GLVaoLineStrip vao = null;
        private GLProgramFillByColor8 program = null;

        public GLPaintFuncDrawThickEllipse8()
        {
            vao = new();
            program=new();
        }

        public void Run(GLPaintTargetInfo target, Rectangle distRect, float lineWidth, byte color)
        {
            if (target.PixelFormat != GLPaintTargetPixelFormat.Bit8) throw new SqException(0x13a97);


            // 座標をlineWidth分インセットさせる
            float lineHalfWidth = lineWidth / 2;
            // This is the center in pixel-center terms; for X 10 and Width 20 it is 10 - 0.5 + 10
            // = 19.5.
            float distCenterX = distRect.X - 0.5f + distRect.Width / 2f;
            float distCenterY = distRect.Top - 0.5f + distRect.Height / 2f;
            // The radius is inset by half the width so the stroke's outer edge meets the
            // rectangle; Width 20 with lineWidth 4 gives radiusX 8, outer edge 8 + 2 = 10.
            float radiusX = distRect.Width / 2f - lineHalfWidth;
            float radiusY = distRect.Height / 2f - lineHalfWidth;

            int p = 256; // 分割数
            float pd = 2 * MathF.PI / p;

            // セグメント数が必要なため、始点と終点を1つずつ余計に確保する。
            PointF[] cirs = new PointF[p + 2];
            for (int n = 0; n < p + 2; n++)
            {
                // Angle lags n by one step, so cirs[1..p] are the 256 samples (0 up to 2π - pd),
                // while cirs[0] at -pd and cirs[p+1] at 2π are extra neighbours for the first and
                // last samples.
                float angle = pd * (n - 1);
                float x = MathF.Cos(angle);
                float y = MathF.Sin(angle);
                cirs[n] = new PointF(distCenterX + x * radiusX, distCenterY + y * radiusY);
            }
            PointF[] tris = new PointF[p * 2 + 4];
            for (int i = 0; i < p; i++)
            {
                // 接線ベクトルから法線ベクトルを求め、各点を線幅の半分だけ左右にずらす
                // 進行ベクトル
                var dx = cirs[i + 2].X - cirs[i].X;
                var dy = cirs[i + 2].Y - cirs[i].Y;
                // 正規化
                var dd = MathF.Sqrt(dx * dx + dy * dy);
                dx /= dd;
                dy /= dd;

                // Rotating the unit tangent (dx,dy) by 90° gives the normal (-dy,dx); the left and
                // right vertices interleave as even and odd slots, which is the order a triangle
                // strip needs.
                tris[i * 2] = new PointF(cirs[i + 1].X - dy * lineHalfWidth, cirs[i + 1].Y + dx * lineHalfWidth); // left
                tris[i * 2 + 1] = new PointF(cirs[i + 1].X + dy * lineHalfWidth, cirs[i + 1].Y - dx * lineHalfWidth); // right
            }
            // 最後尾を結ぶ
            tris[tris.Length - 4] = tris[0];
            tris[tris.Length - 3] = tris[1];
            tris[tris.Length - 2] = tris[2];
            tris[tris.Length - 1] = tris[3];

            vao.SetData(target, tris, PointF.Empty);

            GL.BindVertexArray(vao.Id);
            GL.UseProgram(program.Id);
            GL.Disable(EnableCap.Blend);

            program.SetColor(color);
            // In TriangleStrip mode every three consecutive vertices form a triangle, so the
            // alternating left and right vertices fill the band between the inner and outer edges.
            GL.DrawElements(BeginMode.TriangleStrip, vao.EboCount, DrawElementsType.UnsignedInt, 0);
        }
    }

}
