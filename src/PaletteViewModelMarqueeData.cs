/*
 * Holds per-drag palette marquee state: a 256-slot base mask, the mask built from it, and a
 * counter-based string id that differs for each instance in the process.
 */
namespace SpriteEditor
{
	internal class PaletteViewModelSelectionData
	{
		private static int cmdId = 0;

		public readonly string Id;

		bool[] originalMask;
		bool[] mask;

		public bool[] Mask
		{
			get
			{
				return mask;
			}
		}

		public int Index
		{
			get
			{
				return 0;
			}
		}

		public PaletteViewModelSelectionData(bool[] originalMask, int originalIndex)
		{
			Id = "PaletteSelection" + (cmdId++).ToString();

			this.originalMask = new bool[256];
			// The caller's mask is copied starting at originalIndex, so its length plus that index
			// must not exceed 256; Set(0, 0) then makes the working mask equal to the base.
			Array.Copy(originalMask, 0, this.originalMask, originalIndex, originalMask.Length);
			Set(0, 0);
		}

		public void Set(int index, int length)
		{
			mask = new bool[256];
			Array.Copy(originalMask, mask, 256);
			// index plus length must stay within 256, or Array.Fill throws.
			Array.Fill(mask, true, index, length);
		}
	}

	internal class PaletteViewModelFloatingData
	{
		private static int cmdId = 0;

		public readonly string Id;

		public PaletteViewModelFloatingData()
		{
			Id = "PaletteFloating" + (cmdId++).ToString();
		}
	}
}
