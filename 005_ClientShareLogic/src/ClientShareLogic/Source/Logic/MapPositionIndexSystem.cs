/*
 * Converts between map positions and one index laid out in square shells: shell n holds indices
 * n*n to n*n+2n, first up column x=n from y=0 to n, then along row y=n from x=n-1 back to 0.
 */
using System;
using VELROVIK;

namespace ShareLogic.GameLogic
{
    /// <summary>
    /// マップ座標とマップIndexの変換を行うクラス
    /// </summary>
    public static class MapPositionIndexSystem
    {
        /// <summary>
        /// マップIndexからマップ座標へ変換する
        /// </summary>
        /// <param name="mapIndex"></param>
        /// <returns></returns>
        public static MapPosition ConvertMapIndexToMapPosition(int mapIndex)
        {
            int root = (int)Math.Sqrt(mapIndex);

            // sqr is the index of corner (root, root); index 5 gives root 2 and sqr 6, so it lies
            // below the corner at (2, 1), and 7 lies past it at (1, 2).
            int sqr = (root * root) + root;
            if (sqr > mapIndex)
            {
                return new MapPosition(root, root - (sqr - mapIndex));
            }
            else if (sqr < mapIndex)
            {
                return new MapPosition(root - (mapIndex - sqr), root);
            }
            else
            {
                return new MapPosition(root, root);
            }
        }

        /// <summary>
        /// マップ座標からマップIndexへ変換する
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static int ConvertMapPositionToMapIndex(int x, int y)
        {
            // line is the shell number; (1, 2) gives 4 + 2 + 1 = 7.
            var line = (x > y) ? (x) : (y);

            return (line * line) + y + (line - x);
        }

        /// <summary>
        /// マップ座標からマップIndexへ変換する
        /// </summary>
        /// <param name="position"></param>
        /// <returns></returns>
        public static int ConvertMapPositionToMapIndex(MapPosition position)
        {
            return ConvertMapPositionToMapIndex(position.X, position.Y);
        }
    }
}
