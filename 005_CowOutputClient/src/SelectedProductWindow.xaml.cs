/*
 * Lets the user pick goods grouped by product catalog and save the picks. On load it shows every
 * catalog as a bordered, clickable text block and loads all catalog-goods records once into
 * catalogsDetails. Clicking a catalog highlights only that catalog and rebuilds the CatalogDetails
 * panel with its goods. Clicking a good toggles IsSelected on the shared ProCataGoods object, so
 * picks survive switching between catalogs and show highlighted again when a catalog is reopened.
 * Save sends the selected records from every catalog to
 * ProductCatalogBL.UpdateProductCatalogDetails and returns true; Close returns false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using WeighBusiness.BL;
using WeighBusiness.BO;
using System.Windows.Input;
using CowOutputClient.Utils;

namespace CowOutputClient
{
    /// <summary>
    /// SelectedProductWindow.xaml 的交互逻辑
    /// </summary>
    public partial class SelectedProductWindow : Window
    {
        /// <summary>
        /// 产品明细列表
        /// </summary>
        List<ProCataGoods> catalogsDetails = new List<ProCataGoods>();

        /// <summary>
        /// 产品明细ID集合
        /// </summary>
        List<long> detailIds = new List<long>();

        public SelectedProductWindow()
        {
            InitializeComponent();
        }

        //移动
        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove needs the left button to be held down, which this MouseLeftButtonDown
            // handler ensures, so the window can be dragged by this grid.
            this.DragMove();            
        }

        /// <summary>
        /// 窗体加载事件，加载产品分类清单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            //绑定产品分类
            BindProductCatalogs();
        }

        /// <summary>
        /// 绑定产品分类
        /// </summary>
        private void BindProductCatalogs()
        {
            // Clearing first means a repeat call replaces the catalog list instead of adding to
            // it.
            ProductCatalogPanel.Children.Clear();

            List<ProductCatalog> listPC = ProductCatalogBL.GetProductCatalogs();

            // The goods of every catalog come from this one load; clicking a catalog only filters
            // this list in memory.
            catalogsDetails = ProductCatalogBL.GetProductCatalogDetails();

            // With no catalogs the panel stays empty, though catalogsDetails has still been
            // loaded.
            if (listPC.Count() > 0)
            {
                //生成产品分类
                foreach (var item in listPC)
                {
                    TextBlock txtCatalog = new TextBlock()
                    {
                        Text = item.Name,
                        FontSize = 20,
                        TextWrapping = TextWrapping.Wrap,
                        TextAlignment = TextAlignment.Center,
                    };
                    // Tag carries the catalog, so the click handler can get its ID back.
                    txtCatalog.Tag = item;

                    // The lambda captures this pass's own txtCatalog, because locals declared
                    // inside the loop body are new on each pass.
                    txtCatalog.MouseDown += (sende, args) =>
                    {
                        //把所有清单的样式改成默认样式
                        if (ProductCatalogPanel.Children != null && ProductCatalogPanel.Children.Count > 0)
                        {
                            // Resets every catalog entry to black text on white first, so after
                            // the click only one catalog shows the blue highlight.
                            foreach (Object o in ProductCatalogPanel.Children)
                            {
                                Border bord = o as Border;
                                if (bord != null)
                                {
                                    TextBlock tbTemp = bord.Child as TextBlock;
                                    if (tbTemp != null)
                                    {
                                        //单击切换样式
                                        tbTemp.Background = (new SolidColorBrush((Color)ColorConverter.ConvertFromString("#ffffff")));
                                        tbTemp.Foreground = (new SolidColorBrush((Color)ColorConverter.ConvertFromString("#000000")));
                                    }
                                }
                            }
                        }

                        //单击切换样式
                        txtCatalog.Background = (new SolidColorBrush((Color)ColorConverter.ConvertFromString("#3598fe")));
                        txtCatalog.Foreground = (new SolidColorBrush((Color)ColorConverter.ConvertFromString("#ffffff")));

                        ProductCatalog pc = txtCatalog.Tag as ProductCatalog;
                        // Rebuilds the goods panel on every click, even when the same catalog is
                        // clicked again.
                        BindProductCatalogsDetails(pc.ProductCatalog_ID);
                    };

                    Border bor = new Border();
                    bor.BorderThickness = new Thickness(1, 1, 1, 1);
                    bor.BorderBrush = Brushes.Black;

                    // The text block sits inside a Border, which is why the reset loop above
                    // unwraps bord.Child to find it.
                    bor.Child = txtCatalog;

                    bor.Margin = new Thickness(10, 10, 0, 0);

                    ProductCatalogPanel.Children.Add(bor);
                }
            }
        }

        /// <summary>
        /// 绑定产品明细
        /// </summary>
        private void BindProductCatalogsDetails(long productCatalog_ID)
        {
            // Removes the previous catalog's controls; the selection state stays in
            // catalogsDetails, not in these controls.
            CatalogDetails.Children.Clear();

            if (catalogsDetails.Count() > 0)
            {
                // Filters by catalog ID; a catalog with no goods leaves the panel empty.
                IEnumerable<ProCataGoods> listPC = catalogsDetails.Where(x => x.ProductCatalog_ID == productCatalog_ID);

                //生成产品明细
                foreach (var item in listPC)
                {
                    TextBlock txtCatalog = new TextBlock()
                    {
                        Text = item.Goods_Name,
                        FontSize = 15,
                        TextWrapping = TextWrapping.Wrap,
                        TextAlignment = TextAlignment.Center,
                    };
                    txtCatalog.Tag = item;

                    //根据IsSelected加载默认样式
                    if (item.IsSelected)
                    {
                        txtCatalog.Background = (new SolidColorBrush((Color)ColorConverter.ConvertFromString("#3598fe")));
                        txtCatalog.Foreground = (new SolidColorBrush((Color)ColorConverter.ConvertFromString("#ffffff")));
                    }

                    txtCatalog.MouseDown += (sende, args) =>
                    {
                        // Tag refers to the same ProCataGoods object held in catalogsDetails, so
                        // flipping IsSelected here is exactly what Save later reads.
                        ProCataGoods pcd = txtCatalog.Tag as ProCataGoods;

                        if (!pcd.IsSelected)
                        {
                            //单击切换样式
                            txtCatalog.Background = (new SolidColorBrush((Color)ColorConverter.ConvertFromString("#3598fe")));
                            txtCatalog.Foreground = (new SolidColorBrush((Color)ColorConverter.ConvertFromString("#ffffff")));

                            pcd.IsSelected = true;
                        }
                        else
                        {
                            pcd.IsSelected = false;
                            //单击切换样式
                            txtCatalog.Background = (new SolidColorBrush((Color)ColorConverter.ConvertFromString("#ffffff")));
                            txtCatalog.Foreground = (new SolidColorBrush((Color)ColorConverter.ConvertFromString("#000000")));
                        }
                    };

                    Border bor = new Border();
                    bor.BorderThickness = new Thickness(1, 1, 1, 1);
                    bor.BorderBrush = Brushes.Black;

                    bor.Child = txtCatalog;

                    bor.Margin = new Thickness(8, 8, 0, 0);

                    CatalogDetails.Children.Add(bor);
                }
            }
        }

        private void btnClose_Click_1(object sender, RoutedEventArgs e)
        {
            // When the window is shown with ShowDialog, setting DialogResult closes it and passes
            // the value to the caller.
            DialogResult = false;
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSave_Click_1(object sender, RoutedEventArgs e)
        {
            // Filters the whole list, not just the open catalog, so picks from every catalog are
            // sent together and unselected goods are left out.
            ProductCatalogBL.UpdateProductCatalogDetails(catalogsDetails.Where(x => x.IsSelected));

            DialogResult = true;
        }
    }
}
