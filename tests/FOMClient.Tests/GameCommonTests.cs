/*
 * Unit tests for shared game helpers: reward strings parsed into typed entries and formatted back,
 * enum-to-enum mappings, inequality sign strings, and nickname, town name, token and factory id
 * validators. Each test calls static helpers directly, with no engine or server.
 */
using System.IO;
using VELROVIK;
using Xunit;

namespace FOMClient.Tests
{
	public class GameCommonTests
	{
		[Fact]
		public void RewardStringsParseAndFormatBack()
		{
			// Each entry is a type name with its arguments in parentheses, and entries are
			// separated by commas.
			var list = RewardBaseInfo.Parser<RewardBaseInfo>.ParseList("Coin(100),Resource(3,5),House(7)");
			Assert.Equal(3, list.Count);
			Assert.Equal((RewardTypes.CURRENCY, (int)CurrencyTypes.COIN, 100), (list[0].RewardType, list[0].RewardId, list[0].RewardCount));
			// "House(7)" gives no count, yet the entry comes out with count 1.
			Assert.Equal((RewardTypes.HOUSE_INVENTORY, 7, 1), (list[2].RewardType, list[2].RewardId, list[2].RewardCount));
			// Formatting the parsed list gives back the exact input, so House keeps its
			// one-argument form.
			Assert.Equal("Coin(100),Resource(3,5),House(7)", RewardBaseInfo.Parser<RewardBaseInfo>.ToString(list));

			// ":null" parses to an empty list, not to an error.
			Assert.Empty(RewardBaseInfo.Parser<RewardBaseInfo>.ParseList(":null"));
			// An unknown type name throws InvalidDataException instead of giving an empty entry.
			Assert.Throws<InvalidDataException>(() => RewardBaseInfo.Parser<RewardBaseInfo>.Parse("Gem(3)"));
		}

		[Fact]
		public void EnumConversionsMapAndRejectUnsupportedTypes()
		{
			Assert.Equal(RewardTypes.DECO_INVENTORY, CustomEnumFunction.ItemTypeToRewardType(ItemTypes.DECO));
			Assert.Equal(StorageTypes.HOUSE_MAP_STORAGE, CustomEnumFunction.RewardTypeToStorageType(RewardTypes.HOUSE_EXP));
			Assert.Equal(ErrorNumbers.TIMEOUT, CustomEnumFunction.WebErrorToErrorNumbes(System.Net.WebExceptionStatus.Timeout));
			// 999 is cast outside the defined item types to reach the rejecting branch.
			Assert.Throws<InvalidDataException>(() => CustomEnumFunction.ItemTypeToRewardType((ItemTypes)999));
		}

		[Fact]
		public void InequalitySignsConvertBothWays()
		{
			Assert.Equal(InequalitySignUtil.SignTypes.OVER_OR_EQUAL_THAN_RIGHT_VALUE, InequalitySignUtil.ConvertSignStringToEnum(">="));
			// The characters are reversed here, so nothing matches and NONE comes back.
			Assert.Equal(InequalitySignUtil.SignTypes.NONE, InequalitySignUtil.ConvertSignStringToEnum("=<"));
			Assert.Equal("<=", InequalitySignUtil.ConvertEnumToSignString(InequalitySignUtil.SignTypes.LESS_OR_EQUAL_THEN_RIGHT_VALUE));
			// the range type has no sign string
			Assert.Equal("", InequalitySignUtil.ConvertEnumToSignString(InequalitySignUtil.SignTypes.RANGE_FROM_STANDARD_VALUE));
		}

		[Fact]
		public void ValidatorsRejectWhatTheyCheckFor()
		{
			// A token of 41 characters is rejected.
			Assert.False(GlobalValidator.IsValidUserToken(new string('t', 41)));
			Assert.False(GlobalValidator.IsValidBasicFactoryId(5));
			Assert.Equal(GlobalValidator.NickNameValidator.ValidateState.EXIST_SPECIAL_CHARACTER, GlobalValidator.NickNameValidator.ValidNickName("mo!mo"));
			Assert.Equal(GlobalValidator.NickNameValidator.ValidateState.SUCCESS, GlobalValidator.NickNameValidator.ValidNickName("momo"));
			// A town name with a space gets its own state, apart from special characters.
			Assert.Equal(GlobalValidator.TownNameValidator.ValidateState.EXIST_WHITE_SPACE, GlobalValidator.TownNameValidator.ValidTownName("my town"));
		}
	}
}
