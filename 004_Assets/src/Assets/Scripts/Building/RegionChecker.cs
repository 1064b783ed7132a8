using System.Collections.Generic;
using UnityEngine;
using VELROVIK;
using ShareLogic.GameLogic;

// 건물이 차지하는 칸을 맵 인덱스로 계산하고, 그 칸에 지을 수 있는지 본다.
// 맵 좌표 (X,Y) 의 칸은 (38(X-Y), -19(X+Y)) 에 있고, 건물은 기준 칸의 한 칸 아래 꼭지점에 놓인다.
public class RegionChecker : MonoBehaviour
{
	// 다른 건물과 겹칠 수 없는 오브젝트 묶음 (Viewport/Objects 아래)
	static readonly string[] m_ObjectGroups = { "Houses", "Factories", "Decoes" };

	int m_SizeX = 1;
	int m_SizeY = 1;

	public void SetSize(int arg_X, int arg_Y)
	{
		m_SizeX = arg_X;
		m_SizeY = arg_Y;
	}

	public Vector2 GetBuildingPosition(int arg_TileIndex, int arg_Width, int arg_Height, bool arg_Flipped)
	{
		MapPosition pos = MapPositionIndexSystem.ConvertMapIndexToMapPosition(arg_TileIndex);
		return new Vector2((pos.X - pos.Y) * Map.m_TileWidth, -(pos.X + pos.Y) * Map.m_TileHeight - Map.m_TileHeight);
	}

	public int GetTileIndex(int arg_Width, int arg_Height)
	{
		MapPosition pos = GetMapPosition();
		if (pos.X < 0 || pos.Y < 0)
			return -1;
		return MapPositionIndexSystem.ConvertMapPositionToMapIndex(pos);
	}

	// 맵의 칸이 모두 있고, 다른 건물이 차지하지 않은 곳이면 지을 수 있다.
	public bool CanBuildNow()
	{
		List<int> cells = GetOccupiedIndices();
		if (cells == null)
			return false;

		GameObject viewport = GameObject.Find("Viewport");
		GameObject map = ObjectFinder.Seek(viewport, "Map");
		foreach (int cell in cells)
		{
			Transform tile = map.transform.Find(string.Format("Tile_{0}", cell));
			if (tile == null || !tile.gameObject.activeSelf)
				return false;
		}

		// 타일은 바닥이라 건물과 겹쳐도 된다.
		if (!IsObjectOnMap(transform.parent))
			return true;

		GameObject objects = ObjectFinder.Seek(viewport, "Objects");
		foreach (string group in m_ObjectGroups)
		{
			GameObject groupObject = ObjectFinder.Seek(objects, group);
			if (groupObject == null)
				continue;

			foreach (RegionChecker other in groupObject.GetComponentsInChildren<RegionChecker>(true))
			{
				if (other == this || !other.transform.parent.gameObject.activeSelf)
					continue;

				List<int> otherCells = other.GetOccupiedIndices();
				if (otherCells != null && otherCells.Exists(x => cells.Contains(x)))
					return false;
			}
		}
		return true;
	}

	public void Show(bool arg_Show)
	{
		gameObject.SetActive(arg_Show);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	// 기준 칸부터 크기만큼 (좌우 반전이면 가로 세로가 바뀐다)
	public List<int> GetOccupiedIndices()
	{
		MapPosition pos = GetMapPosition();
		if (pos.X < 0 || pos.Y < 0)
			return null;

		GameObject aniClip = ObjectFinder.Seek(transform.parent.gameObject, "AniClip");
		bool flipped = aniClip != null && aniClip.transform.localScale.x < 0;
		int sizeX = flipped ? m_SizeY : m_SizeX;
		int sizeY = flipped ? m_SizeX : m_SizeY;

		List<int> cells = new List<int>();
		for (int x = 0; x < sizeX; x++)
		{
			for (int y = 0; y < sizeY; y++)
			{
				cells.Add(MapPositionIndexSystem.ConvertMapPositionToMapIndex(pos.X + x, pos.Y + y));
			}
		}
		return cells;
	}

	MapPosition GetMapPosition()
	{
		Vector3 root = transform.parent.position;
		float diff = root.x / Map.m_TileWidth;
		float sum = -(root.y + Map.m_TileHeight) / Map.m_TileHeight;
		return new MapPosition(Mathf.RoundToInt((sum + diff) / 2f), Mathf.RoundToInt((sum - diff) / 2f));
	}

	static bool IsObjectOnMap(Transform arg_Root)
	{
		return arg_Root.parent != null && System.Array.IndexOf(m_ObjectGroups, arg_Root.parent.name) >= 0;
	}
}
