/*
 * Device platform kinds, numbered NONE 0, IOS 1 and ANDROID 2.
 */
namespace VELROVIK
{
    public enum DeviceTypes
    {
        NONE,
        IOS,
        ANDROID,
    }
}
