/*
 * A windowless, control-like rectangle that stores location, size and device DPI. Setters raise
 * events only when the value changes, and the constructor subscribes the virtual On hooks so
 * subclasses can react. Its coordinate view comes from a connector that is created after the
 * events are wired.
 */
namespace SpriteEditor
{
	internal class VirtualPanel
	{
		private const float BASIC_DPI = 96f;

		public event Action EvLocationChanged = () => { };
		public event Action EvSizeChanged = () => { };
		public event Action EvDpiChanged = () => { };
		public float DpiScale => DeviceDpi / BASIC_DPI;
		public IRectangleCoordinate Basic => coordConnector.Coord;

		private CoordinateConnectorForVirtual coordConnector;
		private Point location;
		private Size size;
		private int deviceDpi;

		public VirtualPanel(int deviceDpi)
		{
			this.deviceDpi = deviceDpi;
			this.EvLocationChanged += OnLocationChanged;
			this.EvSizeChanged += OnSizeChanged;
			this.EvDpiChanged += OnDpiChanged;

			this.coordConnector = new CoordinateConnectorForVirtual(this);
		}

		#region プロパティ
		public Rectangle Bounds
		{
			get => new Rectangle(location, size);
			set
			{
				// Setting Bounds can raise the location event and the size event separately.
				Location = value.Location;
				Size = value.Size;
			}
		}

		public Point Location
		{
			get => location;
			set
			{
				if (value != location)
				{
					location = value;
					EvLocationChanged();
				}
			}
		}

		public Size Size
		{
			get => size;
			set
			{
				if (value != size)
				{
					size = value;
					EvSizeChanged();
				}
			}
		}

		public int Width
		{
			get => size.Width;
			set
			{
				if (value != size.Width)
				{
					// size is a field, so its Width can be changed in place.
					size.Width = value;
					EvSizeChanged();
				}
			}
		}

		public int Height
		{
			get => size.Height;
			set
			{
				if (value != size.Height)
				{
					size.Height = value;
					EvSizeChanged();
				}
			}
		}

		public int DeviceDpi
		{
			get => deviceDpi;
			set
			{
				if (value != deviceDpi)
				{
					// Size is rescaled to keep the same logical size, but location is not.
					// Example: going from 96 to 144 turns width 100 into 100 / 1 * 1.5 = 150.
					// EvDpiChanged is raised before EvSizeChanged.
					var lastDpiScale = deviceDpi / BASIC_DPI;
					var newDpiScale = value / BASIC_DPI;

					size = new Size(
						Brabenia.RoundI(size.Width / lastDpiScale * newDpiScale),
						Brabenia.RoundI(size.Height / lastDpiScale * newDpiScale)
						);

					deviceDpi = value;
					EvDpiChanged();
					EvSizeChanged();
				}
			}
		}

		public int Left => location.X;

		public int Right => location.X + size.Width;

		public int Top => location.Y;

		public int Bottom => location.Y + size.Height;
		#endregion

		protected virtual void OnLocationChanged()
		{
		}

		protected virtual void OnSizeChanged()
		{
		}

		protected virtual void OnDpiChanged()
		{
		}
	}
}
