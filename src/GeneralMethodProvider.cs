/*
 * Gathers the editor operations the UI calls on a canvas. It covers zoom stepping, opening and
 * closing canvases, saving and exporting, and cut, copy, paste and duplicate for frames, layers,
 * selections, palette colours and sprites. File operations go through dialogs from UiStateManager,
 * conversions to and from IntermediateData, and the shared canvas collection. Saving funnels into
 * save, which branches to saveImage or saveCanvas and, on success, updates the recent files and
 * the last-saved folder. Clipboard operations turn part of a canvas into IntermediateData and
 * store it in ClipboardService; pasting rebuilds a copy object from that data, issues canvas
 * commands, and usually refreshes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace SpriteEditor
{
	/*
	 * 概要
	 * いろいろな処理を集めた汎用クラス
	 * 
	 * 
	 * 属性
		EditorSettings	settings				設定
		EditorSession	session					セッション
		LanguageProvidingService language				言語サービス
		
		GeneralTextureProvider		textures	各種テクスチャ

		アクセサ

		メソッド
	 * [処理分担]
	 * 
	 * EditorMethod(実装)->EditorSubProcess(実装)->Controller/Playback(実装/使用)->Model(実装/使用)
	 * UI(使用)----------------------/
	 * 
	 * UIは処理を開始するために最終的なメソッドを呼ぶ
	 * 最終的なメソッドではエディタを操作するために、サブプロセスを呼ぶ
	 * サブプロセスではモデルを呼び、モデルを操作して、データの反映を行う
	 * サブプロセスからの結果侵されたデータを表示するためコントローラーを呼ぶ
	 * コントローラーはモデルからデータを取り出して、UIに反映する
	 * 
	 * UIでの操作はユーザー側での操作のほかに、プログラムからの呼び出しであるプレイバックがある
	 * 
	 * */
	class GeneralMethodProvider
	{
		//editor.GetCurrentCanvas()などの置き換え
		//UI側でシリアルでアクセス可能にする。

		//エディタ
		EditorSettings settings;
		EditorSession session;
		LanguageProvidingService language;
		IoService io;
		ClipboardService clipboard;

		GeneralTextureProvider textures;
		UiStateManager uiStateManager;
		CanvasGenerator canvasGenerator;

		ReadOnlyCanvasSlot current;

		/// <summary>
		/// Settings and Session come from the model provider; zoom reads
		/// settings.CanvasEdit.Scales, and the file methods write recent files and the last-saved
		/// folder into session.
		/// </summary>
		public GeneralMethodProvider(ModelProvider models, LanguageProvidingService language, IoService io, ClipboardService clipboard, GeneralTextureProvider textures, UiStateManager uiStateManager, CanvasGenerator canvasGenerator)
		{
			//エディタ
			this.settings = models.Settings;
			this.session = models.Session;
			this.io = io;
			this.language = language;
			this.clipboard = clipboard;
			this.textures = textures;
			this.uiStateManager = uiStateManager;
			this.canvasGenerator = canvasGenerator;
			this.current = this.uiStateManager.CurrentCanvas.Slot;
		}

		//キャンバス
		/// <summary>
		/// 描画で使う一時的な画像の色を反転するためのコンテキスト作成する
		/// </summary>
		/// <param name="canvas">Context操作の対象となるキャンバス</param>
		public CanvasTemporaryImageOppositeColorContext CreateCanvasTemporaryImageOppositeColorContext(ICanvas canvas)
		{
			return new CanvasTemporaryImageOppositeColorContext(canvas, textures);
		}
		/// <summary>
		/// 指定したレイヤーに対して一時的な色を追加するか、指定した色の文字列を作成する
		/// </summary>
		/// <param name="canvas">Context操作の対象となるcanvas</param>
		/// <param name="layerHash">Context操作の対象となるレイヤーの入力</param>
		/// <param name="color">一時的に追加する色</param>
		public CanvasTemporaryImageLayerContext CreateCanvasTemporaryImageLayerContext(ICanvas canvas, int layerHash, byte color)
		{
			return new CanvasTemporaryImageLayerContext(canvas, layerHash, color);
		}

		//ズーム
		public void ZoomIn(ICanvas canvas)
		{
			// Picks the first scale step larger than the current view scale; with ascending Scales
			// such as {1, 2, 4, 8}, a ViewScale of 3 becomes 4. At or above the last step nothing
			// matches and the scale stays as it is.
			for (int i = 0; i < settings.CanvasEdit.Scales.Length; i++)
			{
				if (canvas.ViewScale < settings.CanvasEdit.Scales[i])
				{
					canvas.ViewScale = settings.CanvasEdit.Scales[i];
					break;
				}
			}
		}
		/// <summary>
		/// Mirror of ZoomIn: it scans from the end for the first step smaller than the current
		/// scale, so {1, 2, 4, 8} with 3 gives 2; at or below the first step nothing changes.
		/// </summary>
		public void ZoomOut(ICanvas canvas)
		{
			for (int i = settings.CanvasEdit.Scales.Length - 1; i >= 0; i--)
			{
				if (canvas.ViewScale > settings.CanvasEdit.Scales[i])
				{
					canvas.ViewScale = settings.CanvasEdit.Scales[i];
					break;
				}
			}
		}
		/// <summary>
		/// Same stepping as ZoomIn and ZoomOut, applied to SpriteViewScale; the main, sprite and
		/// preview views share one Scales list but keep separate current values.
		/// </summary>
		public void ZoomInSprite(ICanvas canvas)
		{
			for (int i = 0; i < settings.CanvasEdit.Scales.Length; i++)
			{
				if (canvas.SpriteViewScale < settings.CanvasEdit.Scales[i])
				{
					canvas.SpriteViewScale = settings.CanvasEdit.Scales[i];
					break;
				}
			}
		}
		public void ZoomOutSprite(ICanvas canvas)
		{
			for (int i = settings.CanvasEdit.Scales.Length - 1; i >= 0; i--)
			{
				if (canvas.SpriteViewScale > settings.CanvasEdit.Scales[i])
				{
					canvas.SpriteViewScale = settings.CanvasEdit.Scales[i];
					break;
				}
			}
		}
		/// <summary>
		/// Same stepping again, applied to PreviewScale.
		/// </summary>
		public void ZoomInPreview(ICanvas canvas)
		{
			for (int i = 0; i < settings.CanvasEdit.Scales.Length; i++)
			{
				if (canvas.PreviewScale < settings.CanvasEdit.Scales[i])
				{
					canvas.PreviewScale = settings.CanvasEdit.Scales[i];
					break;
				}
			}
		}
		public void ZoomOutPreview(ICanvas canvas)
		{
			for (int i = settings.CanvasEdit.Scales.Length - 1; i >= 0; i--)
			{
				if (canvas.PreviewScale > settings.CanvasEdit.Scales[i])
				{
					canvas.PreviewScale = settings.CanvasEdit.Scales[i];
					break;
				}
			}
		}

		//ファイル操作
		//新規作成
		public void CreateNewCanvas(Size canvasSize, bool gridVisible, Size gridSize)
		{
			// A new canvas goes through the same IntermediateData path as a loaded file, so both
			// rely on CanvasGenerator.Generate.
			IntermediateData med = IntermediateDataGenerator.Generate(canvasSize, gridSize, gridVisible);
			CreateNewCanvasFromIntermediateData(med);
		}
		public void CreateNewCanvasFromIntermediateData(IntermediateData med)
		{
			// A null result from the generator is dropped with no dialog; only a generated canvas
			// is added to the collection.
			ICanvas newCanvas = canvasGenerator.Generate(med);
			if (newCanvas != null)
			{
				this.uiStateManager.CanvasCollection.AddCanvas(newCanvas);
			}
		}

		//開く
		public bool OpenCanvasWithDialog()
		{
			// Returns true only when a file was chosen and OpenCanvas succeeded; a cancelled
			// dialog and a failed open both return false, and OpenCanvas shows its own error
			// message.
			OpenDialogResult result = this.uiStateManager.Dialog.ShowOpenDialog(
					 FileType.AllSupportedFormats, FileType.Canvas
					,FileType.Png, FileType.Jpg, FileType.Bmp
					,FileType.AllFiles
				);
			if (result.Success)
			{
				if (this.OpenCanvas(result.FilePath))
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Each failure is recorded in a flag instead of returning early, so one error dialog is
		/// chosen at the end. The chain checks not-found, already-open, invalid format, corrupted,
		/// then load failure, and the first true flag wins.
		/// </summary>
		public bool OpenCanvas(string filePath)
		{
			bool fileNotFound = !System.IO.File.Exists(filePath);
			bool isAlreadyOpen = this.uiStateManager.CanvasCollection.IsCanvasOpen(filePath);
			bool isInvalidFormat = false, isCorrupted = false, loadFailed = false;
			// Loading is skipped for a missing or already open file, which leaves only the
			// matching flag set.
			if (!fileNotFound && !isAlreadyOpen)
			{
				FilePath fp = new FilePath(filePath);
				IntermediateData? med = null;
				// Extensions in Editor.LoadableImageExtensions are read as plain images; any other
				// extension is decoded as the canvas binary format, whatever its name.
				if (Editor.LoadableImageExtensions.Contains(fp.Extension.ToLower()))
				{
					GuiImage32? guiImage = this.io.Image.LoadImageAsGuiImage(filePath);
					if (guiImage != null)
					{
						med = IntermediateDataGenerator.Generate_FromImage(guiImage);
					}
					else
					{
						isInvalidFormat = true;//画像処理のため入力ストリームのエラー処理は仕様的に不可能
					}
				}
				else//保存すべきキャンバスファイルのバイナリデータ
				{
					byte[]? bs = Brabenia.LoadBinaryFile(filePath);
					if (bs != null)
					{
						// The decoder returns data together with its own flags, and the data may
						// still be null, which is handled below.
						CanvasBinaryDecodeResult r = CanvasBinaryDecoder.Decode(bs);
						med = r.IntermediateData;
						isInvalidFormat = r.IsInvalidFormat;
						isCorrupted = r.IsCorrupted;
					}
					else
					{
						loadFailed = true;
					}
				}
				if (med != null)
				{
					// A file written with a newer format version asks the user first, and
					// declining returns false without any error dialog. The message is filled with
					// the two editor versions, not the format versions compared here.
					if (med.FormatVersion.ToInt() > Editor.CanvasFormatVersion.ToInt())
					{
						string text = this.language.Alerts.Confirmations.Get("file_open_newer_version");
						text = EditorLanguage.Format(text, med.EditorVersion.ToString(), Editor.EditorVersion.ToString());
						NormalDialogResult result = this.uiStateManager.Dialog.ShowNormaDialog(DialogButtonType.YesNo, text);
						if (result != NormalDialogResult.Yes)
						{
							return false;
						}
					}
					{ ICanvas? nc = this.canvasGenerator.Generate(med);
						// On success the canvas gets the file path, joins the collection and is
						// pushed to the recent-file list; a null canvas counts as corrupted.
						if (nc != null)
						{
							nc.FilePath = fp;
							this.uiStateManager.CanvasCollection.AddCanvas(nc);
							this.session.File.AddRecentFiles(filePath);
							return true;
						}
						isCorrupted = true;
					}
				}
				else
				{
					// Reached whenever no data was produced, including after a failed binary read,
					// so the invalid-format message takes precedence over the load-failed one in
					// the chain below.
					isInvalidFormat = true;
				}
			}
			//エラー発生時
			if (fileNotFound)
			{
				this.uiStateManager.Dialog.ShowNormaDialog(DialogButtonType.OK, this.language.Alerts.Errors.Get("file_open_not_found"));
				this.session.File.RefreshRecentFiles();//存在しないファイルをリストから削除
			}
			else if (isAlreadyOpen)
			{
				this.uiStateManager.Dialog.ShowNormaDialog(DialogButtonType.OK, this.language.Alerts.Errors.Get("file_open_already_open"));
			}
			else if (isInvalidFormat)
			{
				this.uiStateManager.Dialog.ShowNormaDialog(DialogButtonType.OK, this.language.Alerts.Errors.Get("file_open_invalid_format"));
			}
			else if (isCorrupted)
			{
				this.uiStateManager.Dialog.ShowNormaDialog(DialogButtonType.OK, this.language.Alerts.Errors.Get("file_open_corrupted"));
			}
			else if (loadFailed)
			{
				this.uiStateManager.Dialog.ShowNormaDialog(DialogButtonType.OK, this.language.Alerts.Errors.Get("file_open_failed"));
			}
			return false;
		}

		//閉じる
		public bool CloseCanvas(int canvasID)
		{
			// Returns true only when the canvas was actually closed. An unmodified canvas closes
			// at once; a modified one asks Save, Don't Save or Cancel.
			ICanvas canvas = this.uiStateManager.CanvasCollection.Get(canvasID);
			if (canvas.IsModified)
			{
				//即座に閉じなかった場合に備えて対象のキャンバスをカレントキャンバスにしておく(キャンバスのタブ部分のGUIが更新されない場合がある)
				this.uiStateManager.CanvasEdit.SetCurrentCanvas(canvasID);
				//警告(ファイルを保存するかどうか)
				string text = EditorLanguage.Format(this.language.Alerts.Confirmations.Get("file_save_changes"), canvas.FilePath.FileName);
				NormalDialogResult result = this.uiStateManager.Dialog.ShowNormaDialog(DialogButtonType.SaveDontSaveCancel, text);
				// Yes saves first and closes only if Save succeeds; a failed or cancelled save
				// keeps the canvas open and returns false. No closes without saving, and any other
				// answer cancels.
				if (result == NormalDialogResult.Yes)
				{
					if (this.Save(canvas))
					{
						this.uiStateManager.CanvasCollection.CloseCanvas(canvas.ID);
					}
					else
					{
						return false;
					}
				}
				else if (result == NormalDialogResult.No)
				{
					this.uiStateManager.CanvasCollection.CloseCanvas(canvas.ID);
				}
				else
				{
					return false;
				}
			}
			else
			{
				this.uiStateManager.CanvasCollection.CloseCanvas(canvas.ID);
			}
			return true;
		}

		//保存
		public bool Save(ICanvas canvas)
		{
			// Overwrites in place only when the canvas already has a path and either that path is
			// a .spcv file or the canvas would lose nothing as an image. Otherwise, including for
			// never-saved canvases, it falls through to the Save As dialog.
			if (canvas.HasBeenSaved)
			{
				if (this.isFilePathCanvas(canvas.FilePath.FullPath)
					|| this.canSafelySaveAsImage(canvas))
				{
					return this.save(canvas, canvas.FilePath.FullPath);
				}
			}
			return this.SaveAs(canvas);
		}
		public bool SaveAs(ICanvas canvas)
		{
			FileType[] types = new FileType[] { FileType.Canvas, FileType.Png, FileType.Jpg, FileType.Bmp };
			SaveDialogResult result;
			if (canvas.HasBeenSaved)
			{
				// A saved canvas opens the dialog in its own folder, with its base name and the
				// file type derived from its current extension; a new canvas defaults to the
				// canvas format.
				result = this.uiStateManager.Dialog.ShowSaveDialog(types, getFileType(canvas.FilePath.FullPath), canvas.FilePath.DirectoryPath, canvas.FilePath.FileBaseName);
			}
			else
			{
				result = this.uiStateManager.Dialog.ShowSaveDialog(types, FileType.Canvas);
			}
			if (result.Success)
			{
				// The last-saved folder is recorded as soon as a path is chosen and before save
				// runs, so it is kept even if the write fails.
				session.File.LastSavedDirectoryPath = new FilePath(result.FilePath).DirectoryPath;
				return save(canvas, result.FilePath);
			}
			return false;
		}

		/// <summary>
		/// 画像ファイル出力
		/// 必ず保存に成功して、リターンされるように
		/// </summary>
		/// <param name="filePath">ファイルパス</param>
		public bool ExportImage(ICanvas canvas, string filePath, float scale)
		{
			//画像ファイル出力
			canvas.SetupExportImageProcess();
			// Setup runs before writing, but FinalizeExportImageProcess and the last-saved folder
			// update happen only on success; a failure shows the save-failed error and returns
			// false.
			if (saveImage(canvas.ViewTexture, filePath, scale))
			{
				canvas.FinalizeExportImageProcess(filePath, scale);//出力フラグなどの制御
				this.setLastSavedDirectoryPath(filePath);
				return true;
			}
			this.uiStateManager.Dialog.ShowErrorDialog(DialogButtonType.OK, this.language.Alerts.Errors.Get("file_save_failed"));
			return false;
		}

		public bool ExportFrames(ICanvas canvas, string pathPrefix, string pathSuffix, int zeroPadding, float scale)
		{
			canvas.SetupExportFramesProcess();
			//フレームを数値順でアクセスできるようにしたレイヤーのハッシュでソート
			{ int[] arrangedFrameHashes = canvas.Frames.GetFrameHashes();
				// Each frame is written as prefix + zero-padded index + suffix from the view
				// texture of its root layer; for example, prefix out/walk_, padding 3 and suffix
				// .png give out/walk_000.png, out/walk_001.png and so on.
				for (int i = 0; i < arrangedFrameHashes.Length; i++)
				{
					string savePath = pathPrefix + i.ToString("D" + zeroPadding.ToString()) + pathSuffix;
					int rootLayerHash = canvas.Frames.GetFrameInfoRootLayerID(arrangedFrameHashes[i]);
					IReadOnlyGLTexture32 tx = canvas.Layers.GetViewTexture(rootLayerHash);
					// The loop stops at the first failed write; frames already written stay on
					// disk and the finalize step below is not reached.
					if (!saveImage(tx, savePath, scale))
					{
						this.uiStateManager.Dialog.ShowErrorDialog(DialogButtonType.OK, this.language.Alerts.Errors.Get("file_save_failed"));
						return false;
					}
				}
			}
			// The output folder is taken from the prefix, so the prefix carries the directory part
			// of every frame path.
			string directoryPath = new FilePath(pathPrefix).DirectoryPath;
			canvas.FinalizeExportFramesProcess(directoryPath, scale);//出力フラグなどの制御
			this.setLastSavedDirectoryPath(directoryPath);
			return true;
		}
		//未保存状態で画像として書き込みに失敗した場合は、他画像ファイルとして保存する以外の手段はない。

		//共通処理
		/// <summary>
		/// 保存処理に成功するまで繰り返す
		/// </summary>
		/// <param name="filePath">ファイルパス</param>
		/// <returns></returns>
		private bool save(ICanvas canvas, string filePath)
		{
			// Shared by Save and SaveAs. An image path needs the user's confirmation when layers,
			// frames or sprites would be lost, and declining returns false before anything is
			// written.
			canvas.SetupSaveProcess();
			bool success;
			if (isFilePathImage(filePath))
			{
				//画像として保存する場合で、情報が失われる場合は呼び出す側で確認ダイアログで確認が必要
				if (!this.canSafelySaveAsImage(canvas))
				{
					string text = this.getConfirmationTextAboutLossyContent(canvas, filePath);
					NormalDialogResult result = this.uiStateManager.Dialog.ShowNormaDialog(DialogButtonType.YesNo, text);
					if (result != NormalDialogResult.Yes)
					{
						return false;
					}
				}
				// Images written through save always use scale 1, straight from the canvas view
				// texture.
				success = saveImage(canvas.ViewTexture, filePath, 1f);
			}
			else
			{
				// Any path that is neither a loadable image nor .spcv gets .spcv appended, so
				// sprite.txt becomes sprite.txt.spcv; that extended path is what is finalized and
				// added to recent files.
				if (!isFilePathCanvas(filePath))
				{
					filePath += ".spcv";
				}
				success = saveCanvas(canvas, filePath);
			}
			// On success the canvas flags, recent files and last-saved folder are updated; on
			// failure false is returned, and any error dialog is left to the writer called above.
			if (success)
			{
				canvas.FinalizeSaveProcess(filePath);//フラグの制御
				session.File.AddRecentFiles(filePath);//ファイルを開いたとき用
				this.setLastSavedDirectoryPath(filePath);
				return true;
			}
			else
			{
				return false;
			}
		}
		/// <summary>
		/// Converts the canvas to IntermediateData, encodes it into byte chunks and writes them in
		/// order to one file, and FileMode.Create replaces an existing file. A null encoding
		/// returns false without a dialog, while any exception shows the save-failed error.
		/// </summary>
		private bool saveCanvas(ICanvas canvas, string filePath)
		{
			try
			{
				bool result = false;
				//キャンバスをファイルへ書き出す
				using (IntermediateData med = IntermediateDataGenerator.Generate(canvas))
				{
					byte[][]? data = CanvasBinaryEncoder.Encode(med);
					if (data != null)
					{
						using (System.IO.FileStream fs = new System.IO.FileStream(filePath, System.IO.FileMode.Create, System.IO.FileAccess.Write))
						{
							foreach (byte[] bs in data)
							{
								fs.Write(bs);
							}
							fs.Close();
						}
						result = true;
					}
				}
				return result;
			}
			catch
			{
				this.uiStateManager.Dialog.ShowErrorDialog(DialogButtonType.OK, this.language.Alerts.Errors.Get("file_save_failed"));
				return false;
			}
		}
		/// <summary>
		/// Returns false instead of throwing: exceptions are swallowed here, and each caller
		/// decides whether to show an error.
		/// </summary>
		private bool saveImage(IReadOnlyGLTexture32 tx, string filePath, float scale)
		{
			try
			{
				if (scale == 1f)
				{
					//画像書き出しに必ず成功するように読込済テクスチャをそのまま使用
					return this.io.Image.Save(filePath, tx) == ImageFileSaveStatus.Success;
				}
				else//任意倍率にて書き出す場合、書き出す倍率を適用した別テクスチャを作成しそれを書き出し
				{
					// Each side is rounded and clamped to at least 1 pixel, so a 16×16 texture at
					// scale 2.5 exports as 40×40 and at 0.01 as 1×1. The full source is then
					// copied, stretched, into a temporary texture that is disposed after saving.
					int exportWidth = Brabenia.Max(1,Brabenia.RoundI(tx.Width * scale)), exportHeight = Brabenia.Max(1, Brabenia.RoundI(tx.Height * scale));
					using (GLTexture32 tempTexture = new GLTexture32(new Size(exportWidth, exportHeight)))
					{
						GLPaint.SetTarget32(tempTexture);
						GLPaint.CopyTexture32To32(tx, new Rectangle(0, 0, exportWidth, exportHeight), new Rectangle(0, 0, tx.Width, tx.Height));
						return this.io.Image.Save(filePath, tempTexture) == ImageFileSaveStatus.Success;
					}
				}
			}
			catch { }
			return false;
		}
		/// <summary>
		/// Stores only the directory part of the given path in the session.
		/// </summary>
		private void setLastSavedDirectoryPath(string path)
		{
			this.session.File.LastSavedDirectoryPath = new FilePath(path).DirectoryPath;
		}

		//　ファイルフォーマット判定
		private bool isFilePathImage(string filePath)
		{
			// Uses the same extension list that OpenCanvas uses for images, compared in lower
			// case, so a path counts as an image exactly when it would be opened as one.
			string extension = new FilePath(filePath).Extension.ToLower();
			return Editor.LoadableImageExtensions.Contains(extension);
		}
		/// <summary>
		/// Only the lower-case extension spcv counts as the canvas format.
		/// </summary>
		private bool isFilePathCanvas(string filePath)
		{
			string extension = new FilePath(filePath).Extension.ToLower();
			return "spcv" == extension;
		}
		/// <summary>
		/// Gives the preselected type for the Save As dialog; jpeg and jpg both map to Jpg, and any
		/// unknown extension falls back to the canvas format.
		/// </summary>
		private FileType getFileType(string filePath)
		{
			string extension = new FilePath(filePath).Extension.ToLower();
			switch (extension)
			{
				case "spcv": return FileType.Canvas;
				case "png": return FileType.Png;
				case "jpeg":
				case "jpg": return FileType.Jpg;
				case "bmp": return FileType.Bmp;
				default: return FileType.Canvas;
			}
		}

		//　画像への書き込み判定
		private bool canSafelySaveAsImage(ICanvas canvas)
		{
			// True only when the canvas has no extra layers, no sprites and no multiple frames,
			// the case in which writing a flat image loses nothing.
			return (!hasMultiLayers(canvas))
				   && (!hasSprites(canvas))
				   && (!hasMultiFrames(canvas));
		}
		private bool hasMultiLayers(ICanvas canvas)
		{
			// More than two layer hashes counts as multiple layers, so a canvas that reports
			// exactly two still qualifies for a flat image save.
			return canvas.Layers.GetAllLayerHashes().Length > 2;
		}
		/// <summary>
		/// Frames count only in frame animation mode, and a single frame does not count.
		/// </summary>
		private bool hasMultiFrames(ICanvas canvas)
		{
			return (canvas.AnimationType == CanvasAnimationType.Frame
				 && canvas.Frames.GetFrameHashes().Length > 1);
		}
		/// <summary>
		/// Sprites count only in sprite animation mode and only when at least one sprite frame
		/// exists.
		/// </summary>
		private bool hasSprites(ICanvas canvas)
		{
			return (canvas.AnimationType == CanvasAnimationType.Sprite
				 && canvas.SpriteFrames.Count > 0);
		}
		/// <summary>
		/// Chooses the warning by priority: frames first, then sprites, then layers alone. The
		/// upper-case extension, such as PNG, fills both format slots of the message.
		/// </summary>
		private string getConfirmationTextAboutLossyContent(ICanvas canvas, string filePath)
		{
			string text;
			if (hasMultiFrames(canvas))
			{
				text = this.language.Alerts.Confirmations.Get("file_save_lossy_layers_and_frames");//LayersAndFrames
			}
			else if (hasSprites(canvas))
			{
				text = this.language.Alerts.Confirmations.Get("file_save_lossy_layers_and_sprites");//LayersAndSprites
			}
			else
			{
				text = this.language.Alerts.Confirmations.Get("file_save_lossy_layers");
			}
			string formatString = new FilePath(filePath).Extension.ToUpper();
			return EditorLanguage.Format(text, formatString, formatString);
		}


		//フレームコピー関連処理
		public void DuplicateFrames(ICanvas canvas)
		{
			// Duplicating skips the clipboard: the copied frames are serialized and pasted
			// straight back into the same canvas.
			using (IntermediateData med = IntermediateDataGenerator.Generate_ForFrameCopy(canvas))
			{
				this.pasteFrames(canvas, med);
			}
		}
		public void CutFrames(ICanvas canvas)
		{
			// Nothing is copied when the selected frames cannot be deleted, so a cut never changes
			// the clipboard without also removing frames.
			if (canvas.FrameSelector.CanDelete())
			{
				this.CopyFrames(canvas);
				canvas.Cmd.Frames.Delete();
			}
		}
		public void CopyFrames(ICanvas canvas)
		{
			using (IntermediateData med = IntermediateDataGenerator.Generate_ForFrameCopy(canvas))
			{
				clipboard.Frames.Set(med);
			}
		}
		public void PasteFrames(ICanvas canvas)
		{
			// Pastes only when the clipboard holds frames; other content types are ignored.
			if (clipboard.GetContentType() == ClipboardContentType.Frames)
			{
				using (IntermediateData med = clipboard.Frames.Get())
				{
					this.pasteFrames(canvas, med);
				}
			}
		}
		public void DeleteFrames(ICanvas canvas)
		{

		}
		/// <summary>
		/// A null copy object means the data could not be turned into frames, and the canvas is
		/// left unchanged.
		/// </summary>
		private void pasteFrames(ICanvas canvas, IntermediateData med)
		{
			FrameCopyObject? fcb = FrameCopyObjectGenerator.Generate(med);
			if (fcb != null)
			{
				CanvasFrame[] frames = fcb.CreateFrames(canvas);
				//新規枠を現在位置より後に追加する
				canvas.Cmd.Frames.AddFrames(canvas.FrameSelector.CurrentIndex + 1, frames);
				canvas.Refresh();
				// The selection moves to the first pasted frame, then the remaining pasted frames
				// are checked. With current index 2 and three frames, the frames go to 3, 4 and 5,
				// index 3 becomes current, and 4 and 5 are checked; a single frame gives an empty
				// range.
				canvas.FrameSelector.SetCurrentFrameIndex(canvas.FrameSelector.CurrentIndex + 1);//対象のフレームを選択，チェック位置が変更される

				//新規追加したフレームをチェック状態にする。単一フレームにペースの場合も処理は同じ
				int[] frameIndexes = Enumerable.Range(
					canvas.FrameSelector.CurrentIndex + 1, frames.Length - 1)//フレームインデックスのチェック状態を変更
					.ToArray();
				canvas.FrameSelector.SetCheckedFrameIndexes(frameIndexes);
			}
		}

		//選択範囲の処理
		public void CutMarquee(ICanvas canvas)
		{
			// Unlike CutFrames, this copies and deletes without first asking whether deletion is
			// possible.
			this.CopyMarquee(canvas);
			canvas.Cmd.Marquee.Delete();
			canvas.Refresh();
		}
		public void CopyMarquee(ICanvas canvas)
		{
			// The false passed here, against true in the layer methods, is the only difference
			// between copying the marquee and copying whole layers.
			using (IntermediateData med = IntermediateDataGenerator.Generate_ForLayerCopy(canvas, false))
			{
				clipboard.Layers.Set(med);
			}
		}
		public void DeleteMarquee(ICanvas canvas)
		{
			canvas.Cmd.Marquee.Delete();
			canvas.Refresh();
		}

		//レイヤー関連操作
		public void DuplicateLayers(ICanvas canvas)
		{
			// Layer operations need a current root; without one they return with no effect.
			if (canvas.LayerSelector.CurrentRoot == null){return;}
			using (IntermediateData med = IntermediateDataGenerator.Generate_ForLayerCopy(canvas, true))
			{
				LayerCopyObject? lcb = LayerCopyObjectGenerator.Generate(med);
				if (lcb != null)
				{
					this.pasteAsNewLayer(canvas, lcb);
				}
			}
		}
		public void DeleteLayers(ICanvas canvas)
		{
			if (canvas.LayerSelector.CurrentRoot == null){ return; }
			if (canvas.Cmd.Layers.CanDelete())
			{
				canvas.Cmd.Layers.Delete();
				canvas.Refresh();
			}
		}
		public void CutLayers(ICanvas canvas)
		{
			this.CopyLayers(canvas);
			DeleteLayers(canvas);
		}
		public void CopyLayers(ICanvas canvas)
		{
			using (IntermediateData med = IntermediateDataGenerator.Generate_ForLayerCopy(canvas, true))
			{
				clipboard.Layers.Set(med);
			}
		}
		public void PasteLayers(ICanvas canvas, bool createNewLayer)
		{
			if (canvas.LayerSelector.CurrentRoot == null){ return; }
			IntermediateData? med = null;
			// Internal layer data is preferred over a plain image, and an image is converted into
			// the same IntermediateData form.
			if (clipboard.Layers.Contains())
			{
				med = clipboard.Layers.Get();
			}
			else if (clipboard.Image.Contains())
			{
				GuiImage32? image = clipboard.Image.Get();
				if (image != null)
				{
					med = IntermediateDataGenerator.Generate_FromImage(image);
				}
			}
			if (med == null){return;}	
			LayerCopyObject? lcb = LayerCopyObjectGenerator.Generate(med);
			if (lcb != null)
			{
				// Pasting into the selection is used when the copy fits it and the caller did not
				// ask for a new layer; otherwise new layers are added.
				if (lcb.CanPasteAsMarquee(canvas) && !createNewLayer)
				{
					this.pasteAsMarquee(canvas, lcb);
				}
				else
				{
					this.pasteAsNewLayer(canvas, lcb);
				}
			}
			// Disposed by hand rather than with using because med may stay null; this point is
			// reached whether or not a copy object was built.
			med.Dispose();
		}
		private void pasteAsNewLayer(ICanvas canvas, LayerCopyObject obj)
		{
			canvas.Cmd.Marquee.Disable();
			ICanvasLayerActual[] clone = obj.CreateLayers(canvas);
			// When the current layer is a folder the copies go inside it at index 0; otherwise
			// they take the current layer's own parent and index, so they are inserted at its
			// position.
			if (canvas.Layers.GetLayerInfoLayerType(canvas.LayerSelector.CurrentRoot.CurrentLayer) == LayerType.Folder)
			{
				canvas.Cmd.Layers.AddLayers(clone, canvas.LayerSelector.CurrentRoot.CurrentLayer, 0, asAnimationFrames:true);
			}
			else
			{
				LayerAddress Address = canvas.Layers.GetLayerInfoAddress(canvas.LayerSelector.CurrentRoot.CurrentLayer);
				canvas.Cmd.Layers.AddLayers(clone, Address.ParentID, Address.Index, asAnimationFrames: true);
			}
			canvas.Refresh();
		}
		private void pasteAsMarquee(ICanvas canvas, LayerCopyObject obj)
		{
			LayerCopyObjectMarqueeInformation? lbv = obj.CreateMarqueeInformation(canvas);
			if (lbv != null)
			{
				// A multi-layer copy carries its own texture map, while a single texture is
				// attached to the current layer instead.
				if (lbv.AttachedTextures != null)
				{
					canvas.Cmd.Marquee.Paste(lbv.MarqueeMask, lbv.MarqueeLocation, lbv.AttachedTextures);
				}
				else if (lbv.AttachedTextureForSingle != null)
				{
					int rootLayerHash = canvas.LayerSelector.CurrentRoot.CurrentLayer;
					if (rootLayerHash != -1)//無い可能性が存在する
					{
						var layers = new Dictionary<int, IReadOnlyGLTexture8>(1) { { rootLayerHash, lbv.AttachedTextureForSingle } };
						canvas.Cmd.Marquee.Paste(lbv.MarqueeMask, lbv.MarqueeLocation, layers);
					}
				}
				canvas.Refresh();
				// After a paste the tool is switched to rectangular marquee when the current tool
				// cannot move the marquee, so a tool that can move it is active.
				if (!this.uiStateManager.ToolMenu.CanCurrentToolMoveMarquee())
				{
					this.uiStateManager.ToolMenu.SetCurrentTool(Tools.RectangularMarquee);
				}
			}
		}


		//パレットのコピー操作
		public void DuplicateColors(ICanvas canvas)
		{
			// As with frames, duplicating colours pastes a fresh copy without touching the
			// clipboard.
			using (IntermediateData med = IntermediateDataGenerator.Generate_ForPaletteCopy(canvas))
			{
				this.pasteColors(canvas, med);
			}
		}
		public void CutColors(ICanvas canvas)
		{
			// Copy runs before delete, so the clipboard holds the colours that are then removed.
			this.CopyColors(canvas);
			DeleteColors(canvas);
		}
		public void CopyColors(ICanvas canvas)
		{
			using (IntermediateData med = IntermediateDataGenerator.Generate_ForPaletteCopy(canvas))
			{
				clipboard.Palette.Set(med);
			}
		}
		public void PasteColors(ICanvas canvas)
		{
			if (clipboard.GetContentType() == ClipboardContentType.Palette)
			{
				using (IntermediateData med = clipboard.Palette.Get())
				{
					pasteColors(canvas, med);
				}
			}
		}
		public void DeleteColors(ICanvas canvas)
		{
			canvas.Cmd.Palette.DeleteMarquee();
			canvas.Refresh();
		}
		//パレットの貼り付け
		private void pasteColors(ICanvas canvas, IntermediateData med)
		{
			// The copy object supplies a mask, a location and colours, applied as one palette
			// paste; a null object leaves the palette unchanged.
			PaletteCopyObject? obj = PaletteCopyObjectGenerator.Generate(med);
			if (obj != null)
			{
				canvas.Cmd.Palette.PasteColors(obj.Mask, obj.Location, obj.Colors);
				canvas.Refresh();
			}
		}

		
		//スプライトの削除
		public void DeleteSprites(ICanvas canvas)
		{
			// Unlike the other delete methods, no Refresh follows here.
			canvas.Cmd.SpriteFrames.DeleteSprite();
		}

		public void DuplicateSprites(ICanvas canvas)
		{
			using (IntermediateData med = IntermediateDataGenerator.Generate_ForSpriteCopy(canvas))
			{
				this.pasteSprites(canvas, med);
			}
		}
		public void CutSprites(ICanvas canvas)
		{
			this.CopySprites(canvas);
			this.DeleteSprites(canvas);
		}
		public void CopySprites(ICanvas canvas)
		{
			using (IntermediateData med = IntermediateDataGenerator.Generate_ForSpriteCopy(canvas))
			{
				clipboard.Sprite.Set(med);
			}
		}
		public void PasteSprites(ICanvas canvas)
		{
			if (clipboard.GetContentType() == ClipboardContentType.Sprites)
			{
				using (IntermediateData med = clipboard.Sprite.Get())
				{
					this.pasteSprites(canvas, med);
				}
			}
		}
		/// <summary>
		/// Adds the copied sprites with their stored size; a null copy object does nothing, and no
		/// Refresh is issued.
		/// </summary>
		private void pasteSprites(ICanvas canvas, IntermediateData med)
		{
			SpriteCopyObject? cb = SpriteCopyObjectGenerator.Generate(med);
			if(cb != null) { canvas.Cmd.SpriteFrames.AddSprites(cb.Size, cb.Sprites); }
		}
	}
}
