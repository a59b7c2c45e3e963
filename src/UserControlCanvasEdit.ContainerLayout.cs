/*
 * Keeps a fractional (0 to 1) model of how the edit area is split into groups, and animates groups
 * toward new on-screen rectangles. The info manager owns four fixed fences and a set of movable
 * separators; every link is stored on both ends: a wall end in OutgoingConnectedWalls and in the
 * target's IncomingConnectedWalls list, a group side in ConnectedWalls and in the wall's
 * IncomingConnectedGroups. Adding, removing and separator moves edit these links only through the
 * private connect and disconnect helpers. The placer takes target rectangles per group and moves
 * each group's Bounds there in three timer steps.
 */
namespace SpriteEditor;

/// <summary>このキャンバス編集領域のコンテナレイアウト情報を管理します</summary>
sealed class CanvasEditContainerLayoutInfoManager
{
	/// <summary>
	/// Keyed by side; Left and Top sit at position 0, Right and Bottom at 1, and fences get no
	/// Control, so their IsMovable is false.
	/// </summary>
	private Dictionary<Directions, CanvasEditContainerWallInfo> fences = [];
	private HashSet<CanvasEditContainerWallInfo> separators = [];
	private Dictionary<CanvasGroupId, CanvasEditContainerGroupInfo> groups = [];
	public IReadOnlySet<CanvasEditContainerWallInfo> Separators => separators;
	public IReadOnlyDictionary<CanvasGroupId, CanvasEditContainerGroupInfo> Groups => groups;

	/// <summary>新しいインスタンスを作ります</summary>
	public CanvasEditContainerLayoutInfoManager()
	{
		fences.Add(Directions.Left, new(Orientation.Vertical));
		fences.Add(Directions.Top, new(Orientation.Horizontal));
		fences.Add(Directions.Right, new(Orientation.Vertical));
		fences.Add(Directions.Bottom, new(Orientation.Horizontal));
		fences[Directions.Left].Position = 0;
		fences[Directions.Top].Position = 0;
		fences[Directions.Right].Position = 1;
		fences[Directions.Bottom].Position = 1;
		// Each fence's incoming list ends up holding its two perpendicular fences, the one at
		// position 0 first and the one at position 1 second; separators inserted later go between
		// these two entries, keeping each list in position order.
		connectWallToWall(fences[Directions.Left], Directions.Top, fences[Directions.Top], 0);
		connectWallToWall(fences[Directions.Left], Directions.Bottom, fences[Directions.Bottom], 0);
		connectWallToWall(fences[Directions.Top], Directions.Left, fences[Directions.Left], 0);
		connectWallToWall(fences[Directions.Top], Directions.Right, fences[Directions.Right], 0);
		connectWallToWall(fences[Directions.Right], Directions.Top, fences[Directions.Top], 1);
		connectWallToWall(fences[Directions.Right], Directions.Bottom, fences[Directions.Bottom], 1);
		connectWallToWall(fences[Directions.Bottom], Directions.Left, fences[Directions.Left], 1);
		connectWallToWall(fences[Directions.Bottom], Directions.Right, fences[Directions.Right], 1);
	}

	/// <summary>一つ目のグループを設定します</summary>
	/// <param name="id">設定するグループのID</param>
	public void SetGroup(CanvasGroupId id)
	{
		// Adds a group bounded by all four fences. Reusing an id that is already present throws
		// from Dictionary.Add.
		var group = new CanvasEditContainerGroupInfo();
		connectGroupToWall(group, Directions.Left, fences[Directions.Left]);
		connectGroupToWall(group, Directions.Top, fences[Directions.Top]);
		connectGroupToWall(group, Directions.Right, fences[Directions.Right]);
		connectGroupToWall(group, Directions.Bottom, fences[Directions.Bottom]);
		groups.Add(id, group);
	}

	/// <summary>指定方向外側にグループを追加します</summary>
	/// <param name="id">追加するグループのID</param>
	/// <param name="dir">追加する方向</param>
	/// <returns>追加したグループに属する仕切り線のコントロール</returns>
	public CanvasEditContainerSeparator AddGroupToOutside(CanvasGroupId id, Directions dir)
	{
		// Every parallel separator is squeezed into the half away from dir so the new one can sit
		// at 0.5: for a positive dir 0.6 becomes 0.3, otherwise 0.6 becomes 0.8.
		float SEPARATOR_POS = 0.5f;
		var sideNeg = Direction.SideNegative(dir);
		var sidePos = Direction.SidePositive(dir);
		var back = Direction.Backward(dir);
		foreach (var separator in separators) {
			if (separator.Orientation == fences[dir].Orientation) {
				if (Direction.IsPositive(dir)) {
					separator.Position *= 1 - SEPARATOR_POS;
				} else {
					separator.Position = separator.Position * (1 - SEPARATOR_POS) + SEPARATOR_POS;
				}
			}
		}
		var newSepCtrl = new CanvasEditContainerSeparator(fences[dir].Orientation);
		var newSep = new CanvasEditContainerWallInfo(newSepCtrl.Orientation);
		newSep.Position = SEPARATOR_POS;
		newSep.Control = newSepCtrl;
		// The new separator's ends go into the side fences' lists next to the entry on dir's side:
		// at index 1 for a negative dir, or just before the last entry for a positive one.
		if (Direction.IsNegative(dir)) {
			connectWallToWall(newSep, sideNeg, fences[sideNeg], 1);
			connectWallToWall(newSep, sidePos, fences[sidePos], 1);
		} else {
			connectWallToWall(newSep, sideNeg, fences[sideNeg], fences[sideNeg].IncomingConnectedWalls[sidePos].Count - 1);
			connectWallToWall(newSep, sidePos, fences[sidePos], fences[sidePos].IncomingConnectedWalls[sideNeg].Count - 1);
		}
		// Walls and groups that ended on fence[dir] now end on the new separator, leaving the
		// fence bordering only the new group.
		reconnectFromFenceToSeparator(dir, newSep);
		separators.Add(newSep);
		var newGroup = new CanvasEditContainerGroupInfo();
		connectGroupToWall(newGroup, dir, fences[dir]);
		connectGroupToWall(newGroup, sideNeg, fences[sideNeg]);
		connectGroupToWall(newGroup, sidePos, fences[sidePos]);
		connectGroupToWall(newGroup, back, newSep);
		groups.Add(id, newGroup);
		return newSepCtrl;
	}

	/// <summary>指定方向内側にグループを追加します</summary>
	/// <param name="groupId">追加するグループのID</param>
	/// <param name="dir">追加する方向</param>
	/// <param name="targetGroupId">追加位置の基準となるグループのID</param>
	/// <returns>追加したグループに属する仕切り線のコントロール</returns>
	public CanvasEditContainerSeparator AddGroupToInside(CanvasGroupId groupId, Directions dir, CanvasGroupId targetGroupId)
	{
		var targetGroup = groups[targetGroupId];
		var sideNeg = Direction.SideNegative(dir);
		var sidePos = Direction.SidePositive(dir);
		var back = Direction.Backward(dir);
		var newSepCtrl = new CanvasEditContainerSeparator(fences[dir].Orientation);
		var newSep = new CanvasEditContainerWallInfo(newSepCtrl.Orientation);
		// The new separator halves the target group along dir; e.g. sides at 0.2 and 0.6 give 0.4.
		newSep.Position = (targetGroup.GetPosition(dir) + targetGroup.GetPosition(back)) / 2;
		newSep.Control = newSepCtrl;
		var oldSep = targetGroup.ConnectedWalls[dir];
		var adjNeg = targetGroup.ConnectedWalls[sideNeg];
		var adjPos = targetGroup.ConnectedWalls[sidePos];
		int index;
		if (Direction.IsNegative(dir)) {
			// The new end goes right beside oldSep in each side wall's list, after it for a
			// negative dir and before it for a positive one. When oldSep does not end on that side
			// wall, IndexOf gives -1 and the new end goes to the front or the back of the list
			// instead.
			index = adjNeg.IncomingConnectedWalls[sidePos].IndexOf(oldSep);
			connectWallToWall(newSep, sideNeg, adjNeg, index != -1 ? index + 1 : 0);
			index = adjPos.IncomingConnectedWalls[sideNeg].IndexOf(oldSep);
			connectWallToWall(newSep, sidePos, adjPos, index != -1 ? index + 1 : 0);
		} else {
			index = adjNeg.IncomingConnectedWalls[sidePos].IndexOf(oldSep);
			connectWallToWall(newSep, sideNeg, adjNeg, index != -1 ? index : adjNeg.IncomingConnectedWalls[sidePos].Count);
			index = adjPos.IncomingConnectedWalls[sideNeg].IndexOf(oldSep);
			connectWallToWall(newSep, sidePos, adjPos, index != -1 ? index : adjPos.IncomingConnectedWalls[sideNeg].Count);
		}
		// The target keeps the back half up to the new separator; the new group takes the dir half
		// between newSep and oldSep and shares the target's side walls.
		disconnectGroupFromWall(targetGroup, dir, oldSep);
		connectGroupToWall(targetGroup, dir, newSep);
		separators.Add(newSep);
		var newGroup = new CanvasEditContainerGroupInfo();
		connectGroupToWall(newGroup, dir, oldSep);
		connectGroupToWall(newGroup, sideNeg, adjNeg);
		connectGroupToWall(newGroup, sidePos, adjPos);
		connectGroupToWall(newGroup, back, newSep);
		groups.Add(groupId, newGroup);
		return newSepCtrl;
	}

	/// <summary>グループを削除します</summary>
	/// <param name="groupId">削除するグループのID</param>
	/// <returns>グループの削除に伴い削除された仕切り線のコントロール</returns>
	public CanvasEditContainerSeparator? RemoveGroup(CanvasGroupId groupId)
	{
		var group = groups[groupId];
		var movedDir = Directions.Left;
		CanvasEditContainerWallInfo? movedWall = null;
		CanvasEditContainerWallInfo? prevWall = null;
		foreach (var (dir, wall) in group.ConnectedWalls) {
			// Looks for a separator that this group alone borders on its side; removing that wall
			// lets the groups beyond it extend to the group's opposite wall. Fences (no Control)
			// are skipped, and the first match in enumeration order wins.
			if (wall.IsMovable == false || wall.IncomingConnectedGroups[Direction.Backward(dir)].Count != 1) {
				continue;
			}
			movedDir = dir;
			movedWall = wall;
			prevWall = group.ConnectedWalls[Direction.Backward(dir)];
			break;
		}
		// After these, prevWall's set on that side no longer holds the removed group, so after
		// reconnect it holds only the groups moved over from movedWall.
		disconnectGroupFromWall(group, Directions.Left, group.ConnectedWalls[Directions.Left]);
		disconnectGroupFromWall(group, Directions.Top, group.ConnectedWalls[Directions.Top]);
		disconnectGroupFromWall(group, Directions.Right, group.ConnectedWalls[Directions.Right]);
		disconnectGroupFromWall(group, Directions.Bottom, group.ConnectedWalls[Directions.Bottom]);
		groups.Remove(groupId);
		if (movedWall != null && prevWall != null) {
			var sideNeg = Direction.SideNegative(movedDir);
			var sidePos = Direction.SidePositive(movedDir);
			// Walls and groups beyond movedWall are re-linked to prevWall, then movedWall's two
			// ends are unlinked and it is dropped from the separators; its Control is returned to
			// the caller.
			reconnect(movedWall, movedDir, prevWall);
			disconnectWallFromWall(movedWall, sideNeg);
			disconnectWallFromWall(movedWall, sidePos);
			separators.Remove(movedWall);
			return movedWall.Control;
		}
		// No separator qualified: the group's links are gone, no wall is removed and null is
		// returned.
		return null;
	}

	/// <summary>仕切り線を移動する</summary>
	/// <param name="sepCtrl">移動対象の仕切り線のコントロール</param>
	/// <param name="pt">移動位置 画面座標系</param>
	public void SetSeparatorPosition(CanvasEditContainerSeparator sepCtrl, PointF pt)
	{
		// First throws InvalidOperationException when sepCtrl belongs to no separator.
		var sepWall = separators.First(x => x.Control == sepCtrl);
		bool hor = sepWall.Orientation == Orientation.Horizontal;
		// dir is Left for a vertical separator and Top for a horizontal one; partner is the wall
		// the separator's sideNeg end rests on.
		var dir = (hor == false) ? Directions.Left : Directions.Top;
		var back = Direction.Backward(dir);
		var sideNeg = Direction.SideNegative(dir);
		var sidePos = Direction.SidePositive(dir);
		var partner = sepWall.OutgoingConnectedWalls[sideNeg];
		int index = partner.IncomingConnectedWalls[sidePos].IndexOf(sepWall);
		// The chosen coordinate is clamped against wall Position values, which are fractions of
		// the whole area, so pt has to be given in those units.
		float pos = hor ? pt.Y : pt.X;
		float minPos = 0;
		float maxPos = 1;
		// Limits from neighbours on the same partner wall: the entry before the separator bounds
		// the minimum and the entry after bounds the maximum; at either end of the list the
		// partner's own end walls are used.
		if (index > 0) {
			var nextSepWall = partner.IncomingConnectedWalls[sidePos][index - 1];
			minPos = MathF.Max(minPos, nextSepWall.Position);
		} else {
			var nextFence = partner.OutgoingConnectedWalls[dir];
			minPos = MathF.Max(minPos, nextFence.Position);
		}
		if (index < partner.IncomingConnectedWalls[sidePos].Count - 1) {
			var prevSepWall = partner.IncomingConnectedWalls[sidePos][index + 1];
			maxPos = MathF.Min(maxPos, prevSepWall.Position);
		} else {
			var prevFence = partner.OutgoingConnectedWalls[back];
			maxPos = MathF.Min(maxPos, prevFence.Position);
		}
		// For each wall ending on the separator from the dir side, the last wall ending on it from
		// either side raises minPos; on the back side the first such wall lowers maxPos, so the
		// separator cannot pass them.
		foreach (var adjNeg in sepWall.IncomingConnectedWalls[dir]) {
			if (adjNeg.IncomingConnectedWalls[sideNeg].Count > 0) {
				var wallSideNeg = adjNeg.IncomingConnectedWalls[sideNeg].Last();
				minPos = MathF.Max(minPos, wallSideNeg.Position);
			}
			if (adjNeg.IncomingConnectedWalls[sidePos].Count > 0) {
				var wallSidePos = adjNeg.IncomingConnectedWalls[sidePos].Last();
				minPos = MathF.Max(minPos, wallSidePos.Position);
			}
		}
		foreach (var adjPos in sepWall.IncomingConnectedWalls[back]) {
			if (adjPos.IncomingConnectedWalls[sideNeg].Count > 0) {
				var wallSideNeg = adjPos.IncomingConnectedWalls[sideNeg][0];
				maxPos = MathF.Min(maxPos, wallSideNeg.Position);
			}
			if (adjPos.IncomingConnectedWalls[sidePos].Count > 0) {
				var wallSidePos = adjPos.IncomingConnectedWalls[sidePos][0];
				maxPos = MathF.Min(maxPos, wallSidePos.Position);
			}
		}
		// E.g. with minPos 0.2, maxPos 0.7 and a requested 0.9, Position becomes 0.7.
		sepWall.Position = Brabenia.Clamp(pos, minPos, maxPos);
	}

	/// <summary>
	/// Sets the end of wall in dir and inserts wall into target's list for the opposite side at
	/// insertIndex; callers pick the index that keeps that list in position order.
	/// </summary>
	private void connectWallToWall(CanvasEditContainerWallInfo wall, Directions dir, CanvasEditContainerWallInfo target, int insertIndex)
	{
		var back = Direction.Backward(dir);
		wall.OutgoingConnectedWalls[dir] = target;
		target.IncomingConnectedWalls[back].Insert(insertIndex, wall);
	}

	private void connectGroupToWall(CanvasEditContainerGroupInfo group, Directions dir, CanvasEditContainerWallInfo target)
	{
		var back = Direction.Backward(dir);
		group.ConnectedWalls[dir] = target;
		target.IncomingConnectedGroups[back].Add(group);
	}

	/// <summary>
	/// Undoes connectWallToWall by reading the stored end first, so the list entry removed is the
	/// one that was linked in.
	/// </summary>
	private void disconnectWallFromWall(CanvasEditContainerWallInfo wall, Directions dir)
	{
		var back = Direction.Backward(dir);
		var target = wall.OutgoingConnectedWalls[dir];
		wall.OutgoingConnectedWalls.Remove(dir);
		target.IncomingConnectedWalls[back].Remove(wall);
	}

	private void disconnectGroupFromWall(CanvasEditContainerGroupInfo group, Directions dir, CanvasEditContainerWallInfo target)
	{
		var back = Direction.Backward(dir);
		group.ConnectedWalls.Remove(dir);
		target.IncomingConnectedGroups[back].Remove(group);
	}

	/// <summary>
	/// Entries 0 and last of the fence's list are its perpendicular fences and stay; every entry
	/// between them moves to sep in the same order. ToArray copies the group set because it changes
	/// while looping.
	/// </summary>
	private void reconnectFromFenceToSeparator(Directions dir, CanvasEditContainerWallInfo sep)
	{
		var back = Direction.Backward(dir);
		var connectedWalls = fences[dir].IncomingConnectedWalls[back];
		var connectedGroups = fences[dir].IncomingConnectedGroups[back];
		int index = 0;
		while (connectedWalls.Count > 2) {
			var wall = connectedWalls[1];
			disconnectWallFromWall(wall, dir);
			connectWallToWall(wall, dir, sep, index);
			index++;
		}
		foreach (var group in connectedGroups.ToArray()) {
			disconnectGroupFromWall(group, dir, fences[dir]);
			connectGroupToWall(group, dir, sep);
		}
	}

	// targetの背面にoriginを接続する
	private void reconnect(CanvasEditContainerWallInfo origin, Directions dir, CanvasEditContainerWallInfo target)
	{
		var back = Direction.Backward(dir);
		var sideNeg = Direction.SideNegative(dir);
		// Moved walls start right after origin's sideNeg end wall in target's list; if that wall
		// is not in the list, IndexOf gives -1 and insertion starts at 0.
		int index = target.IncomingConnectedWalls[dir].IndexOf(origin.OutgoingConnectedWalls[sideNeg]) + 1;
		foreach (var wall in origin.IncomingConnectedWalls[dir].ToArray()) {
			disconnectWallFromWall(wall, back);
			connectWallToWall(wall, back, target, index);
			index++;
		}
		foreach (var group in origin.IncomingConnectedGroups[dir].ToArray()) {
			disconnectGroupFromWall(group, back, origin);
			connectGroupToWall(group, back, target);
		}
	}
}

/// <summary>コンテナの画面レイアウトを配置します</summary>
sealed class CanvasEditContainerLayoutPlacer
{
	/// <summary>
	/// Three steps 20 ms apart, at 0.5, 0.866 and 1 of the way from the starting bounds; e.g. an X
	/// going from 0 to 100 reads 50, 87, 100.
	/// </summary>
	private const int FRAME_COUNT_PER_CYCLE = 3;
	private const float FRAME_RATE_0 = 0.5f;
	private const float FRAME_RATE_1 = 0.866f;
	private const float FRAME_RATE_2 = 1f;
	private CanvasEditContainerGroupCollection collection;
	private System.Windows.Forms.Timer timer = new();
	/// <summary>
	/// Queue of pending frames, each mapping only the groups that move to their rectangle for that
	/// step; each tick consumes frames[0].
	/// </summary>
	private List<Dictionary<CanvasGroupId, Rectangle>> frames = [];
	public event Action EvRequestToSuspendLayout = () => { };
	public event Action EvRequestToResumeLayout = () => { };

	/// <summary>新しいインスタンスを作ります</summary>
	/// <param name="collection">管理するグループコレクション</param>
	public CanvasEditContainerLayoutPlacer(CanvasEditContainerGroupCollection collection)
	{
		this.collection = collection;
		timer.Interval = 20;
		timer.Tick += onTimerTick;
	}

	/// <summary>アニメーションを設定します</summary>
	/// <param name="targetRects">目標のグループ矩形情報 普段の（親基準の）座標系</param>
	public void SetAnimation(Dictionary<CanvasGroupId, Rectangle> targetRects)
	{
		if (frames.Count > 0) {
			// 変化がない場合リセットしない
			var lastFrame = frames.Last();
			// When the same targets are requested as the final frame already holds, the running
			// animation continues instead of restarting from the current bounds.
			if (targetRects.Count == lastFrame.Count && targetRects.All(kvp => lastFrame.TryGetValue(kvp.Key, out var rect) && kvp.Value.Equals(rect))) {
				return;
			}
		}
		// アニメーションのフレームを作成
		frames.Clear();
		for (int i = 0; i < FRAME_COUNT_PER_CYCLE; i++) {
			frames.Add(new());
		}
		// Each frame interpolates from the bounds the group has now, so a restarted animation
		// carries on from wherever the previous one stopped. Groups already at their target are
		// left out of all frames.
		foreach (var (id, rect) in targetRects) {
			var group = collection.GetGroupById(id);
			if (group.Bounds != rect) {
				frames[0].Add(id, interiorDivision(group.Bounds, rect, FRAME_RATE_0));
				frames[1].Add(id, interiorDivision(group.Bounds, rect, FRAME_RATE_1));
				frames[2].Add(id, interiorDivision(group.Bounds, rect, FRAME_RATE_2));
			}
		}
		// アニメーション開始
		timer.Start();
	}

	/// <summary>目標矩形情報をクリアし、アニメーションの進行を終了します</summary>
	public void ClearAnimation()
	{
		frames.Clear();
		timer.Stop();
	}

	private void setGroupBounds(CanvasGroupId id, Rectangle rect)
	{
		var group = collection.GetGroupById(id);
		group.Bounds = rect;
	}

	private Rectangle interiorDivision(Rectangle rect0, Rectangle rect1, float alpha)
	{
		// Linear blend rounded per field: alpha 0 gives rect0 and alpha 1 gives rect1.
		int x = Brabenia.RoundI(rect0.X * (1 - alpha) + rect1.X * alpha);
		int y = Brabenia.RoundI(rect0.Y * (1 - alpha) + rect1.Y * alpha);
		int width = Brabenia.RoundI(rect0.Width * (1 - alpha) + rect1.Width * alpha);
		int height = Brabenia.RoundI(rect0.Height * (1 - alpha) + rect1.Height * alpha);
		return new Rectangle(x, y, width, height);
	}

	private void onTimerTick(object? sender, EventArgs e)
	{
		if (frames.Count > 0) {
			// Each frame's bounds changes are wrapped in the suspend and resume events so
			// subscribers can hold off layout while several groups change.
			EvRequestToSuspendLayout();
			foreach (var kvp in frames[0]) {
				setGroupBounds(kvp.Key, kvp.Value);
			}
			EvRequestToResumeLayout();
			frames.RemoveAt(0);
		}
		// Checked after the removal so the timer stops on the tick that applied the last frame,
		// and also when it ticks with nothing queued.
		if (frames.Count == 0) {
			timer.Stop();
		}
	}
}
