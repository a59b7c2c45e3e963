/*
 * Copies a bitmap's pixels into a managed int array for editing and writes them back when
 * unlocked. Lock creates and locks in one call, and the caller must later call Unlock. Changes
 * made to Pixels reach the bitmap only for ReadWrite or WriteOnly locks.
 */
namespace SpriteEditor
{
	class BitsLockerInt32
	{
		static public BitsLockerInt32 Lock(System.Drawing.Bitmap bmp, System.Drawing.Imaging.ImageLockMode mode)
		{
			var bl = new BitsLockerInt32(bmp, mode);
			bl.Lock();

			return bl;
		}

		private System.Drawing.Bitmap bmp;
		private System.Drawing.Imaging.ImageLockMode mode;
		private int width, height;
		private System.Drawing.Imaging.BitmapData bmpData;
		private nint ptr;

		public int[] Pixels;

		public System.Drawing.Size Size { get => new (width, height); }
		public int Width { get => width; }
		public int Height { get => height; }

		private BitsLockerInt32(System.Drawing.Bitmap bmp, System.Drawing.Imaging.ImageLockMode mode)
		{
			this.bmp = bmp;
			this.mode = mode;
			width = bmp.Width;
			height = bmp.Height;
		}

		private void Lock()
		{
			// Locking as 32bpp ARGB makes every pixel exactly one int, which is why Pixels is an
			// int array of Width*Height entries.
			bmpData = bmp.LockBits(
				new System.Drawing.Rectangle(0, 0, bmp.Width, bmp.Height),
				mode,
				System.Drawing.Imaging.PixelFormat.Format32bppArgb
			);
			ptr = bmpData.Scan0;
			Pixels = new int[bmp.Width * bmp.Height];
			System.Runtime.InteropServices.Marshal.Copy(ptr, Pixels, 0, Pixels.Length);
		}

		public void Unlock()
		{
			// For a ReadOnly lock the copy-back is skipped, so any edits made to Pixels are
			// dropped.
			if (mode == System.Drawing.Imaging.ImageLockMode.ReadWrite || mode == System.Drawing.Imaging.ImageLockMode.WriteOnly)
			{
				System.Runtime.InteropServices.Marshal.Copy(Pixels, 0, ptr, Pixels.Length);
			}

			bmp.UnlockBits(bmpData);
		}
	}
}
