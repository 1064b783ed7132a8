/*
 * Kinds of linkable external account, with NONE as 0 and NAVER_ACCOUNT as 4.
 */
namespace VELROVIK
{
    public enum BenderTypes
    {
        /// <summary>
        /// none.
        /// </summary>
        NONE,

        FACEBOOK_ACCOUNT,

        GOOGLE_PLUS_ACCOUNT,

        KAKAO_ACCOUNT,

        NAVER_ACCOUNT,
    }
}
