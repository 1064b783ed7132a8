/*
 * Cash-shop product table kinds, implicitly numbered NONE 0, NORMAL 1 and RECORD 2.
 */
namespace VELROVIK
{
    public enum CashShopProductTableTypes
    {
        NONE,
        NORMAL_PRODUCT_TYPE_TABLE,
        RECORD_PRODUCT_TYPE_TABLE,
    }
}
