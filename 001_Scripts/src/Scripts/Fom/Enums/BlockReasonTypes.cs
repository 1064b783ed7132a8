/*
 * Block reasons: FAILED is -1, so the implicit NONE becomes 0, and GM_TOOL is pinned at 10.
 */
namespace VELROVIK
{
    public enum BlockReasonTypes
    {
        FAILED = -1,

        /// <summary>
        /// none.
        /// </summary>
        NONE,

        GM_TOOL = 10,
    }
}
