using SpriteEditor.LayerFacade;
using System.Drawing;

namespace SpriteEditor;

/// <summary>
/// キャンバスのインターフェイス
/// </summary>
internal interface ICanvas : IDisposable {
    //--------Event handler--------
    event EventCanvas EvIsModifiedChanged;
    /// <summary>
    /// Raised when FilePath changes, which a save under a new name or loading the canvas can cause.
    /// </summary>
    event EventCanvas EvFilePathChanged;
    /// <summary>
    /// Carries the new view position in canvas coordinates, so handlers need not read ViewPosition
    /// again.
    /// </summary>
    event EventCanvas<PointF> EvViewPositionChanged;
    /// <summary>
    /// Carries the new view scale so listeners can adjust zoom-dependent drawing directly.
    /// </summary>
    event EventCanvas<float> EvViewScaleChanged;
    event EventCanvas EvViewFlipHChanged;
    event EventCanvas EvViewFlipVChanged;
    /// <summary>
    /// Carries the new grid size; a handler redrawing the grid overlay can use it without a second
    /// read.
    /// </summary>
    event EventCanvas<Size> EvGridSizeChanged;
    event EventCanvas EvGridVisibleChanged;
    event EventCanvas EvAnimationTypeChanged;
    event EventCanvas EvFrameAnimationSpeedChanged;
    event EventCanvas EvSpriteViewScaleChanged;
    event EventCanvas EvPreviewPositionChanged;
    event EventCanvas EvPreviewScaleChanged;
    event EventCanvas EvPreviewLockedChanged;
    /// <summary>
    /// Raised after Refresh rebuilds the canvas; listeners that cache the view texture should
    /// reread ViewTexture here.
    /// </summary>
    event EventCanvas EvRefreshed;
    /// <summary>
    /// Separate from EvRefreshed so listeners tied only to the main image need not react to every
    /// refresh.
    /// </summary>
    event EventCanvas EvMainRefreshed;
    /// <summary>
    /// Raised when a save has finished, so IsModified and HasBeenSaved can be read again
    /// afterwards.
    /// </summary>
    event EventCanvas EvSaved;

    //--------Static info--------
    /// <summary>
    /// キャンバスのID
    /// </summary>
    CanvasId Id { get; set; }
    /// <summary>
    /// 保存ファイルのパス
    /// </summary>
    FilePath FilePath { get; set; }
    /// <summary>
    /// PEMで直近に出力した画像の情報
    /// </summary>
    FilePath? ExportImagePath { get; set; }
    /// <summary>
    /// PEMで直近に出力した画像の拡大率
    /// </summary>
    float ExportScale { get; set; }
    /// <summary>
    /// PEMの画像シーケンス出力で使用するディレクトリのパス
    /// キャンバスを開き直す度に未登録になる
    /// </summary>
    string? ExportImageSequenceDirectoryPath { get; set; }
    /// <summary>
    /// PEMの画像シーケンス出力で使用する共通のファイル名
    /// キャンバスを開き直す度に未登録になる
    /// </summary>
    string? ExportImageSequenceBaseName { get; set; }
    /// <summary>
    /// サイズ
    /// </summary>
    Size Size { get; }

    //--------View ctrl info--------
    /// <summary>
    /// 表示位置
    /// </summary>
    PointF ViewPosition { get; set; }
    /// <summary>
    /// 表示倍率
    /// </summary>
    float ViewScale { get; set; }
    /// <summary>
    /// 表示左右反転を有効にするか
    /// </summary>
    bool ViewFlipH { get; set; }
    /// <summary>
    /// 表示上下反転を有効にするか
    /// </summary>
    bool ViewFlipV { get; set; }
    /// <summary>
    /// グリッドのサイズ
    /// </summary>
    Size GridSize { get; set; }
    /// <summary>
    /// グリッドの可視化を有効にするか
    /// </summary>
    bool GridVisible { get; set; }
    /// <summary>
    /// アニメーションの種類
    /// </summary>
    CanvasAnimationType AnimationType { get; }
    /// <summary>
    /// フレームアニメーションの再生速度
    /// </summary>
    float AnimationSpeed { get; set; }
    /// <summary>
    /// スプライトの表示倍率
    /// </summary>
    float SpriteViewScale { get; set; }

    //--------Information--------
    /// <summary>
    /// 最後の保存から変更を行っているかどうか
    /// </summary>
    bool IsModified { get; }
    /// <summary>
    /// 保存したことがあるかどうか
    /// </summary>
    bool HasBeenSaved { get; }
    /// <summary>
    /// 表示用のテクスチャ
    /// </summary>
    IReadOnlyGLTexture32 ViewTexture { get; }
    /// <summary>
    /// レイヤーコピー時のタイムスタンプ
    /// </summary>
    long LayerCopyTimeStamp { get; }

    //--------Reference:Preview window--------
    /// <summary>
    /// 位置
    /// </summary>
    PointF PreviewPosition { get; set; }
    /// <summary>
    /// 倍率
    /// </summary>
    float PreviewScale { get; set; }
    /// <summary>
    /// 位置と倍率を固定するか
    /// </summary>
    bool PreviewLocked { get; set; }

    //--------Facades--------
    CanvasFacadeSettings Settings { get; }
    /// <summary>
    /// Each facade groups one area of canvas state; callers reach that state through these rather
    /// than the canvas itself.
    /// </summary>
    CanvasFacadePalette Palette { get; }
    CanvasFacadeLayerCollection Layers { get; }
    CanvasFacadeLayerSelector LayerSelector { get; }
    CanvasFacadeMarquee Marquee { get; }
    CanvasFacadeFrameCollection Frames { get; }
    CanvasFacadeFrameSelector FrameSelector { get; }
    CanvasFacadeSpriteFrameCollection SpriteFrames { get; }
    CanvasFacadeSpriteFrameSelector SpriteFrameSelector { get; }
    /// <summary>
    /// Edits that should be undoable go through this command facade rather than changing state
    /// directly.
    /// </summary>
    CanvasFacadeCommand Cmd { get; }
    CanvasFacadeTemporaryImage TemporaryImage { get; }
    /// <summary>
    /// Kept next to TemporaryImage, so both temporary image facades are reachable while code still
    /// uses either one.
    /// </summary>
    oldCanvasFacadeTemporaryImage oldTemporaryImage { get; }

    //--------Setup--------
    void Refresh();

    //--------Selectees--------
    /// <summary>
    /// インスタンスをセレクトする
    /// </summary>
    void SelectSomethings();

    //--------File input/output--------
    /// <summary>
    /// 保存前のスタンバイ
    /// </summary>
    void SetupSaveProcess();
    /// <summary>
    /// 保存処理の終了通知
    /// </summary>
    /// <param name="filePath">保存したファイルのパス</param>
    void FinalizeSaveProcess(FilePath filePath);
    /// <summary>
    /// PEMでの画像出力前のスタンバイ
    /// </summary>
    void SetupExportImageProcess();
    /// <summary>
    /// PEMでの画像出力処理の終了通知
    /// </summary>
    /// <param name="filePath">保存した画像のパス</param>
    /// <param name="scale">保存したときの倍率</param>
    void FinalizeExportImageProcess(FilePath filePath, float scale);
    /// <summary>
    /// PEMでの画像シーケンス出力前のスタンバイ
    /// </summary>
    void SetupExportImageSequenceProcess();
    /// <summary>
    /// PEMでの画像シーケンス出力処理の終了通知
    /// </summary>
    /// <param name="directoryPath">保存先のディレクトリのパス</param>
    /// <param name="fileBaseName">保存時のファイル名の共通する部分</param>
    /// <param name="scale">保存したときの倍率</param>
    void FinalizeExportImageSequenceProcess(string directoryPath, string fileBaseName, float scale);
    /// <summary>
    /// Stamps the canvas so LayerCopyTimeStamp can tell whether a later layer paste comes from the
    /// same copy.
    /// </summary>
    void SetTimeStamp();
    /// <summary>
    /// Resets LayerCopyTimeStamp, so a later paste is no longer matched to the earlier copy.
    /// </summary>
    void ClearTimeStamp();
}
