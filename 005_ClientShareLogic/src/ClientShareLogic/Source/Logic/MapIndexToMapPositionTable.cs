/*
 * Precomputes the map position of every index from 0 to width*height-1 with
 * MapPositionIndexSystem, so later lookups are a list read instead of a square root. Width and
 * height are stored as given, and the piece count comes from the list length.
 */
using System.Collections.Generic;
using VELROVIK;

namespace ShareLogic.GameLogic
{
    /// <summary>
    /// マップIndexからマップ座標へ変換するテーブル
    /// </summary>
    public class MapIndexToMapPositionTable
    {
        private List<MapPosition> m_MapPositionList;
        private int m_Width;
        private int m_Height;

        public MapIndexToMapPositionTable(int width, int height)
        {
            // Width must be at least height; 3 wide by 4 high throws, while 4 by 3 is accepted.
            if (height > width)
            {
                throw new ShareLogicInvalidOperationException(string.Format("MapIndexToMapPositionTable, invalid size, need with is upper or equal than height,  {0}/{1}", width, height));
            }

            m_Width = width;
            m_Height = height;

            var totalMapPieceCount = width * height;
            // Capacity is set to the final count since exactly that many entries are added.
            m_MapPositionList = new List<MapPosition>(totalMapPieceCount);
            for(int i=0; i<totalMapPieceCount; i++)
            {
                var mapPosition = MapPositionIndexSystem.ConvertMapIndexToMapPosition(i);
                m_MapPositionList.Add(mapPosition);
            }
        }

        /// <summary>
        /// マップIndexからマップ座標を取得します
        /// </summary>
        /// <param name="mapIndex"></param>
        /// <returns></returns>
        public MapPosition GetMapPosition(int mapIndex)
        {
            // An index equal to or past the piece count throws with the index and count in the
            // message.
            if (m_MapPositionList.Count <= mapIndex)
            {
                throw new ShareLogicInvalidOperationException(string.Format("MapIndexToMapPositionTable, not exist map position,  {0}/{1}", mapIndex, m_MapPositionList.Count));
            }

            return m_MapPositionList[mapIndex];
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

        public int TotalMapPiece
        {
            get
            {
                return m_MapPositionList.Count;
            }
        }
    }
}
