/*
 * Holds one catalog-detail row joined with its goods, as read back by
 * ProductCatalogBL.GetProductCatalogDetails, and carries a selection flag for display. Every
 * property is a plain field-backed value except IsSelected, which raises PropertyChanged when set.
 * Observers therefore see selection changes but not changes to any other property.
 * UpdateProductCatalogDetails reads ProductCatalog_ID and Goods_ID from these objects to rebuild
 * the saved selection.
 */
using System.ComponentModel;
using WeighBusiness.Utils.SqlUtils;

namespace WeighBusiness.BL
{
    /// <summary>
    /// 产品目录和商品档案之间的联系对象
    /// </summary>
    public class ProCataGoods: INotifyPropertyChanged{
        private long productCatalog_ID;
        /// <summary>
        /// 产品目录的ID
        /// </summary>
        public long ProductCatalog_ID
        {
            get { return productCatalog_ID; }
            set { productCatalog_ID = value; }
        }
        private long catalogDetail_ID;
        /// <summary>
        /// 产品目录详细的ID
        /// </summary>
        public long CatalogDetail_ID
        {
            get { return catalogDetail_ID; }
            set { catalogDetail_ID = value; }
        }
        private string goods_Name;
        /// <summary>
        /// 商品名称
        /// </summary>
        public string Goods_Name
        {
            get { return goods_Name; }
            set { goods_Name = value; }
        }
        private string goods_Spec;
        /// <summary>
        /// 商品规格
        /// </summary>
        public string Goods_Spec
        {
            get { return goods_Spec; }
            set { goods_Spec = value; }
        }

        private long goods_ID;
        /// <summary>
        /// 商品ID
        /// </summary>
        public long Goods_ID
        {
            get { return goods_ID; }
            set { goods_ID = value; }
        }

        private string unitConvertDirection;
        /// <summary>
        /// 单位转换方向
        /// </summary>
        public string UnitConvertDirection
        {
            get { return unitConvertDirection; }
            set { unitConvertDirection = value; }
        }

        /// <summary>
        /// Null means the ratio was absent in the local Catalog_Detail row.
        /// </summary>
        private decimal? mainUnitRatio;
        /// <summary>
        /// 首选单位比例
        /// </summary>
        public decimal? MainUnitRatio
        {
            get { return mainUnitRatio; }
            set { mainUnitRatio = value; }
        }

        private decimal? secondUnitRatio;
        /// <summary>
        /// 第二单位比例
        /// </summary>
        public decimal? SecondUnitRatio
        {
            get { return secondUnitRatio; }
            set { secondUnitRatio = value; }
        }
        
        private bool mIsSelected = false;
        /// <summary>
        /// 是否选中标识
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return mIsSelected;
            }
            set
            {
                // The field is stored before the event is raised, so handlers that read IsSelected
                // see the new value.
                mIsSelected = value;
                // The null check lets the setter run before anything subscribes; the loader sets
                // IsSelected on objects that nobody observes yet.
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("IsSelected"));
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
