/*
 * Entity for the T_U table whose first six properties match the columns CreateUserTable declares;
 * OffLine is an additional boolean.
 */
namespace WeighBusiness.BO
{
    public class User : Base
    {
        public override string TableName
        {
            get { return "T_U"; }
        }

        public string ERP_User_Name { get; set; }

        public string ERP_User_Password { get; set; }

        public long ERP_User_ID { get; set; }

        public bool IsDomainManager { get; set; }

        public string UrlPath { get; set; }

        public bool IsAdmin { get; set; }

        public bool OffLine { get; set; }
    }
}
