/*
 * Finishes as soon as the mouse is pressed and does no work of its own. Every other handler is
 * empty, and the constructor keeps nothing from its arguments.
 */
using System;

namespace SpriteEditor
{
	/// <summary>
	/// ユーザーがマウスを押しさえすればそれで処理が終わるアクション。レイヤーのロックの切り替えなど
	/// </summary>
	class CanvasEditActionSimpleMouseDown : ICanvasEditButtonAction
	{
		/// <summary>
		/// No default handler. The ?.Invoke on press means a press with no subscriber has no
		/// effect.
		/// </summary>
		public event Action<ICanvasEditButtonAction> EvFinished;

		public CanvasEditActionSimpleMouseDown(CanvasEditOperationArguments args)
		{
		}


		public void OnStart(CanvasEditMouseActionStartArgs e)
		{
		}

		public void OnEnd(CanvasEditActionEndReason reason)
		{
		}

		public void MouseDown(CanvasEditMouseActionArgs e)
		{
			EvFinished?.Invoke(this);
		}

		public void MouseMove(CanvasEditMouseActionArgs e)
		{
			
		}

		public void MouseUp(CanvasEditMouseActionArgs e)
		{
		}


		public void OtherMouseDown(CanvasEditMouseActionArgs e)
		{
		}

		public void OtherMouseUp(CanvasEditMouseActionArgs e)
		{
		}
	}
}
