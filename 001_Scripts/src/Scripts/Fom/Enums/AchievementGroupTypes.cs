/*
 * Achievement group kinds, with implicit values from NONE as 0 through SOCIAL as 3.
 */
namespace VELROVIK
{
    public enum AchievementGroupTypes
    {
        /// <summary>
        /// none.
        /// </summary>
        NONE,

        MAND_SUMMONS,

        NORMAL,

        SOCIAL,
    }

}
