/*
 * Costume item kinds, implicitly numbered from NONE as 0 to WEAPON as 6.
 */
namespace VELROVIK
{
    public enum CostumeItemTypes
    {
        NONE = 0,
        DRESS,
        FACE,
        GLASSES,
        HAIR,
        HAT,
        WEAPON,
    }
}
