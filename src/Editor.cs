namespace SpriteEditor
{
    /// <summary>
    /// エディタのklass
    /// </summary>
    internal class Editor
    {
        #region Information

        /// <summary>
        /// エディタのバージョン
        /// </summary>
        public static Version EditorVersion
        {
            // A new Version is built on each read. Changing this value changes the version the
            // editor reports.
            get { return new Version(0, 3, 1); }
        }

        /// <summary>
        /// キャンバスを保存するファイル形式バージョン
        /// </summary>
        public static Version CanvasFormatVersion
        {
            // Version of the canvas save format. It is kept apart from EditorVersion, so the
            // editor version can change without changing the file layout.
            get { return new Version(0, 2, 0); }
        }

        /// <summary>
        /// キャンバスを保存するファイルの拡張子(ピリオドなし)
        /// </summary>
        public const string CANVAS_FILE_EXTENSION = "spcv";

        /// <summary>
        /// パレットのコピー形式 Ver
        /// </summary>
        public static Version PaletteCopyFormatVersion
        {
            get { return new Version(0, 1, 0); }
        }

        /// <summary>
        /// フレームのコピー形式 Ver
        /// </summary>
        public static Version FramesCopyFormatVersion
        {
            get { return new Version(0, 1, 0); }
        }

        /// <summary>
        /// レイヤーのコピー形式 Ver
        /// </summary>
        public static Version LayersCopyFormatVersion
        {
            get { return new Version(0, 1, 0); }
        }

        /// <summary>
        /// スプライトのコピー形式 Ver
        /// </summary>
        public static Version SpriteCopyFormatVersion
        {
            get { return new Version(0, 1, 0); }
        }

        /// <summary>
        /// キャンバスデータのシグネチャ
        /// </summary>
        public static byte[] SignatureCanvas
        {
            // A fresh array is returned on each read, so a caller that changes its copy cannot
            // change the signature seen by other callers. All the signatures share their first
            // five bytes and differ only in the last three.
            get { return [0x4e, 0x5a, 0x54, 0x4b, 0x1a, 0x43, 0x41, 0x4e]; }   // (.ZTK.CAN)
        }

        /// <summary>
        /// パレットデータのシグネチャ (動的クリップボード転送データ)
        /// </summary>
        public static byte[] SignaturePaletteCopy
        {
            get { return [0x4e, 0x5a, 0x54, 0x4b, 0x1a, 0x50, 0x41, 0x4c]; }   // (.ZTK.PAL)
        }

        /// <summary>
        /// レイヤーデータのシグネチャ (動的クリップボード転送データ)
        /// </summary>
        public static byte[] SignatureLayerCopy
        {
            get { return [0x4e, 0x5a, 0x54, 0x4b, 0x1a, 0x4c, 0x41, 0x59]; }   // (.ZTK.LAY)
        }

        /// <summary>
        /// フレームデータのシグネチャ (動的クリップボード転送データ)
        /// </summary>
        public static byte[] SignatureFrameCopy
        {
            get { return [0x4e, 0x5a, 0x54, 0x4b, 0x1a, 0x46, 0x52, 0x41]; }   // (.ZTK.FRA)
        }

        /// <summary>
        /// スプライトデータのシグネチャ (静的クリップボード転送データ)
        /// </summary>
        public static byte[] SignatureSpriteCopy
        {
            // Unlike the palette, layer and frame signatures, this one is for static clipboard
            // data.
            get { return [0x4e, 0x5a, 0x54, 0x4b, 0x1a, 0x49, 0x50, 0x52]; }   // (.ZTK.IPR)
        }

        /// <summary>
        /// エディタでインポートできる画像の拡張子
        /// </summary>
        public static string[] LoadableImageExtensions
        {
            // Extensions are lowercase and have no leading period, like CANVAS_FILE_EXTENSION. A
            // new array is built on each read.
            get { return ["png", "jpg", "jpeg", "bmp"]; }
        }

        #endregion
    }
}
