/*
 * Holds the client-side grid of user map pieces in one list ordered by shell index, where each
 * entry's MapPieceIndex must equal its position. The map only grows: ExtendSize checks the new
 * size against the current one and appends empty pieces for the new indices, and the SetMapPiece
 * overloads then overwrite entries in place. Reads by position convert x and y through
 * MapPositionIndexSystem, then check both the list length and the stored index before returning.
 */
using System;
using System.Collections.Generic;
using VELROVIK;
using VELROVIK.ShareDataFormat;
using ShareLogic.GameLogic;

namespace ShareLogic.GameLogic
{
    /// <summary>
    /// ShareLogic層のマップ情報管理システム（クライアント側で所持するマップの情報を管理するクラス）
    /// </summary>
    public sealed class ShareMapSystem
    {
        /// <summary>
        /// Entry i is the piece with MapPieceIndex i; ExtendSize and SetMapPiece keep this by
        /// placing each piece at its own index.
        /// </summary>
        private List<UserMapPiece> m_MapPieceList;
        /// <summary>
        /// Starts at 0 by 0 and only changes through ExtendSize.
        /// </summary>
        private UserTileSize m_MapSize;

        public ShareMapSystem()
        {
            m_MapSize = new UserTileSize(0, 0);
            m_MapPieceList = new List<UserMapPiece>();
        }

        /// <summary>
        /// Starts empty and then extends, so the given size passes the same checks as ExtendSize,
        /// and a height above width throws.
        /// </summary>
        public ShareMapSystem(UserTileSize mapSize)
        {
            m_MapSize = new UserTileSize(0, 0);
            m_MapPieceList = new List<UserMapPiece>();

            ExtendSize(mapSize);
        }

        /// <summary>
        /// 現在のサイズ情報を取得します
        /// </summary>
        public UserTileSize MapSize
        {
            get
            {
                return m_MapSize;
            }
        }
        
        /// <summary>
        /// マップサイズを拡張する
        /// </summary>
        /// <param name="mapSize"></param>
        public void ExtendSize(UserTileSize mapSize)
        {
            //プレイヤーのマップサイズ変更は拡張のみで、縮小はありえない仕様なので抑制
            //（配置家具データ等が残ってしまうため、縮小に対応するには再設計が必要）
            var currentTotalCount = m_MapSize.TotalCount;
            var diffTotalCount = mapSize.TotalCount;
            // All checks run before any field changes, so a rejected size leaves the map as it
            // was.
            if (currentTotalCount > diffTotalCount)
            {
                throw new ShareLogicInvalidOperationException(string.Format("ShareMapSystem.ExtendSize, target map piece count lower than current map piece count, {0}/{1}",currentTotalCount,diffTotalCount));
            }

            // Total count alone is not enough: going from 4 by 1 to 2 by 2 keeps 4 pieces but
            // shrinks the width, which this check rejects.
            if(m_MapSize.Width > mapSize.Width)
            {
                throw new ShareLogicInvalidOperationException(string.Format("ShareMapSystem.ExtendSize, target map size width lower than current map size width, {0}/{1}", m_MapSize.Width, mapSize.Width));
            }
            if(m_MapSize.Height > mapSize.Height)
            {
                throw new ShareLogicInvalidOperationException(string.Format("ShareMapSystem.ExtendSize, target map size height lower than current map size height, {0}/{1}", m_MapSize.Height, mapSize.Height));
            }

            // The new size must be at least as wide as it is high, the same rule the conversion
            // tables enforce.
            if (mapSize.Height > mapSize.Width)
            {
                throw new ShareLogicInvalidOperationException(string.Format("Change Map Size, invalid size, need with is upper or equal than height,  {0}/{1}", mapSize.Width, mapSize.Height));
            }

            m_MapSize = mapSize;

            // Growing 2 by 2 to 3 by 2 appends empty pieces 4 and 5, which the shell layout places
            // at (2, 0) and (2, 1).
            for (int index = currentTotalCount; index < diffTotalCount; ++index)
            {
                m_MapPieceList.Add(UserMapPiece.CreateEmptyMapPiece(index));
            }
        }

        /// <summary>
        /// MapPieceを取得します
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public UserMapPiece GetMapPiece(int x, int y)
        {
            if(m_MapSize.Width <= x)
            {
                throw new ShareLogicInvalidOperationException(string.Format("ShareMapSystem.GetMapPiece, current map size width lower than x, {0}/{1}",x, m_MapSize.Width));
            }
            if (m_MapSize.Height <= y)
            {
                throw new ShareLogicInvalidOperationException(string.Format("ShareMapSystem.GetMapPiece, current map size height lower than y, {0}/{1}", y, m_MapSize.Height));
            }

            // (2, 1) converts to index 5, so it reads the sixth list entry.
            var mapIndex = MapPositionIndexSystem.ConvertMapPositionToMapIndex(x, y);
            var mapPieceList = m_MapPieceList;

            // Both checks confirm that the list agrees with the size and that the entry at
            // mapIndex carries that index, throwing rather than returning a piece for another
            // cell.
            if (mapPieceList.Count <= mapIndex)
            {
                throw new ShareLogicInvalidOperationException(string.Format("ShareMapSystem.GetMapPiece, broken map piece list, {0}/{1}", mapIndex, mapPieceList.Count));
            }

            var mapPiece = mapPieceList[mapIndex];
            if (mapIndex != mapPiece.MapPieceIndex)
            {
                throw new ShareLogicInvalidOperationException(string.Format("ShareMapSystem.GetMapPiece, broken map piece index from UserMapPiece, {0}/{1}", mapIndex, mapPiece.MapPieceIndex));
            }

            return mapPiece;
        }

        /// <summary>
        /// MapIndexからmapPieceを取得します
        /// </summary>
        /// <param name="mapIndex"></param>
        /// <returns></returns>
        public UserMapPiece GetMapPiece(int mapIndex)
        {
            // Reads by index with no width or height check; the list length is the only bound.
            if (m_MapPieceList.Count <= mapIndex)
            {
                throw new ShareLogicInvalidOperationException(string.Format("ShareMapSystem.GetMapPiece, broken map piece list, {0}/{1}", mapIndex, m_MapPieceList.Count));
            }

            var mapPiece = m_MapPieceList[mapIndex];
            if (mapIndex != mapPiece.MapPieceIndex)
            {
                throw new ShareLogicInvalidOperationException(string.Format("ShareMapSystem.GetMapPiece, broken map piece index from UserMapPiece, {0}/{1}", mapIndex, mapPiece.MapPieceIndex));
            }

            return mapPiece;
        }

        /// <summary>
        /// MapPieceを一括登録する
        /// </summary>
        /// <param name="mapPieceList"></param>
        public void SetMapPiece(List<UserMapPiece> mapPieceList)
        {
            // Each piece replaces the entry at its own MapPieceIndex, so a later duplicate index
            // overwrites an earlier one, and a piece past the list throws after the earlier pieces
            // of the batch are already stored.
            foreach (var mapPiece in mapPieceList)
            {
                if (m_MapPieceList.Count <= mapPiece.MapPieceIndex)
                {
                    throw new ShareLogicInvalidOperationException(string.Format("ShareMapSystem.SetMapPiece, not exist map piece list(invalid map size), {0}/{1}", mapPiece.MapPieceIndex, m_MapPieceList.Count));
                }

                m_MapPieceList[mapPiece.MapPieceIndex] = mapPiece;
            }
        }

        /// <summary>
        /// MapPieceを個別登録する
        /// </summary>
        /// <param name="mapPiece"></param>
        public void SetMapPiece(UserMapPiece mapPiece)
        {
            // Only replaces an existing entry; the map must first be extended to cover the piece's
            // index.
            if (m_MapPieceList.Count <= mapPiece.MapPieceIndex)
            {
                throw new ShareLogicInvalidOperationException(string.Format("ShareMapSystem.SetMapPiece, not exist map piece list(invalid map size), {0}/{1}", mapPiece.MapPieceIndex, m_MapPieceList.Count));
            }

            m_MapPieceList[mapPiece.MapPieceIndex] = mapPiece;
        }
    }
}
