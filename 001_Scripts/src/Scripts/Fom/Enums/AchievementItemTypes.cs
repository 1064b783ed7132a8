/*
 * Achievement item kinds, implicitly numbered from NONE as 0 to FRIEND_MAND_HELP as 5.
 */
namespace VELROVIK
{
    public enum AchievementItemTypes
    {
        /// <summary>
        /// none.
        /// </summary>
        NONE,

        TREASURE,

        DECO_BUY,

        MERCHANTWANDERER_QUEST_COMPLETE,
        
        FRIEND_GUEST_BOOK_WRITE,

        FRIEND_MAND_HELP,
    }

}
