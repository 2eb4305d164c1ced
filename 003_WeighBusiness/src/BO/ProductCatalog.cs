/*
 * Holds a product catalog entry for the "ProductCatalog" table: an ID, a name and an int row
 * version. All are plain get/set with no validation. ProductCatalog_Detail carries a field of the
 * same name, ProductCatalog_ID.
 */
using System.Data.SqlClient;

using WeighBusiness.BO;

namespace WeighBusiness.BO
{
	public class ProductCatalog : Base
	{
		public override string TableName
		{
			get
			{
				return "ProductCatalog";
			}
		}
		
		private long productCatalog_ID;

		public long ProductCatalog_ID
		{
			get
			{
				return productCatalog_ID;
			}
			set
			{
				productCatalog_ID = value;
			}
		}
	
		private string name;

		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}
		
		private int rowVersion;

		public int RowVersion
		{
			get
			{
				return rowVersion;
			}
			set
			{
				rowVersion = value;
			}
		}
	
	}
}
