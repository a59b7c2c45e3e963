/*
 * Reads the position and movability of the wall connected on one side; a side missing from
 * ConnectedWalls makes the indexer throw.
 */
using System.Collections.Generic;
using SpriteEditor.Domain;

namespace SpriteEditor {
	class CanvasEditContainerGroupInfo {
		public float GetPosition(Directions dir) {
			var wall = ConnectedWalls[dir];
			return wall.Position;
		}
		public bool IsMovable(Directions dir) {
			var wall = ConnectedWalls[dir];
			return wall.IsMovable;
		}

		public Dictionary<Directions, CanvasEditContainerWallInfo> ConnectedWalls = new();
	}
}
