// 로컬 DB 의 글자 값을 클라이언트 타입으로 바꾼다.
public static class TypeFactory
{
	// costtype 열: "coin" / "cash"
	public static CostType GetCostType(string arg_Type)
	{
		switch (arg_Type)
		{
		case "coin":
			return CostType.COIN;
		case "cash":
			return CostType.CASH;
		}
		return CostType.NONE;
	}
}
