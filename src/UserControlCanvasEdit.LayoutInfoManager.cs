/*
 * Holds one wall of the split layout: its orientation, fractional position, optional separator
 * control, and its links to neighbouring walls and groups, which the layout info manager keeps in
 * both directions.
 */
namespace SpriteEditor;

/// <summary>キャンバス編集領域の仕切り線情報を表します</summary>
sealed class CanvasEditContainerWallInfo
{
	/// <summary>仕切り線の向き</summary>
	public Orientation Orientation;
	/// <summary>全体に対する仕切り線の位置の割合</summary>
	public float Position;
	/// <summary>仕切り線の対応するコントロール</summary>
	public CanvasEditContainerSeparator? Control;
	/// <summary>移動できる仕切り線か コントロールが存在しない場合はfalse</summary>
	public bool IsMovable => Control != null;
	/// <summary>入側から見て同方向を向いているグループへ通じるグループ情報</summary>
	public Dictionary<Directions, HashSet<CanvasEditContainerGroupInfo>> IncomingConnectedGroups = [];
	/// <summary>入側から見て同方向を向いている目標へ通じる仕切り線情報</summary>
	public Dictionary<Directions, List<CanvasEditContainerWallInfo>> IncomingConnectedWalls = [];
	/// <summary>出側から見て同方向を向いている目標へ通じる仕切り線情報</summary>
	public Dictionary<Directions, CanvasEditContainerWallInfo> OutgoingConnectedWalls = [];

	/// <summary>新しいインスタンスを作ります</summary>
	/// <param name="orientation">仕切り線の向き</param>
	public CanvasEditContainerWallInfo(Orientation orientation)
	{
		Orientation = orientation;
		// Only the two sides across the wall get link collections: Top and Bottom for a horizontal
		// wall, Left and Right for a vertical one. Indexing any other side throws
		// KeyNotFoundException.
		if (orientation == Orientation.Horizontal) {
			IncomingConnectedGroups.Add(Directions.Top, new());
			IncomingConnectedGroups.Add(Directions.Bottom, new());
			IncomingConnectedWalls.Add(Directions.Top, new());
			IncomingConnectedWalls.Add(Directions.Bottom, new());
			return;
		}
		IncomingConnectedGroups.Add(Directions.Left, new());
		IncomingConnectedGroups.Add(Directions.Right, new());
		IncomingConnectedWalls.Add(Directions.Left, new());
		IncomingConnectedWalls.Add(Directions.Right, new());
	}

	/// <summary>指定方向の接続先仕切り線の位置を取得します</summary>
	/// <param name="dir">調べる方向</param>
	/// <returns>接続先仕切り線の位置</returns>
	public float GetEndPointPosition(Directions dir)
	{
		// Throws KeyNotFoundException when no end is linked in dir, e.g. after
		// disconnectWallFromWall has removed it.
		return OutgoingConnectedWalls[dir].Position;
	}
}
