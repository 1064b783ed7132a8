/*
 * Character genders have no zero member, so default(CharacterGender) matches no named value.
 */
namespace VELROVIK
{
    public enum CharacterGender
    {
        FEMALE = 1,
        MALE   = 2,
    }
}
