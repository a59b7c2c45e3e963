
/*
 * Loads and saves images through System.Drawing-backed types and reports failures as status values
 * or null instead of throwing.
 */
namespace SpriteEditor;

class WindowsGUIImageIoService : IImageIoService {
    public LoadImageAsTextureResult LoadImageAsTexture(string filePath) {
        LoadImageAsTextureResult r = new();
        // A missing file gives NotFound. Any exception while decoding or building the texture
        // gives Failed, and Texture is left as the fresh result had it.
        if(System.IO.File.Exists(filePath)) {
            try {
                // The bitmap is disposed once the texture has been constructed from it.
                using(var b = new System.Drawing.Bitmap(filePath)) {
                    r.Texture = new GLTexture32(b);
                    r.Status = ImageFileLoadStatus.Success;
                }
            } catch {
                r.Status = ImageFileLoadStatus.Failed;
            }
        } else {
            r.Status = ImageFileLoadStatus.NotFound;
        }
        return r;
    }

    public GuiImage32 LoadImageAsGuiImage(string filePath) {
        if(System.IO.File.Exists(filePath)) {
            try {
                return new GuiImage32(filePath);
            } catch {
            }
        }
        return null;
    }

    /// <summary>
    /// Any exception while converting or writing the texture gives Failed instead of propagating.
    /// </summary>
    public ImageFileSaveStatus Save(string filePath, IReadOnlyGLTexture32 tx) {
        try {
            using(GuiImage32 img = new GuiImage32(tx)) {
                img.Save(filePath);
            }
        } catch {
            return ImageFileSaveStatus.Failed;
        }
        return ImageFileSaveStatus.Success;
    }
}
