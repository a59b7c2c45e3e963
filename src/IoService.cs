/*
 * Holds the image IO service, which starts as a dummy until SetImageIO replaces it.
 */
using System.ComponentModel.Design;
using System.Drawing;

namespace SpriteEditor
{
	class IoService
	{
		//画像IO
		public IImageIoService Image { get; private set; } = new ImageIoServiceDummy();

		public IoService()
		{
		}

		public void SetImageIO(IImageIoService imageIO)
		{
			this.Image = imageIO;
		}
	}
}
