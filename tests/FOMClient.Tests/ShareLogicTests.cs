/*
 * Unit checks for the shared game logic: the square-shell numbering of map positions and its
 * lookup tables, ShareMapSystem's bounds and growth rules, a few reward and experience formulas,
 * and the receipt token encoder and decoder round trip.
 */
using System;
using System.Collections.Generic;
using ShareLogic;
using ShareLogic.GameLogic;
using VELROVIK;
using VELROVIK.ShareDataFormat;
using Xunit;

namespace FOMClient.Tests
{
	public class ShareLogicTests
	{
		[Fact]
		public void MapIndexAndPositionFollowTheSquareShells()
		{
			// Index 0 is the origin, and each shell k adds the cells where max(x, y) = k. Shell 1
			// holds (1,0), (1,1) and (0,1) as indexes 1 to 3, and (2,2) falls at index 6.
			Assert.Equal(new[] { 0, 1, 2, 3 }, new[] { I(0, 0), I(1, 0), I(1, 1), I(0, 1) });
			Assert.Equal(6, I(2, 2));
			// Indexes 0 to 24 fill a 5×5 square exactly. Both table classes sized 5×5 must agree
			// with the direct conversion for every cell.
			for (int index = 0; index < 25; ++index)
			{
				MapPosition position = MapPositionIndexSystem.ConvertMapIndexToMapPosition(index);
				Assert.Equal(index, MapPositionIndexSystem.ConvertMapPositionToMapIndex(position));
				Assert.Equal(index, new MapPositionToMapIndexTable(5, 5).GetMapIndex(position.X, position.Y));
				Assert.Equal(position.X, new MapIndexToMapPositionTable(5, 5).GetMapPosition(index).X);
			}
		}

		static int I(int x, int y)
		{
			return MapPositionIndexSystem.ConvertMapPositionToMapIndex(x, y);
		}

		[Fact]
		public void ShareMapSystemGrowsOnlyAndFindsPiecesByPosition()
		{
			// The map starts at 2×2 and grows to 3×3, so (2,1) is inside it and (3,0) is not.
			var map = new ShareMapSystem(new UserTileSize(2, 2));
			map.ExtendSize(new UserTileSize(3, 3));
			var piece = UserMapPiece.CreateEmptyMapPiece(I(2, 1));
			piece.TileId = 40;
			map.SetMapPiece(piece);

			Assert.Equal(40, map.GetMapPiece(2, 1).TileId);
			Assert.Throws<ShareLogicInvalidOperationException>(() => map.GetMapPiece(3, 0));
			Assert.Throws<ShareLogicInvalidOperationException>(() => map.ExtendSize(new UserTileSize(2, 2)));
			// Index 9 is the first cell of shell 3, just past the 9 cells of a 3×3 map, so setting
			// it must throw.
			Assert.Throws<ShareLogicInvalidOperationException>(() => map.SetMapPiece(UserMapPiece.CreateEmptyMapPiece(9)));
		}

		[Fact]
		public void HouseQuestRewardsAndDessertExp()
		{
			Assert.Equal(8, GeneralLogic.CalculateHouseQuestResourceItemRewardCharacterExp(5, 3, 60, 0.0, 0.5));
			Assert.Equal(8, GeneralLogic.CalculateHouseQuestResourceItemRewardHouseExp(5, 3, 60, 0.0, 0.5));
			Assert.Equal(8, GeneralLogic.CalculateHouseQuestResourceItemRewardCoin(5, 3, 60, 0.0, 0.5));
			Assert.Equal(5, GeneralLogic.CalculateDessertExp(100, 5));
			// With equal arguments the dessert experience is the full 100. With 5 as the second
			// argument it is 5.
			Assert.Equal(100, GeneralLogic.CalculateDessertExp(100, 100));
		}

		[Fact]
		public void ReceiptTokenZipsAndUnzips()
		{
			string zipped = GeneralLogic.ReceiptTokenEncoder("receipt-token");
			Assert.NotEqual("receipt-token", zipped);
			Assert.Equal("receipt-token", GeneralLogic.ReceiptTokenAppleDecoder(zipped));
		}
	}
}
