/*
 * Sorts quest condition types by when their completion must be checked: continuously at run time,
 * only when the quest completes, or by accumulating achievement events. Types outside the listed
 * cases throw, so a condition type must be added to the switch before quests use it.
 */
using VELROVIK;

namespace ShareLogic.GameLogic
{
    /// <summary>
    /// クエストコンディションに関する補助ロジック
    /// </summary>
    public static class QuestConditionUtil
    {
        /// <summary>
        /// Check timings; NONE is never returned by GetCompleteConditionCheckType.
        /// </summary>
        public enum CompleteConditionCheckTypes
        {
            /// <summary>
            /// 指定なし
            /// </summary>
            NONE,

            /// <summary>
            /// 完了時にコンディションをみる必要がある(達成イベントを受け取るタイプ)
            /// </summary>
            EVENT_ACCUMULATE_TYPE ,
            
            /// <summary>
            /// 実行時(manager)でコンディションをみる必要がある
            /// </summary>
            RUN_TIME_CHECK_TYPE  ,

            /// <summary>
            /// 完了時にコンディションをみる必要がある(manager実行時はコンディションをみる必要がない)
            /// </summary>
            COMPLETE_TIME_CHECK_TYPE 
        }

        /// <summary>
        /// Each supported condition type maps to exactly one timing; stacked case labels share the
        /// return that follows them.
        /// </summary>
        public static CompleteConditionCheckTypes GetCompleteConditionCheckType(ConditionInfo.ConditionTypes conditionType)
        {
            switch(conditionType)
            {
                // RunTimeのみで充足する条件
                case ConditionInfo.ConditionTypes.ResourceItem:
                case ConditionInfo.ConditionTypes.KeyItem:
                case ConditionInfo.ConditionTypes.Rank:
                case ConditionInfo.ConditionTypes.CharacterLevel:
                case ConditionInfo.ConditionTypes.HouseExp:
                case ConditionInfo.ConditionTypes.HouseExpLevel:
                case ConditionInfo.ConditionTypes.CharacterClass:
                case ConditionInfo.ConditionTypes.ActiveEvent:
                case ConditionInfo.ConditionTypes.ActiveCharacterEvent:
                case ConditionInfo.ConditionTypes.ActiveTutorialQuest:
                case ConditionInfo.ConditionTypes.MainQuestProgress:
                case ConditionInfo.ConditionTypes.CharacterEquipment:
                case ConditionInfo.ConditionTypes.MainMemory:
                case ConditionInfo.ConditionTypes.TutorialQuestProgress:
                case ConditionInfo.ConditionTypes.MaxCharacterBaseParam:
                case ConditionInfo.ConditionTypes.MaxCharacterBaseParamFalse:
                case ConditionInfo.ConditionTypes.CharacterExp:
                case ConditionInfo.ConditionTypes.Coin:
                case ConditionInfo.ConditionTypes.EventQuestProgress:
                case ConditionInfo.ConditionTypes.CharacterQuestProgress:
                    // Twenty condition types share RUN_TIME_CHECK_TYPE; moving one to another
                    // group changes the timing every caller reads for it.
                    return CompleteConditionCheckTypes.RUN_TIME_CHECK_TYPE;

                // 完了時のみ条件を見る
                case ConditionInfo.ConditionTypes.NormalCooking:
                case ConditionInfo.ConditionTypes.CookingRecipe:
                case ConditionInfo.ConditionTypes.SpecialCooking:
                    // The three cooking conditions are judged only at completion, so the manager
                    // does not check them while the quest runs.
                    return CompleteConditionCheckTypes.COMPLETE_TIME_CHECK_TYPE;

                // The two furniture placement conditions are the only types mapped to
                // EVENT_ACCUMULATE_TYPE.
                case ConditionInfo.ConditionTypes.HousePlacedFurniture:
                case ConditionInfo.ConditionTypes.PlacedFurniture:
                    return CompleteConditionCheckTypes.EVENT_ACCUMULATE_TYPE;

                default:
                    // Any other value throws with the type in the message instead of defaulting to
                    // NONE.
                    throw new ShareLogicInvalidOperationException(string.Format("GetCompleteConditionCheckType, unsupport condition type : {0}", conditionType));
            }
        }
    }
}
