namespace WeighBusiness.Utils
{
    /// <summary>
    /// 小推车投料方式
    /// </summary>
    public enum InputType
    {
        /// <summary>
        /// Unlike InputStyle, values start at 0, so default(InputType) is 配料.
        /// </summary>
        配料 = 0,
        非配料 = 1
    }
}
