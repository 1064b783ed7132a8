/*
 * Costume sell states, with implicit values from NONE as 0 through EVENT as 4.
 */
namespace VELROVIK
{
    public enum CostumeItemSellStates
    {
        NONE = 0,

        NEW,

        HOT,

        SALE,

        EVENT,
    }
}
