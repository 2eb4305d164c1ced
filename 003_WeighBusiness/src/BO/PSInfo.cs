/*
 * Holds data for the table named by TableName, "PSInfo". It pairs a nullable ProductShift_ID with
 * three text settings, TareSet, BillSet and WindowSet, plus nullable store, goods-in-store and
 * row-version values. Each property only reads or writes its backing field, with no checks.
 */
using System.Data.SqlClient;

using WeighBusiness.BO;

namespace WeighBusiness.BO
{
	public class PSInfo : Base
	{
		public override string TableName
		{
			get
			{
				return "PSInfo";
			}
		}
		
		private long? productShift_ID;

		public long? ProductShift_ID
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
	
		private string tareSet;

		public string TareSet
		{
			get
			{
				return tareSet;
			}
			set
			{
				tareSet = value;
			}
		}
	
		private string billSet;

		public string BillSet
		{
			get
			{
				return billSet;
			}
			set
			{
				billSet = value;
			}
		}
	
		private string windowSet;

		public string WindowSet
		{
			get
			{
				return windowSet;
			}
			set
			{
				windowSet = value;
			}
		}
		
		private long? store_ID;

		public long? Store_ID
		{
			get
			{
				return store_ID;
			}
			set
			{
				store_ID = value;
			}
		}
		
		/// <summary>
		/// Here RowVersion is a nullable int, while the road-map detail classes hold it as a
		/// string.
		/// </summary>
		private int? rowVersion;

		public int? RowVersion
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
		
		private long? goodsInStore_ID;

		public long? GoodsInStore_ID
		{
			get
			{
				return goodsInStore_ID;
			}
			set
			{
				goodsInStore_ID = value;
			}
		}
	}
}
