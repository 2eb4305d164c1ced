/*
 * Holds a production shift for the "ProductShift" table: its ID, its name and a WpfUser_ID. Here
 * the ID is a non-nullable long, while PSInfo and the road-map detail classes hold ProductShift_ID
 * as long?.
 */
using System.Data.SqlClient;

using WeighBusiness.BO;

namespace WeighBusiness.BO
{
	public class ProductShift: Base
	{
		public override string TableName
		{
			get
			{
				return "ProductShift";
			}

		}
		
		private long wpfUser_ID;

		public long WpfUser_ID
		{
			get
			{
				return wpfUser_ID;
			}
			set
			{
				wpfUser_ID = value;
			}
		}
	
		private long productShift_ID;

		public long ProductShift_ID
		{
			get
			{
				return productShift_ID;
			}
			set
			{
				productShift_ID = value;
			}
		}
	
		private string productShift_Name;

		public string ProductShift_Name
		{
			get
			{
				return productShift_Name;
			}
			set
			{
				productShift_Name = value;
			}
		}
	}
}
