/*
 * Protobuf-serialized map cell holding a tile id and flip flag plus a building type, id and flip
 * flag. It has checks for an empty tile or building and factories that build blank cells.
 */
using ProtoBuf;
namespace VELROVIK.ShareDataFormat
{
	[ProtoContract]
	public class UserMapPiece
	{
		// 맵 번호
		[ProtoMember(1)]
		public int MapPieceIndex;
		// 타일 번호
		[ProtoMember(2)]
		public int TileId;
		// 타일의 Flip 여부
		[ProtoMember(3)]
		public bool TileReverse;
		// 건물 타입
		[ProtoMember(4)]
		public BuildingTypes BuildingType;
		// 건물 번호
		[ProtoMember(5)]
		public int BuildingId;
		// 건물을 뒤집었는지
		[ProtoMember(6)]
		public bool BuildingReverse;
		public bool IsEmptyTile()
		{
			return TileId == 0;
		}
		/// <summary>
		/// A building counts as empty when its type is NONE, whatever BuildingId holds, or when
		/// BuildingId is 0 for any other type.
		/// </summary>
		public bool IsEmptyBuilding()
		{
			if( BuildingTypes.NONE == BuildingType )
			{
				return true;
			}

			return BuildingId == 0;
		}

		public UserMapPiece()
		{
		}

		public UserMapPiece(int mapPieceIndex, int tileId_, bool isTileReverse_, BuildingTypes buildingType_, int buildingId_, bool isBuildingReverse_)
		{
			MapPieceIndex = mapPieceIndex;
			TileId = tileId_;
			TileReverse = isTileReverse_;
			BuildingType = buildingType_;
			BuildingId = buildingId_;
			BuildingReverse = isBuildingReverse_;
		}

		/// <summary>
		/// Both factories set tile 0 and building NONE with id 0, so IsEmptyTile and
		/// IsEmptyBuilding both return true; the overload keeps the given index.
		/// </summary>
		public static UserMapPiece CreateEmptyMapPiece()
		{
			return new UserMapPiece(0, 0, false, BuildingTypes.NONE, 0, false);
		}

		public static UserMapPiece CreateEmptyMapPiece(int mapIndex)
		{
			return new UserMapPiece(mapIndex, 0, false, BuildingTypes.NONE, 0, false);
		}
	}
}
