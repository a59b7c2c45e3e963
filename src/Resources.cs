/*
 * Loads resources embedded in this assembly by prefixing the given name with
 * "SpriteEditor.Resources.". Each method returns null when no resource has that name. Otherwise it
 * opens the manifest stream, converts the contents into a bitmap, GUI image, string, cursor or
 * icon, and disposes the stream.
 */
namespace SpriteEditor;

using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

class ResourceManager
{
	private static readonly Assembly assembly = typeof(ResourceManager).Assembly;

	public static Bitmap? GetBitmap(string name)
	{
		var name_ = getFullName(name);
		using (Stream? stream = assembly.GetManifestResourceStream(name_))
		{
			if (stream == null) return null;
			// The decoded image is copied into a new Bitmap while the stream is still open. An
			// image loaded with FromStream needs its stream to stay alive, and the copy does not.
			return new Bitmap(System.Drawing.Image.FromStream(stream));
		}
	}
	public static GuiImage32? GetImage(string name)
	{
		var name_ = getFullName(name);
		using (Stream? stream = assembly.GetManifestResourceStream(name_))
		{
			if (stream == null) return null;
			// The same copy happens here before the bitmap is wrapped, for the same reason.
			var bmp = new Bitmap(System.Drawing.Image.FromStream(stream));
			return new GuiImage32(bmp);
		}
	}

	public static string? GetJson(string name)
	{
		var name_ = getFullName(name);
		using (Stream? stream = assembly.GetManifestResourceStream(name_))
		{
			if (stream == null) return null;
			using (StreamReader? reader = new StreamReader(stream))
			{
				return reader.ReadToEnd();
			}
		}
	}
	public static Cursor? GetCursor(string name)
	{
		var name_ = getFullName(name);
		using (Stream? stream = assembly.GetManifestResourceStream(name_))
		{
			if (stream == null) return null;
			return new Cursor(stream);
		}
	}
	public static Icon? GetIcon(string name)
	{
		var name_ = getFullName(name);
		using (Stream? stream = assembly.GetManifestResourceStream(name_))
		{
			if (stream == null) return null;
			return new Icon(stream);
		}
	}
	private static string getFullName(string name)
	{
		return "SpriteEditor.Resources." + name;
	}
}
