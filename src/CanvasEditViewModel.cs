/*
 * Sits between the View and the canvas registry: it opens dropped files, moves canvases between
 * groups, and relays group-added and group-removed notifications. Group view models come from a
 * factory built on the same arguments, either through the factory's event or when a canvas is
 * moved to a new group.
 */
using SpriteEditor.Application;
using SpriteEditor.ViewModel;

namespace SpriteEditor
{
	internal class CanvasEditViewModel
	{
		public readonly BindManager Bind;

		private CanvasEditGroupVmFactory groupVmFactory;

		private CanvasRegistryAppService registry;
		private CanvasOpenAppService canvasOpen;

		public event Action<CanvasEditGroupViewModel>? EvGroupAddedFromEmpty;

		public event Action<CanvasGroupId>? EvGroupRemoved;

		public CanvasEditViewModel(ViewModelArgs args)
		{
			Bind = args.BindManager;

			groupVmFactory = new(args);
			groupVmFactory.EvGroupAddedFromEmpty += onGroupAddedFromEmpty;

			registry = args.App.Canvas.Registry;
			registry.EvGroupRemoved += onGroupRemoved;

			canvasOpen = args.App.Canvas.Open;
		}

		public void OpenFileByDragAndDrop(string[] filePaths)
		{
			foreach(string path in filePaths)
			{
				// Each path is opened on its own, in array order; an empty array opens nothing.
				canvasOpen.Open(new(path));
			}
		}

		public void MoveCanvas(CanvasId canvasId, CanvasGroupId dstGroupId, int dstIndex)
		{
			registry.MoveCanvas(canvasId, dstGroupId, dstIndex);
		}
		public CanvasEditGroupViewModel MoveCanvasToNewGroup(CanvasId canvasId)
		{
			var groupId = registry.MoveCanvasToNewGroup(canvasId);
			// The registry makes the group first, then the factory builds a view model for the
			// returned id.
			return groupVmFactory.CreateGroupViewModel(groupId);
		}

		private void onGroupAddedFromEmpty(CanvasEditGroupViewModel vm)
		{
			EvGroupAddedFromEmpty?.Invoke(vm);
		}

		private void onGroupRemoved(CanvasGroupId id)
		{
			EvGroupRemoved?.Invoke(id);
		}
	}
}
