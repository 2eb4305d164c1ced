namespace WeighBusiness.BO
{
    /// <summary>
    /// 小推车投入方式
    /// </summary>
    public enum InputStyle
    {
        /// <summary>
        /// Values start at 1, so default(InputStyle), which is 0, matches no named member.
        /// </summary>
        料包 = 1,
        直接 = 2
    }
}
