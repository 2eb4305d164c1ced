namespace WeighBusiness.Utils
{
    /// <summary>
    /// 腿型
    /// </summary>
    public enum LegType
    {
        /// <summary>
        /// The value 0 makes 前腿 the default for an unset LegType.
        /// </summary>
        前腿 = 0,
        后腿 = 1
    }
}
