/*
 * Precomputes, for each row y and column x of a width-by-height map, the index
 * MapPositionIndexSystem gives, so lookups are two list reads with bounds checks. Width must be at
 * least height.
 */
using System.Collections.Generic;
using VELROVIK;

namespace ShareLogic.GameLogic
{
    /// <summary>
    /// マップ座標からマップIndexへ変換するテーブルクラス
    /// </summary>
    public class MapPositionToMapIndexTable
    {
        /// <summary>
        /// The outer list is indexed by y and the inner lists by x, so an entry is read as
        /// m_RowList[y][x].
        /// </summary>
        private List<List<int>> m_RowList;

        private readonly int m_Width;
        private readonly int m_Height;
        private readonly int m_TotalMapPiece;

        public MapPositionToMapIndexTable(int width, int height)
        {
            if (height > width)
            {
                throw new ShareLogicInvalidOperationException(string.Format("MapPositionToMapIndexTable, invalid size, need with is upper or equal than height,  {0}/{1}", width, height));
            }

            m_Width = width;
            m_Height = height;
            m_TotalMapPiece = m_Width * m_Height;

            m_RowList = new List<List<int>>();
            // For width 3 and height 2 the rows come out as [0, 1, 4] and [3, 2, 5], so indices
            // follow the shells and not row order.
            for (int h = 0; h < height; ++h)
            {
                List<int> columnList = new List<int>(width);

                for (int w = 0; w < width; ++w)
                {
                    var mapIndex = MapPositionIndexSystem.ConvertMapPositionToMapIndex(w, h);
                    columnList.Add(mapIndex);
                }

                m_RowList.Add(columnList);
            }
        }

        /// <summary>
        /// マップ座標からマップIndexを取得
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public int GetMapIndex(int x, int y)
        {
            // Rows are checked before columns; a y equal to or past the height throws before any
            // row is read.
            if (m_RowList.Count <= y)
            {
                throw new ShareLogicInvalidOperationException(string.Format("MapPositionToMapIndexTable, not exist y position,  {0}/{1}", y, m_RowList.Count));
            }

            var columnList = m_RowList[y];

            // Each row holds width entries, so an x equal to or past the width throws with x and
            // the row length.
            if (columnList.Count <= x)
            {
                throw new ShareLogicInvalidOperationException(string.Format("MapPositionToMapIndexTable, not exist x position,  {0}/{1}", x, columnList.Count));
            }

            return columnList[x];
        }

        /// <summary>
        /// マップ座標からマップIndexを取得
        /// </summary>
        /// <param name="position"></param>
        /// <returns></returns>
        public int GetMapIndex(MapPosition position)
        {
            return GetMapIndex(position.X, position.Y);
        }

        public int Width
        {
            get
            {
                return m_Width;
            }
        }

        public int Height
        {
            get
            {
                return m_Height;
            }
        }

        /// <summary>
        /// Width times height, computed once in the constructor; 3 by 2 gives 6.
        /// </summary>
        public int TotalMapPiece
        {
            get
            {
                return m_TotalMapPiece;
            }
        }
    }
}
