/*
 * Contract for a record that carries an ERP id, a name, a nullable weight and a row version.
 */
using WeighBusiness.Utils;

namespace WeighBusiness.BO
{
    public interface INameWeight
    {
        long? ERP_ID {get;set; }
        string Name { get; set; }
        decimal? Weight { get; set; }

        int? RowVersion { get; set; }

    }
}
