/// <summary>
/// Cost currency. COIN and CASH are bits: a set sold for both is COIN | CASH.
/// </summary>
public enum CostType
{
	NONE = 0,
	COIN = 2,
	CASH = 1,
}

/// <summary>
/// Store / inventory tabs.
/// </summary>
public enum Category
{
	HOUSE,
	FACTORY,
	DECO,
	TILE,
	THEME,
}

/// <summary>
/// Kinds of things kept in the inventory.
/// </summary>
public enum ItemCategory
{
	HOUSE,
	FACTORY,
	DECO,
	TILE,
	CONSUMABLE,
	TILESET,
}

/// <summary>
/// Cash shop tabs, in tab order.
/// </summary>
public enum CashCategory
{
	STAR,
	COIN,
	COUPON,
	EVENT,
}

/// <summary>
/// Visual effects; the lower-case name is the type column of the VfxList table.
/// </summary>
public enum VFXType
{
	BUILDING_PURCHASE,
	DESIRE_COMPLETE,
	MAND_LEVELUP,
	MAND_NEW,
	MAND_PURCHASE,
	QUEST_COMPLETE,
	TOWNHALL_LEVELUP,
	USER_LEVELUP,
}

/// <summary>
/// State of a building on the map.
/// </summary>
public enum HouseState
{
	NORMAL,
	GROWING_UP,
	SEARCHING_GROUND,
}
