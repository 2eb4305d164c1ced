/*
 * Holds one goods line of a product catalog, mapped to the table named "Catalog_Detail" rather
 * than to the class name. Each line carries its own CatalogDetail_ID and the ProductCatalog_ID
 * shared with ProductCatalog. It also holds the goods ID, name and spec, plus unit-conversion
 * data. Every property passes straight through to its field.
 */
using System.Data.SqlClient;

using WeighBusiness.BO;

namespace WeighBusiness.BO
{
	public class ProductCatalog_Detail : Base
	{
		public override string TableName
		{
			get
			{
				return "Catalog_Detail";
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
	
		private long catalogDetail_ID;

		public long CatalogDetail_ID
		{
			get
			{
				return catalogDetail_ID;
			}
			set
			{
				catalogDetail_ID = value;
			}
		}
	
		private string goods_Name;

		public string Goods_Name
		{
			get
			{
				return goods_Name;
			}
			set
			{
				goods_Name = value;
			}
		}
	
		private string goods_Spec;

		public string Goods_Spec
		{
			get
			{
				return goods_Spec;
			}
			set
			{
				goods_Spec = value;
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
	
		/// <summary>
		/// UnitConvertDirection is free text, and nothing in this class limits its values or ties
		/// them to the two ratios below.
		/// </summary>
		private string unitConvertDirection;

		public string UnitConvertDirection
		{
			get
			{
				return unitConvertDirection;
			}
			set
			{
				unitConvertDirection = value;
			}
		}
		
		/// <summary>
		/// Both ratios are nullable, so a line can exist with no conversion set.
		/// </summary>
		private decimal? mainUnitRatio;

		public decimal? MainUnitRatio
		{
			get
			{
				return mainUnitRatio;
			}
			set
			{
				mainUnitRatio = value;
			}
		}
		
		private decimal? secondUnitRatio;

		public decimal? SecondUnitRatio
		{
			get
			{
				return secondUnitRatio;
			}
			set
			{
				secondUnitRatio = value;
			}
		}
	}
}
