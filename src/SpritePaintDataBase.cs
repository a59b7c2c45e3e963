/*
 * Computes where one sprite of a canvas sits on a panel and which part of it is visible. Update
 * centers the sprite's frame rectangle on the panel at the given scale, clips it to the panel, and
 * maps the clipped area back to canvas coordinates. The two conversion methods map other
 * rectangles between panel and canvas units using the same DisplayRect and Scale. The background
 * and main paint data read these results, so Update must run before them.
 */
using System;
using System.Drawing;
using System.Linq;

namespace SpriteEditor;

class SpritePaintDataBase
{
    public bool Enabled { get; private set; }

    // パネルのサイズ：
    // 描画先の二次元平面の長方形領域の広さ
    public Size PanelSize { get; private set; }

    // 1の画素に何画素を用いるか：
    // 2倍、3倍などはそのまま、
    // 0.5倍は 1/0.5 = 2 画素で1画素を表現し、
    // 0.25倍は 1/0.25 = 4 画素で1画素を表現し、
    public float Scale { get; private set; }

    // キャンバス
    public ICanvas? Canvas { get; private set; }

    // 選択スプライト：
    // 画像を描画するときに、
    // 描画元rectに指定するインデックスの意図
    public int SpriteIndex { get; private set; }

    // 描画先長方形of選択スプライト：
    // パネル上の長方形領域。
    public Rectangle DisplayRect { get; private set; }

    // 描画元長方形of選択スプライト
    public Rectangle SrcRect { get; private set; }

    // 引き出し：
    // パネルとスプライトで共有する、
    // パネル上の長方形との共通領域の長方形領域。
    public Rectangle ClippedDisplayRect { get; private set; }

    // スプライト上の、引き出し範囲の長方形領域。
    public RectangleF ClippedSrcRect { get; private set; }

    public SpritePaintDataBase()
    {
    }

    public void Update(Size panelSize, float scale, ICanvas? canvas, int spriteIndex)
    {
        // Enabled only tracks whether a canvas is present. An out-of-range sprite index still
        // leaves it true, with every rectangle empty.
        this.Enabled = (canvas != null);

        this.PanelSize = panelSize;

        this.Scale = scale;

        this.Canvas = canvas;

        this.SpriteIndex = spriteIndex;

        // The rectangles are reset first, so a missing canvas or a bad index never leaves values
        // from the previous call.
        this.DisplayRect = Rectangle.Empty;
        this.SrcRect = Rectangle.Empty;
        this.ClippedSrcRect = Rectangle.Empty;
        this.ClippedDisplayRect = Rectangle.Empty;

        if (this.Canvas != null)
        {
            if (this.SpriteIndex >= 0 && this.SpriteIndex < this.Canvas.SpriteFrames.Count)
            {
                // スプライトの矩形
                Rectangle rect = this.Canvas.SpriteFrames.GetSpriteRectByIndex(this.SpriteIndex);

                // 範囲がブラー状態にならないように、スナップする (空間情報を丸める)
                int x = Nztk.RoundI(this.PanelSize.Width / 2 - (rect.Width / 2) * this.Scale);
                int y = Nztk.RoundI(this.PanelSize.Height / 2 - (rect.Height / 2) * this.Scale);
                int w = Nztk.RoundI(rect.Width * this.Scale);
                int h = Nztk.RoundI(rect.Height * this.Scale);

                this.DisplayRect = new Rectangle(x, y, w, h);
                this.SrcRect = rect;

                // パネルとスプライトで共有できる範囲
                this.ClippedDisplayRect = Rectangle.Intersect(this.DisplayRect, new Rectangle(Point.Empty, this.PanelSize));
                this.ClippedSrcRect = this.ConvertUnitFromPanelToCanvas(this.ClippedDisplayRect);
            }
        }
    }

    /// <summary>
    /// キャンバス上の範囲のうち、
    /// プレビュー上で対応する範囲を取得します。
    /// </summary>
    public Rectangle ConvertUnitFromCanvasToPanel(Rectangle rect)
    {
        int x = Nztk.RoundI((this.DisplayRect.X + rect.X * this.Scale));
        int y = Nztk.RoundI((this.DisplayRect.Y + rect.Y * this.Scale));
        int w = Nztk.RoundI(rect.Width * this.Scale);
        int h = Nztk.RoundI(rect.Height * this.Scale);

        return new Rectangle(x, y, w, h);
    }

    /// <summary>
    /// プレビュー上の範囲のうち、
    /// キャンバス上で対応する範囲を取得します。
    /// </summary>
    public RectangleF ConvertUnitFromPanelToCanvas(Rectangle rect)
    {
        float x = (rect.X - (this.DisplayRect.X)) / this.Scale + this.SrcRect.X;
        float y = (rect.Y - (this.DisplayRect.Y)) / this.Scale + this.SrcRect.Y;
        float w = rect.Width / this.Scale;
        float h = rect.Height / this.Scale;

        return new RectangleF(x, y, w, h);
    }
}
