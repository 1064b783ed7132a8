/*
 * Bit flags for no-charge costume kinds that can be combined; for example, BASIC | SELL gives 5.
 */
namespace VELROVIK
{
    [System.Flags]
    public enum CostumeItemNoChargeTypes
    {
        NONE   = 0    ,
        BASIC  = 1 << 0,
        REWARD = 1 << 1,
        SELL   = 1 << 2,
    }

}
