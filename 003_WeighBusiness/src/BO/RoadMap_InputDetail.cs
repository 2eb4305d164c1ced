/*
 * Holds one input material line of a road map, mapped to the table named "InputDetail". It
 * implements INotifyPropertyChanged for four quantity properties. The identity, goods, routing and
 * shift fields match columns that CreateRoadMap_InputDetailTable adds. The quantities, IsBatch and
 * AllowDisplay are not among the fields that creator adds itself. Only InputNum, TotalNum, Copies
 * and IntakeNum notify. Every other setter stores silently, so a binding on those values does not
 * refresh when code changes them.
 */
using System.Data.SqlClient;
using System.ComponentModel;

using WeighBusiness.BO;

namespace WeighBusiness.BO
{
	public class RoadMap_InputDetail : Base, INotifyPropertyChanged
	{
		public override string TableName
		{
			get
			{
				return "InputDetail";
			}
		}
		
		private long detail_ID;
		/// <summary>
		/// 主键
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
		/// Goods_ID is nullable here but NOT NULL in the table, so it must be set before a row is
		/// saved.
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
		/// RowVersion is a string here, matching the Varchar(100) column in
		/// CreateRoadMap_InputDetailTable.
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
		/// The setter raises PropertyChanged on every assignment, even when the value has not
		/// changed. The null check skips the call when no handler is attached.
		/// </summary>
		private decimal? mInputNum;
		/// <summary>
		/// 进入数量
		/// </summary>
		public decimal? InputNum
		{
			get
			{
				return mInputNum;
			}
			set
			{
				mInputNum = value;
				if (this.PropertyChanged != null)
				{
					// The event name is a string literal, so it must be kept equal to the property
					// name if the property is renamed, or bindings stop refreshing.
					PropertyChanged(this, new PropertyChangedEventArgs("InputNum"));
			  	}
			}
		}
		
		/// <summary>
		/// StandardNum does not notify, so a bound view will not see later changes made to it in
		/// code.
		/// </summary>
		private decimal? standardNum;
		/// <summary>
		/// 标准用量
		/// </summary>
		public decimal? StandardNum
		{
			get
			{
				return standardNum;
			}
			set
			{
				standardNum = value;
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
		
		private decimal? mTotalNum;
		/// <summary>
		/// 总数
		/// </summary>
		public decimal? TotalNum
		{
			get
			{
				return mTotalNum;
			}
			set
			{
				mTotalNum = value;
				if (this.PropertyChanged != null)
				{
					PropertyChanged(this, new PropertyChangedEventArgs("TotalNum"));
			  	}
			}
		}
		
		private decimal? mCopies;
		/// <summary>
		/// 份数
		/// </summary>
		public decimal? Copies
		{
			get
			{
				return mCopies;
			}
			set
			{
				mCopies = value;
				if (this.PropertyChanged != null)
				{
					PropertyChanged(this, new PropertyChangedEventArgs("Copies"));
			  	}
			}
		}
		
		/// <summary>
		/// IsBatch raises no change notification, unlike the quantity properties around it.
		/// </summary>
		private bool mIsBatch;
		/// <summary>
		/// 是否批量输入 默认为 False true批量录入
		/// </summary>
		public bool IsBatch
		{
			get
			{
				return mIsBatch;
			}
			set
			{
				mIsBatch = value;
			}
		}
		
		private decimal? mIntakeNum;
		/// <summary>
		/// 投入数量
		/// </summary>
		public decimal? IntakeNum
		{
			get
			{
				return mIntakeNum;
			}
			set
			{
				mIntakeNum = value;
				if (this.PropertyChanged != null)
				{
					PropertyChanged(this, new PropertyChangedEventArgs("IntakeNum"));
			  	}
			}
		}
		
		/// <summary>
		/// Because AllowDisplay is nullable, null is a third state separate from true and false.
		/// </summary>
		private bool? mAllowDisplay;
		/// <summary>
		/// 可适用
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

		/// <summary>
		/// Handlers run synchronously inside the raising setter, after the backing field already
		/// holds the new value.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;
	}
}
