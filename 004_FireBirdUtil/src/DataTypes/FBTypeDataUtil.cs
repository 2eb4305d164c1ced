/*
 * Exposes one shared decimal upper limit as a read-only static value.
 */
namespace FireBirdUtil.DataTypes
{
    public static class FBTypeDataUtil
    {
        public static readonly decimal DecimalMaxValue = 9223372036854M;
    }
}
