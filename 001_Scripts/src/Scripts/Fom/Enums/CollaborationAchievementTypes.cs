/*
 * Collaboration achievement kinds, where LEVEL_UP is the only member besides NONE and takes the
 * value 1.
 */
namespace VELROVIK
{
    public enum CollaborationAchievementTypes
    {
        /// <summary>
        /// none.
        /// </summary>
        NONE,

        LEVEL_UP,
    }

}
