/*
 * Holds a production plan for the "ProductPlan" table: an ID, a plan date and an int row version.
 * ProductBatch carries a field of the same name, ProductPlan_ID. An unset PlanDate reads as
 * DateTime.MinValue.
 */
using System;
using System.Data.SqlClient;

using WeighBusiness.BO;

namespace WeighBusiness.BO
{
	public class ProductPlan : Base
	{
		public override string TableName
		{
			get
			{
				return "ProductPlan";
			}
		}
		
		private long productPlan_ID;

		public long ProductPlan_ID
		{
			get
			{
				return productPlan_ID;
			}
			set
			{
				productPlan_ID = value;
			}
		}
	
		private System.DateTime planDate;

		public System.DateTime PlanDate
		{
			get
			{
				return planDate;
			}
			set
			{
				planDate = value;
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
