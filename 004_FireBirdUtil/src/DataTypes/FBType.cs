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
        FInt64 = 8192,

        // 同一类型的其他名字
        INTEGER = Integer,
        Int32 = Integer,
        /// <summary>
        /// 按Int32读取（(int)row[i]），所以是Integer
        /// </summary>
        TypeSmallInt = Integer,
        SMALLINT = SmallInt,
        TypeVarChar = Varchar,
        NVARCHAR = Varchar,
        FString = Varchar,
        TypeDecimal = Decimal,
        DECIMAL = Decimal,
        FDecimal = Decimal,
        TypeDateTime = Timestamp,
        FDateTime = Timestamp,
        TIMESTAMP = Timestamp,
        DATE = Date,
        TypeBoolean = Boolean,
        BOOLEAN = Boolean,
        FBool = Boolean,
    }
}
