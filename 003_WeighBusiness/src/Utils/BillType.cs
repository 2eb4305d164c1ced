/*
 * Holds short bill-type codes, where Weigh is code 1.
 */
namespace WeighBusiness.Utils
{
    public static class BillType
    {
        #region const define

        public const short Weigh = 1;
        
        #endregion const define

    }
}
