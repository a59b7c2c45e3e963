/*
 * Connects the editor to the Windows Forms clipboard. Editor data for layers, palette colors,
 * frames and sprites travels as byte arrays under custom format names, and images travel as
 * bitmaps wrapped in GuiImage32. Every write places a fresh data object and raises EvChanged at
 * once. Changes made by other programs arrive through the observer form given to SetForm, which
 * feeds the same handler, so outside changes are reported only after SetForm has subscribed.
 */
using SpriteEditor.Common;
using SpriteEditor.Infrastructure;
using System.Windows.Forms;

namespace SpriteEditor.Windows
{
    using ClipboardContentType = SpriteEditor.Infrastructure.ClipboardContentType;

    // Windowsのクリップボード操作用クラス
    class WindowsClipboard : IClipboard
    {
        public event System.Action? EvInitialized;      // フォームの設定が完了した際、発行します
        public event System.Action? EvChanged;          // クリップボードの状態が変化した際、発行します

        // レイヤ、パレット、フレーム、スプライトの形式
        private const string FORMAT_LAYER = "SqLayer";
        private const string FORMAT_PALETTE = "SqPalette";
        private const string FORMAT_FRAME = "SqFrame";
        private const string FORMAT_SPRITE = "SqSprite";

        /// <summary>
        /// Image is checked against the standard image format and the four custom types against
        /// their format names. Any other type yields false here instead of the NotSupported
        /// exception that Read would throw.
        /// </summary>
        public bool Contains(ClipboardContentType type)
        {
            // クリップボードの各データタイプによって別々の方法で確認する

            if (ClipboardContentType.Image == type)
            {
                return
                    Clipboard.ContainsImage();
            }
            if (ClipboardContentType.Layers == type ||
                ClipboardContentType.Colors == type ||
                ClipboardContentType.Frames == type ||
                ClipboardContentType.Sprites == type)
            {
                return
                    Clipboard.ContainsData(getFormatString(type));
            }

            return false;
        }

        /// <summary>
        /// Throws NotFound when the clipboard holds no data object or no byte array under the
        /// format. Image and other unlisted types throw NotSupported from getFormatString before
        /// any data is read.
        /// </summary>
        public byte[] Read(ClipboardContentType type)
        {
            var data = Clipboard.GetDataObject();
            if (data == null)
            {
                throw new SqException(SqExceptionID.NotFound);
            }

            // クリップボードからデータを取得
            // 互換性のためにMemoryStreemでなくbyte[]を使う
            var formatString = getFormatString(type);
            // The as cast turns data stored under this format in another shape into null, which is
            // then reported as NotFound just like absent data.
            var result = data.GetData(formatString) as byte[];
            if (result == null)
            {
                throw new SqException(SqExceptionID.NotFound);
            }

            return result;
        }

        public IGuiImage32 ReadImage()
        {
            // クリップボードからBitmapを取得する
            var image = Clipboard.GetImage();
            // A clipboard without an image gives null here, which becomes NotFound.
            if (image == null)
            {
                throw new SqException(SqExceptionID.NotFound);
            }

            // GuiImage32で直接保持できる
            // ImageからBitmap(Image継承クラス)のコンストラクタに代入すればコピーできる
            var result = new GuiImage32(new System.Drawing.Bitmap(image));
            return result;
        }

        // 共用データの書き込み
        public void Write(ClipboardContentType type, byte[] binary)
        {
            // クリップボードに記録するデータを保持するオブジェクト
            var dataObject = new DataObject();

            // カスタム形式
            var formatString = getFormatString(type);
            // This overload offers only the custom format. The data object is then set with copy
            // set to true, so it stays on the clipboard after the editor exits.
            dataObject.SetData(formatString, binary);

            // データオブジェクトをクリップボードに設定
            Clipboard.SetDataObject(dataObject, true);
            // Mono sends no WM_CLIPBOARDUPDATE, so the editor's own writes are reported here.
            onClipboardChanged();
        }

        // 画像データをImageとして書き込む
        public void Write(ClipboardContentType type, byte[] binary, IGuiImage32 image)
        {
            // データオブジェクトを新規作成
            var dataObject = new DataObject();

            // カスタム形式
            var formatString = getFormatString(type);
            // One data object carries both the custom bytes and a standard bitmap, so the editor
            // can paste the bytes while other programs can paste the image.
            dataObject.SetData(formatString, binary);

            // 標準形式
            // A copy goes in, as the caller may dispose its image while the clipboard still
            // serves it (Mono reads the data object only when another client asks).
            dataObject.SetImage(new System.Drawing.Bitmap(image.Bitmap));

            // データオブジェクトをクリップボードに設定
            Clipboard.SetDataObject(dataObject, true);
            // Mono sends no WM_CLIPBOARDUPDATE, so the editor's own writes are reported here.
            onClipboardChanged();
        }

        // クリップボードの各種類の形式文字列を得る
        // 形式文字列: クリップボードに入っているクラス固有の形式。クリップボードを開いている他のソフトがペイストに使おうとしてシリアライズに用いる。
        // 標準形式: クリップボードに入っている形式。例えば文字列や画像など、型の卵のようなもの。
        private string getFormatString(ClipboardContentType type)
        {
            // Image has no custom format and falls through to NotSupported, as does any type not
            // listed.
            switch (type)
            {
                case ClipboardContentType.Layers:
                    return FORMAT_LAYER;
                case ClipboardContentType.Colors:
                    return FORMAT_PALETTE;
                case ClipboardContentType.Frames:
                    return FORMAT_FRAME;
                case ClipboardContentType.Sprites:
                    return FORMAT_SPRITE;
            }

            throw new SqException(SqExceptionID.NotSupported);
        }

        // メインウインドウのSetupで使い
        // クリップボードが変化した時のイベントを得る処理を準備する
        public void SetForm(IWindowsClipboardObserverForm form)
        {
            // Each call adds another subscription, so calling SetForm twice would raise EvChanged
            // twice for every change the form reports.
            form.EvClipboardChanged += onClipboardChanged;

            // イベント発行
            EvInitialized?.Invoke();
        }

        // クリップボードイベント
        private void onClipboardChanged()
        {
            // Shared by both Write overloads and the form subscription, so listeners get one
            // EvChanged for each write by the editor and for each change the form reports.
            EvChanged?.Invoke();
        }
    }
}
