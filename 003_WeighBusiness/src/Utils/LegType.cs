namespace WeighBusiness.Utils
{
    /// <summary>
    /// 腿型
    /// </summary>
    public enum LegType
    {
        // 旧/新 are other names of 前腿/后腿. Declared first, they leave ToString() of 0 as 前腿, the
        // text that UnfinishedBatchBL stores and reads back as 旧.
        旧 = 0,
        新 = 1,
        /// <summary>
        /// The value 0 makes 前腿 the default for an unset LegType.
        /// </summary>
        前腿 = 0,
        后腿 = 1
    }
}
