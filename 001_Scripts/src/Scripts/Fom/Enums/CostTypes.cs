/*
 * Cost kinds: COIN and CASH reuse CurrencyTypes values 1 and 2, so casts between the two enums
 * agree.
 */
namespace VELROVIK
{
    public enum CostTypes
    {
        NONE     = 0,
        COIN     = (int)CurrencyTypes.COIN,
        CASH     = (int)CurrencyTypes.CASH,
        /// <summary>
        /// No CurrencyTypes member has the value 3, so this cost kind has no currency counterpart.
        /// </summary>
        REALMONEY = 3,
    }

}
