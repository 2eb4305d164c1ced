/*
 * Holds one team output detail for the "ProductTeamOutDetail" table. It has a team ID, a goods ID
 * and its own DetailID, spelled without the underscore the road-map classes use. All three are
 * non-nullable longs that read 0 until set.
 */
using System.Data.SqlClient;

using WeighBusiness.BO;

namespace WeighBusiness.BO
{
	public class ProductTeamOutDetail : Base
	{
		public override string TableName
		{
			get
			{
				return "ProductTeamOutDetail";
			}
		}
		
		private long productTeam_ID;

		public long ProductTeam_ID
		{
			get
			{
				return productTeam_ID;
			}
			set
			{
				productTeam_ID = value;
			}
		}
	
		private long goods_ID;

		public long Goods_ID
		{
			get
			{
				return goods_ID;
			}
			set
			{
				goods_ID = value;
			}
		}
	
		private long detailID;

		public long DetailID
		{
			get
			{
				return detailID;
			}
			set
			{
				detailID = value;
			}
		}
	}
}
