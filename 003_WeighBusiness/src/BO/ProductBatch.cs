/*
 * Holds a production batch for the "ProductBatch" table: its ID, its batch text, an int row
 * version, a bill date and a ProductPlan_ID. None of these values is nullable, so unset ones read
 * as 0, null for the string, or DateTime.MinValue for the date.
 */
using System;
using System.Data.SqlClient;

using WeighBusiness.BO;

namespace WeighBusiness.BO
{
	public class ProductBatch : Base
	{
		public override string TableName
		{
			get
			{
				return "ProductBatch";
			}
		}
		
		private long batch_ID;

		public long Batch_ID
		{
			get
			{
				return batch_ID;
			}
			set
			{
				batch_ID = value;
			}
		}
	
		private string batch;

		public string Batch
		{
			get
			{
				return batch;
			}
			set
			{
				batch = value;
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
	
		private System.DateTime billDate;

		public System.DateTime BillDate
		{
			get
			{
				return billDate;
			}
			set
			{
				billDate = value;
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
	}
}
