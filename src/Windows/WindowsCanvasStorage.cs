/*
 * Reads and writes canvas files with the spcv extension. Loading turns the file's bytes into
 * intermediate data through the binary decoder. Saving builds intermediate data from a canvas,
 * encodes it into a sequence of byte blocks and writes those blocks in order to the file.
 */
using SpriteEditor.Infrastructure;
using SpriteEditor.Common;
using System.IO;

namespace SpriteEditor.Windows
{
    // Canvas読み書き
    class WindowsCanvasStorage : ICanvasStorage
    {
        public bool IsSupported(FilePath filePath)
        {
            // The extension is lowercased first, so "SPCV" and "Spcv" match as well.
            return filePath.Extension.ToLower() == "spcv";
        }

        public IntermediateData Load(FilePath filePath)
        {
            // ファイルからデータを取得します
            var loadBinary = BinaryIO.Load(filePath.FullPath);

            // バイナリデータを解析し中間データを得ます
            var decoderResult = CanvasBinaryDecoder.Decode(loadBinary);
            // Data is returned only when the decoder produced it and flagged neither an invalid
            // format nor corruption; any other outcome ends in the exception below.
            if (decoderResult.IntermediateData != null && !decoderResult.IsInvalidFormat && !decoderResult.IsCorrupted)
            {
                return decoderResult.IntermediateData;
            }

            throw new System.Exception("Failed to load canvas.");
        }

        public void Save(ICanvas canvas, FilePath filePath)
        {
            // 中間データを作ります（処理の終わりで破棄します）
            using var intermediateData = IntermediateDataGenerator.Generate(canvas);

            // 中間データをバイナリ化します
            var binaries = CanvasBinaryEncoder.Encode(intermediateData);

            // 書き出します
            if (binaries == null)
            {
                // When the encoder yields no blocks, nothing is written and an existing file at
                // the path stays as it was.
                return;
            }

            // FileMode.Create truncates an existing file, so each save replaces the whole previous
            // content.
            using var streem = new FileStream(filePath.FullPath, FileMode.Create, FileAccess.Write);
            // Blocks are written back to back in the encoder's order, with nothing between them.
            foreach (var item in binaries)
            {
                streem.Write(item);
            }
            streem.Close();
        }
    }
}
