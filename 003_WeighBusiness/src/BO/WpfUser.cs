/*
 * Entity for the WpfUser table. Its properties match the columns CreateEmployeeTable declares,
 * except IsAdmin, which has no property here, and Department_ID and Employee_ID are nullable in
 * both.
 */
namespace WeighBusiness.BO
{
    public class WpfUser : Base
    {
        public override string TableName
        {
            get { return "WpfUser"; }
        }

        public long WpfUser_ID { get; set; }

        public string Employee_Code { get; set; }

        public string WpfUser_Name { get; set; }

        public long? Department_ID { get; set; }

        public long? Employee_ID { get; set; }

        public string RowVersion { get; set; }
    }
}
