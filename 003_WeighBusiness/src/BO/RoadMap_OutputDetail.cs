/*
 * Holds one output goods line of a road map, mapped to the table named "OutDetail". Its goods,
 * shift, routing and string row-version fields match the columns CreateRoadMap_OutputDetailTable
 * adds. The remaining values are not among that creator's own fields: a unit ratio, the completed,
 * produced, surplus, material and weighed quantities, and a display flag. CompleteNum, ProductNum,
 * SurplusNum and WeightNum raise PropertyChanged. MaterialNumber, UnitPrecent and every other
 * property store without notifying.
 */
using System.Data.SqlClient;
using System.ComponentModel;

using WeighBusiness.BO;

namespace WeighBusiness.BO
{
	public class RoadMap_OutputDetail : Base, INotifyPropertyChanged
	{
		public override string TableName
		{
			get
			{
				return "OutDetail";
			}
		}
		
		private long detail_ID;
		/// <summary>
		/// ID
		/// </summary>
		public long Detail_ID
		{
			get
			{
				return detail_ID;
			}
			set
			{
				detail_ID = value;
			}
		}
	
		/// <summary>
		/// Goods_ID is nullable here but its column is NOT NULL, so it needs a value before the row
		/// is saved.
		/// </summary>
		private long? goods_ID;
		/// <summary>
		/// 物料ID
		/// </summary>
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
	
		private string goods_Name;
		/// <summary>
		/// 物料名称
		/// </summary>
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
	
		private string goods_Code;
		/// <summary>
		/// 物料编码
		/// </summary>
		public string Goods_Code
		{
			get
			{
				return goods_Code;
			}
			set
			{
				goods_Code = value;
			}
		}
	
		private string roadMap_Name;
		/// <summary>
		/// 线路名称
		/// </summary>
		public string RoadMap_Name
		{
			get
			{
				return roadMap_Name;
			}
			set
			{
				roadMap_Name = value;
			}
		}
		
		/// <summary>
		/// ProductShift_ID and ProductShift_Name are set independently, and nothing here checks
		/// that the name belongs to the ID.
		/// </summary>
		private long? productShift_ID;
		/// <summary>
		/// 班组ID
		/// </summary>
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
	
		private string productShift_Name;
		/// <summary>
		/// 班组名称
		/// </summary>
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
		
		private long? roadMap_ID;

		public long? RoadMap_ID
		{
			get
			{
				return roadMap_ID;
			}
			set
			{
				roadMap_ID = value;
			}
		}
	
		/// <summary>
		/// RowVersion is a string here, matching its Varchar(100) column.
		/// </summary>
		private string rowVersion;

		public string RowVersion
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
		
		private long? routing_ID;
		/// <summary>
		/// 工艺ID
		/// </summary>
		public long? Routing_ID
		{
			get
			{
				return routing_ID;
			}
			set
			{
				routing_ID = value;
			}
		}
		
		/// <summary>
		/// UnitPrecent is a nullable ratio with no change notification, so bound views miss changes
		/// made to it in code.
		/// </summary>
		private decimal? unitPrecent;
		/// <summary>
		/// 单位换算比率
		/// </summary>
		public decimal? UnitPrecent
		{
			get
			{
				return unitPrecent;
			}
			set
			{
				unitPrecent = value;
			}
		}
		
		/// <summary>
		/// Each notifying setter stores the value first. It then raises PropertyChanged if any
		/// handler is attached, even when the value has not changed.
		/// </summary>
		private decimal? mCompleteNum;
		/// <summary>
		/// 完成数量
		/// </summary>
		public decimal? CompleteNum
		{
			get
			{
				return mCompleteNum;
			}
			set
			{
				mCompleteNum = value;
				if (this.PropertyChanged != null)
				{
					// This literal must match the property name exactly, or bindings to
					// CompleteNum will not refresh.
					PropertyChanged(this, new PropertyChangedEventArgs("CompleteNum"));
			  	}
			}
		}
		
		private decimal? mProductNum;
		/// <summary>
		/// 生产数量
		/// </summary>
		public decimal? ProductNum
		{
			get
			{
				return mProductNum;
			}
			set
			{
				mProductNum = value;
				if (this.PropertyChanged != null)
				{
					PropertyChanged(this, new PropertyChangedEventArgs("ProductNum"));
			  	}
			}
		}
		
		private decimal? mSurplusNum;
		/// <summary>
		/// 剩余用量
		/// </summary>
		public decimal? SurplusNum
		{
			get
			{
				return mSurplusNum;
			}
			set
			{
				mSurplusNum = value;
				if (this.PropertyChanged != null)
				{
					PropertyChanged(this, new PropertyChangedEventArgs("SurplusNum"));
			  	}
			}
		}
		

		/// <summary>
		/// Where the event is declared has no effect; only setters that raise it explicitly notify
		/// subscribers.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// MaterialNumber does not raise PropertyChanged, unlike WeightNum just below it.
		/// </summary>
		private decimal? mMaterialNumber;
		/// <summary>
		/// 材料数量
		/// </summary>
		public decimal? MaterialNumber
		{
			get
			{
				return mMaterialNumber;
			}
			set
			{
				mMaterialNumber = value;
			}
		}
		private decimal? mWeightNum;
		/// <summary>
		/// 用称重量
		/// </summary>
		public decimal? WeightNum
		{
			get
			{
				return mWeightNum;
			}
			set
			{
				mWeightNum = value;
				if (this.PropertyChanged != null)
				{
					PropertyChanged(this, new PropertyChangedEventArgs("WeightNum"));
			  	}
			}
		}
		/// <summary>
		/// Nullable, so null is a third state alongside true and false.
		/// </summary>
		private bool? mAllowDisplay;
		/// <summary>
		/// 可显示
		/// </summary>
		public bool? AllowDisplay
		{
			get
			{
				return mAllowDisplay;
			}
			set
			{
				mAllowDisplay = value;
			}
		}
	}
}
