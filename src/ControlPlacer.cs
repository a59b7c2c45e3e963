/*
 * Positions one control using edge constraints measured against its parent's client area or
 * against another control. Place records each constraint as a coordinate, with int.MinValue
 * meaning unset. Run then turns the recorded constraints into new bounds in a single assignment,
 * keeping the current position and size wherever nothing was set.
 */
using System.Windows.Forms;

namespace SpriteEditor
{
	class ControlPlacer
	{
		const int None = 0;
		const int Left = 1;
		const int Center = 2;
		const int Right = 3;

		const int Top = 4;
		const int Middle = 5;
		const int Bottom = 6;

		Control ctrl, parent;

		// それぞれ座標指示子を
		int left = int.MinValue;
		int center = int.MinValue;
		int right = int.MinValue;
		int top = int.MinValue;
		int middle = int.MinValue;
		int bottom = int.MinValue;


		//============================================================
		//		コンストラクタ
		//============================================================
		public ControlPlacer(Control ctrl, Control parent)
		{
			this.ctrl = ctrl;
			this.parent = parent;
		}

		//============================================================
		//		配置位置の指示
		//============================================================
		public void Place(int anchor, Control target, int targetDir, int margin)
		{
			// Anchorか、TargetのDirが無指定なら無視
			if (anchor == None || targetDir == None)
				return;

			// Margins push toward the inside: they are added for left, centre, top and middle, and
			// subtracted for right and bottom. So Place(Right, null, Right, 8) puts the right edge
			// 8 pixels in from the parent's right edge. A later Place on the same anchor
			// overwrites the earlier one, and an anchor outside the six values is ignored after
			// the lookup.
			int c = getCoord(target, targetDir);

			// 左
			if (anchor == Left)
				left = c + margin;

			// 水平中央
			else if (anchor == Center)
				center = c + margin;

			// 右
			else if (anchor == Right)
				right = c - margin;

			// 上
			else if (anchor == Top)
				top = c + margin;

			// 垂直中央
			else if (anchor == Middle)
				middle = c + margin;

			// 下
			else if (anchor == Bottom)
				bottom = c - margin;
		}

		//============================================================
		//		配置の計算・処理を行う
		//============================================================
		public void Run()
		{
			int x = ctrl.Location.X;
			int y = ctrl.Location.Y;
			int w = ctrl.Width;
			int h = ctrl.Height;

			// 左右の座標から配置
			if (left != int.MinValue)
			{
				// Left takes precedence over centre and right. If a right edge is also set, the
				// width stretches to fit: left 10 and right 200 give x 10 and width 190.
				x = left;
				if (right != int.MinValue)
				{
					w = right - left;
				}
			}
			// 中央から配置
			else if (center != int.MinValue)
			{
				// Centring keeps the current width, so centre 100 with width 40 gives x 80;
				// integer halving drops the odd pixel of an odd width.
				x = center - w / 2;
			}
			// 右から配置
			else if (right != int.MinValue)
			{
				x = right - w;
			}

			// 上下の座標から配置
			if (top != int.MinValue)
			{
				// Vertical placement follows the same precedence, using top, middle and bottom.
				y = top;
				if (bottom != int.MinValue)
				{
					h = bottom - top;
				}
			}
			// 中央から配置
			else if (middle != int.MinValue)
			{
				y = middle - h / 2;
			}
			// 下から配置
			else if (bottom != int.MinValue)
			{
				y = bottom - h;
			}

			// 配置
			ctrl.Bounds = new Rectangle(x, y, w, h);
		}

		//============================================================
		//		方向指示子から座標を得る
		//============================================================
		private int getCoord(Control target, int dir)
		{
			// A null target measures from the parent's client area, so Left and Top are 0 and
			// Center is half the client width.
			if (target == null)
			{
				if (dir == Left) return 0;
				if (dir == Center) return parent.ClientSize.Width / 2;
				if (dir == Right) return parent.ClientSize.Width;

				if (dir == Top) return 0;
				if (dir == Middle) return parent.ClientSize.Height / 2;
				if (dir == Bottom) return parent.ClientSize.Height;
			}
			else
			{
				if (dir == Left) return target.Left;
				if (dir == Center) return target.Left + target.Width / 2;
				if (dir == Right) return target.Right;

				if (dir == Top) return target.Top;
				if (dir == Middle) return target.Top + target.Height / 2;
				if (dir == Bottom) return target.Bottom;
			}

			// Reached only when dir is none of the six direction values.
			throw new SqException(62835);
		}
	}
}
