/*
 * Value holding where a canvas edit tab should move: a direction, a group id and an index into a
 * tab list, all in readonly fields. Two values are equal only when all three fields match, and the
 * == and != operators and the hash code follow that same rule.
 */
using System.Diagnostics.CodeAnalysis;

namespace SpriteEditor;

/// <summary>タブの変更を受けてから移動するまでのデータ</summary>
struct CanvasEditTabMoveTarget(CanvasEditTabMoveDirection direction, CanvasGroupId groupId, int tabListIndex) : IEquatable<CanvasEditTabMoveTarget>
{
	public readonly CanvasEditTabMoveDirection Direction = direction;
	public readonly CanvasGroupId GroupId = groupId;
	public readonly int TabListIndex = tabListIndex;

	public bool Equals(CanvasEditTabMoveTarget other)
	{
		return this.Direction == other.Direction && GroupId == other.GroupId && TabListIndex == other.TabListIndex;
	}
	public override bool Equals([NotNullWhen(true)] object? obj)
	{
		if (obj is CanvasEditTabMoveTarget other) {
			return Equals(other);
		}
		return false;
	}
	public override int GetHashCode()
	{
		return HashCode.Combine(Direction, GroupId, TabListIndex);
	}
	public static bool operator ==(CanvasEditTabMoveTarget left, CanvasEditTabMoveTarget right) => left.Equals(right);
	public static bool operator !=(CanvasEditTabMoveTarget left, CanvasEditTabMoveTarget right) => !left.Equals(right);
}
