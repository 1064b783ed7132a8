/*
 * Names the kinds of condition a quest can check: items, ranks, character and house levels,
 * events, quest progress, cooking and placed furniture.
 */
namespace ShareLogic.GameLogic
{
    /// <summary>
    /// クエストコンディション情報
    /// </summary>
    public class ConditionInfo
    {
        public enum ConditionTypes
        {
            /// <summary>
            /// Later members take 1, 2, 3 and so on in order, so inserting one in the middle of the
            /// list renumbers every member after it.
            /// </summary>
            None = 0,
            ResourceItem,
            KeyItem,
            Rank,
            CharacterLevel,
            HouseExp,
            HouseExpLevel,
            CharacterClass,
            ActiveEvent,
            ActiveCharacterEvent,
            ActiveTutorialQuest,
            MainQuestProgress,
            CharacterEquipment,
            MainMemory,
            TutorialQuestProgress,
            MaxCharacterBaseParam,
            MaxCharacterBaseParamFalse,
            CharacterExp,
            Coin,
            EventQuestProgress,
            CharacterQuestProgress,
            NormalCooking,
            CookingRecipe,
            SpecialCooking,
            HousePlacedFurniture,
            PlacedFurniture,
        }
    }
}
