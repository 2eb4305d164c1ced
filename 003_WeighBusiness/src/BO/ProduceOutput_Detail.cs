/*
 * Holds one detail row for the table named "Output_Detail". It has a non-nullable ProduceOutput_ID
 * that reads 0 until set, an optional Goods_ID, and a nullable decimal quantity, MainNumber.
 */
using System.Data.SqlClient;

using WeighBusiness.BO;

namespace WeighBusiness.BO
{
	public class ProduceOutput_Detail : Base
	{
		public override string TableName
		{
			get
			{
				return "Output_Detail";
			}
		}
		
		private long produceOutput_ID;

		public long ProduceOutput_ID
		{
			get
			{
				return produceOutput_ID;
			}
			set
			{
				produceOutput_ID = value;
			}
		}
	
		private long? goods_ID;

		public long? Goods_ID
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
		
		private decimal? mainNumber;

		public decimal? MainNumber
		{
			get
			{
				return mainNumber;
			}
			set
			{
				mainNumber = value;
			}
		}
	}
}
