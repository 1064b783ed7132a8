using System;
using VELROVIK;
using SyleRen.SharpZipLib;

namespace ShareLogic.GameLogic
{
    /// <summary>
    /// 一般ロジック
    /// </summary>
    public static class GeneralLogic
    {
        /// <summary>
        /// 減少する時間間隔とキャッシュ数から、その時間分を減少させるのに必要なキャッシュ数を算出する
        /// </summary>
        /// <param name="interval"></param>
        /// <param name="decreaseIntervalPerCash"></param>
        /// <returns></returns>
        public static int CalucateNeedCashWithIntervalPerCash(TimeSpan interval, TimeSpan decreaseIntervalPerCash)
        {
            return CalucateNeedCashWithIntervalPerCash(interval.TotalSeconds, decreaseIntervalPerCash);
        }

        /// <summary>
        /// 減少する時間間隔とキャッシュ数から、その時間分を減少させるのに必要なキャッシュ数を算出する
        /// </summary>
        /// <param name="interval"></param>
        /// <param name="decreaseIntervalPerCash"></param>
        /// <returns></returns>
        public static int CalucateNeedCashWithIntervalPerCash(double interval, TimeSpan decreaseIntervalPerCash)
        {
            return (int)Math.Ceiling(interval / decreaseIntervalPerCash.TotalSeconds);
        }

        /// <summary>
        /// キャッシュ数を消費した場合、どのくらい時間間隔が減少するかを算出する
        /// </summary>
        /// <param name="cash"></param>
        /// <param name="decreaseIntervalPerCash"></param>
        /// <returns></returns>
        public static TimeSpan DecalucateIntervalWithCash(int cash, TimeSpan decreaseIntervalPerCash)
        {
            return TimeSpan.FromSeconds(cash * decreaseIntervalPerCash.TotalSeconds);
        }

        /// <summary>
        /// ハウスクエスト外部報酬(キャラ経験値)を算出
        /// </summary>
        /// <param name="resourceItemRewardCharacterExp"></param>
        /// <param name="itemCount"></param>
        /// <param name="houseQuestWaitInterval"></param>
        /// <param name="houseQuestExternalCharacterExpPerSecond"></param>
        /// <param name="houseCorrection"></param>
        /// <returns></returns>
        public static int CalculateHouseQuestResourceItemRewardCharacterExp(int resourceItemRewardCharacterExp, int itemCount, TimeSpan houseQuestWaitInterval, double houseQuestExternalCharacterExpPerSecond, double houseCorrection)
        {
            return CalculateHouseQuestResourceItemRewardCharacterExp(resourceItemRewardCharacterExp, itemCount, (int)houseQuestWaitInterval.TotalSeconds, houseQuestExternalCharacterExpPerSecond, houseCorrection);
        }

        /// <summary>
        /// ハウスクエスト外部報酬(キャラ経験値)を算出
        /// </summary>
        /// <param name="resourceItemRewardCharacterExp"></param>
        /// <param name="itemCount"></param>
        /// <param name="houseQuestWaitIntervalSecond"></param>
        /// <param name="houseQuestExternalCharacterExpPerSecond"></param>
        /// <param name="houseCorrection"></param>
        /// <returns></returns>
        public static int CalculateHouseQuestResourceItemRewardCharacterExp(int resourceItemRewardCharacterExp, int itemCount, int houseQuestWaitIntervalSecond, double houseQuestExternalCharacterExpPerSecond, double houseCorrection)
        {
            //時間の補正値は使わない予定
            return (int)Math.Ceiling(resourceItemRewardCharacterExp * itemCount * houseCorrection);
        }

        /// <summary>
        /// ハウスクエスト外部報酬(ハウス経験値)を算出
        /// </summary>
        /// <param name="resourceItemRewardHouseExp"></param>
        /// <param name="itemCount"></param>
        /// <param name="houseQuestWaitInterval"></param>
        /// <param name="houseQuestExternalHouseExpPerSecond"></param>
        /// <param name="houseCorrection"></param>
        /// <returns></returns>
        public static int CalculateHouseQuestResourceItemRewardHouseExp(int resourceItemRewardHouseExp, int itemCount, TimeSpan houseQuestWaitInterval, double houseQuestExternalHouseExpPerSecond, double houseCorrection)
        {
            return CalculateHouseQuestResourceItemRewardHouseExp(resourceItemRewardHouseExp, itemCount, (int)houseQuestWaitInterval.TotalSeconds, houseQuestExternalHouseExpPerSecond, houseCorrection);
        }

        /// <summary>
        /// ハウスクエスト外部報酬(ハウス経験値)を算出
        /// </summary>
        /// <param name="resourceItemRewardHouseExp"></param>
        /// <param name="itemCount"></param>
        /// <param name="houseQuestWaitIntervalSecond"></param>
        /// <param name="houseQuestExternalHouseExpPerSecond"></param>
        /// <param name="houseCorrection"></param>
        /// <returns></returns>
        public static int CalculateHouseQuestResourceItemRewardHouseExp(int resourceItemRewardHouseExp, int itemCount, int houseQuestWaitIntervalSecond, double houseQuestExternalHouseExpPerSecond, double houseCorrection)
        {
            //時間の補正値は使わない予定
            return (int)Math.Ceiling(resourceItemRewardHouseExp * itemCount * houseCorrection);
        }

        /// <summary>
        /// ハウスクエスト外部報酬(所持お金)を算出
        /// </summary>
        /// <param name="resourceItemRewardCoin"></param>
        /// <param name="itemCount"></param>
        /// <param name="houseQuestWaitInterval"></param>
        /// <param name="houseQuestExternalCoinPerSecond"></param>
        /// <param name="houseCorrection"></param>
        /// <returns></returns>
        public static int CalculateHouseQuestResourceItemRewardCoin(int resourceItemRewardCoin, int itemCount, TimeSpan houseQuestWaitInterval, double houseQuestExternalCoinPerSecond, double houseCorrection)
        {
            return CalculateHouseQuestResourceItemRewardCoin(resourceItemRewardCoin, itemCount, (int)houseQuestWaitInterval.TotalSeconds, houseQuestExternalCoinPerSecond, houseCorrection);
        }

        /// <summary>
        /// ハウスクエスト外部報酬(所持お金)を算出
        /// </summary>
        /// <param name="resourceItemRewardCoin"></param>
        /// <param name="itemCount"></param>
        /// <param name="houseQuestWaitIntervalSecond"></param>
        /// <param name="houseQuestExternalCoinPerSecond"></param>
        /// <param name="houseCorrection"></param>
        /// <returns></returns>
        public static int CalculateHouseQuestResourceItemRewardCoin(int resourceItemRewardCoin, int itemCount, int houseQuestWaitIntervalSecond, double houseQuestExternalCoinPerSecond, double houseCorrection)
        {
            //時間の補正値は使わない予定
            return (int)Math.Ceiling(resourceItemRewardCoin * itemCount * houseCorrection);
        }

        /// <summary>
        /// レシートトークン文字列の暗号化
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string ReceiptTokenEncoder(string str)
        {
            return SharpZip.StringToStringZip(str);
        }

        /// <summary>
        /// レシートトークン文字列の復号化
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string ReceiptTokenAppleDecoder(string str)
        {
            return SharpZip.StringZipToString(str);
        }

        /// <summary>
        /// デザート経験値を計算
        /// </summary>
        /// <param name="exp"></param>
        /// <param name="percent"></param>
        /// <returns></returns>
        public static int CalculateDessertExp(int exp, int percent)
        {
            var rate = percent / 100.0;
            return (int)Math.Ceiling(exp * rate);
        }
    }
}
