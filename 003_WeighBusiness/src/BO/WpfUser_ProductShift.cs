/*
 * An internal class with only an empty constructor and no members.
 */
namespace WeighBusiness.BO
{
    class WpfUser_ProductShift
    {
        public WpfUser_ProductShift()
        {
        }
    }
}
