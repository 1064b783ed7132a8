/*
 * Currency kinds NONE 0, COIN 1 and CASH 2, where CostTypes copies the last two values.
 */
namespace VELROVIK
{
    public enum CurrencyTypes
    {
        /// <summary>
        /// none.
        /// </summary>
        NONE,

        COIN,

        CASH,
    }
}
