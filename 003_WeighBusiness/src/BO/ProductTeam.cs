/*
 * Holds a production team for the "ProductTeam" table. It exposes the table name and two field
 * names as public constants alongside the ordinary get/set properties. Employee_ID is nullable;
 * the other values read 0 or null until set.
 */
using System.Data.SqlClient;

using WeighBusiness.BO;

namespace WeighBusiness.BO
{
	public class ProductTeam : Base
	{
		/// <summary>
		/// TableName returns this constant, so the two always agree.
		/// </summary>
		public const string cTableName = "ProductTeam";
		/// <summary>
		/// nameof produces "Employee_ID" and "ProduceType", so renaming either property updates
		/// these field-name constants along with it.
		/// </summary>
		public const string cFN_Employee_ID = nameof(Employee_ID);
		public const string cFN_ProduceType = nameof(ProduceType);

		public override string TableName
		{
			get
			{
				return cTableName;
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
	
		private string produceType;

		public string ProduceType
		{
			get
			{
				return produceType;
			}
			set
			{
				produceType = value;
			}
		}
		
		private long? employee_ID;

		public long? Employee_ID
		{
			get
			{
				return employee_ID;
			}
			set
			{
				employee_ID = value;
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
