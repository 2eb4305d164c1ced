/*
 * Enumerates weighing kinds: Input is 0, Output is 1, InStore is 2.
 */
namespace WeighBusiness.Utils
{
    public enum WeightType
    {
        Input = 0,
        Output = 1,
        InStore = 2
    }
}
