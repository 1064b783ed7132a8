/*
 * Costume item get-root kinds, numbered NONE 0, NO_CHARGE 1 and CHARGE 2.
 */
namespace VELROVIK
{
    public enum CostumeItemGetRootTypes
    {
        NONE,

        NO_CHARGE,

        CHARGE,
    }
}
