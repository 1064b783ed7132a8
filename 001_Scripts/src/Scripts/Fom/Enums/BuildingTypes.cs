/*
 * Building kinds, with implicit values running from NONE as 0 to TILE as 5.
 */
namespace VELROVIK
{
    public enum BuildingTypes
    {
        /// <summary>
        /// none.
        /// </summary>
        NONE,

        TOWN_HALL,

        MANDRAKE_HOUSE,

        FACTORY,

        DECO,

        TILE,
    }
}
