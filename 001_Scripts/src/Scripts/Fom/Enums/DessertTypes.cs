/*
 * Dessert kinds, with implicit values NONE 0, NORMAL 1 and RARE 2.
 */
namespace VELROVIK
{
    public enum DessertTypes
    {
        /// <summary>
        /// none.
        /// </summary>
        NONE,

        NORMAL,

        RARE,
    }
}
