/*
 * Column types the library can emit, each a distinct power of two, with zero left free to mean
 * unassigned.
 */
namespace FireBirdUtil.DataTypes
{
    public enum FBType : int
    {
        Integer = 1,
        SmallInt = 2,
        Float = 4,
        Double = 8,
        Numeric = 16,
        Decimal = 32,
        Date = 64,
        Time = 128,
        Timestamp = 256,
        Char = 512,
        Varchar = 1024,
        Boolean = 2048,
        Blob = 4096,
        BigInt = 8192,
    }
}
