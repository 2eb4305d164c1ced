/*
 * Runs a weighing station window: a background scale reader pushes readings into the weight box,
 * and the operator picks a catalog tile and then a goods tile to turn the current reading into a
 * weighing record. Each record is saved locally in one transaction with the finished amount of the
 * picked plan detail. Ticked records are then sent by RPC to create an output document, and the
 * returned IDs are written back to local records and plan rows. Window_Loaded_1 must run first,
 * because it starts the reader and sets wpfUser and mTeam, which the other handlers use. The tare,
 * the picked plan detail and the date range are fields shared by all handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Configuration;
using CowOutputClient.Utils;
using WeighBusiness.BL;
using WeighBusiness.BO;
using KeyPad;
using System.Windows.Input;
using Forks.JsonRpc.Client;
using Forks.JsonRpc.Client.Data;
using WeighBusiness.Utils.SqlUtils;

namespace CowOutputClient
{
    /// <summary>
    /// OperateWindow.xaml 的交互逻辑
    /// </summary>
    public partial class OperateWindow : Window
    {
        /// <summary>
        /// Created and started in Window_Loaded_1 and closed on logout; its ReadParam event hands
        /// each scale reading to OnRead.
        /// </summary>
        private SerialPortWebSocketAdapter.MyThread scaleReader;
        /// <summary>
        /// Latest raw reading from the reader thread, parked here so ComWeight_Loaded can copy it
        /// on the UI thread.
        /// </summary>
        private string param;
        /// <summary>
        /// Read once when the window is built. CreateOutPut parses it with long.Parse, so a missing
        /// or non-numeric setting makes output creation throw.
        /// </summary>
        string accountingUnit_ID = ConfigurationManager.AppSettings["AccountingUnit_ID"];//核算单位ID  
        string domain_ID = ConfigurationManager.AppSettings["Domain_ID"];               //域ID
        /// <summary>
        /// Set in Window_Loaded_1; supplies Department_ID and Employee_ID for the output header and
        /// the employee used to look up mTeam.
        /// </summary>
        WpfUser wpfUser = null;//登陆人
        /// <summary>
        /// Null when the employee has no team; plan loading is then skipped and CreateOutPut
        /// refuses to run.
        /// </summary>
        ProductTeam mTeam = null;//生产班组
        /// <summary>
        /// End of the date range used to query batches and plan details. Both pickers keep start no
        /// later than end.
        /// </summary>
        DateTime mProduceDate = DateTime.Now.Date;//生产日期
        DateTime mProduceStartDate = DateTime.Now.Date;//开始日期
        /// <summary>
        /// True only during the first BindBaseData call from Window_Loaded_1 and passed to
        /// GetProductBatch, so every later batch reload passes false.
        /// </summary>
        private Boolean IsLoad = true;
        /// <summary>
        /// Plan row picked last in gridProductPlan. Each weighing of the same goods adds its net
        /// weight to this row's FinishNum.
        /// </summary>
        ButcherDetailData mButcherDetailData = null;  //当前屠宰数据
        /// <summary>
        /// Set by btnTare_Click_1 and cleared by btnClear_Click_1; stored as SubWeight and
        /// subtracted from every new record.
        /// </summary>
        decimal? tare = null;                        //皮重 
        /// <summary>
        /// Quick-menu goods for all catalogs, loaded together with the catalog tiles; clicking a
        /// catalog only filters this list.
        /// </summary>
        private List<ProCataGoods> catalogsDetails = new List<ProCataGoods>();

        #region 事件
        public OperateWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Closes the reader thread before showing a new main window, so scale readings stop
        /// reaching this closing window.
        /// </summary>
        private void btnLogOut_Click_1(object sender, RoutedEventArgs e)
        {
            scaleReader.CloseThread();
            Application.Current.MainWindow = new MainWindow();
            Application.Current.MainWindow.Show();
            this.Close();
        }

        /// <summary>
        /// Pulls users, catalogs, plans, teams and weight-float settings into the local store, then
        /// reloads the batch list and plan grid from it.
        /// </summary>
        private void SyncData_Click_1(object sender, RoutedEventArgs e)
        {
            //同步wpf登录人数据
            WpfUserBL.SyncWpfUser();

            //同步产品目录数据
            ProductCatalogBL.SyncProductCatalog();

            //同步生产计划数据
            ProductPlanBL.SyncProductPlan();

            //同步产品班组数据
            ProductTeamBL.SyncProductTeam();

            //同步存货称重浮动配置
            GoodsWeightFloatBL.SyncGoodsWeightFloat();

            //加载生产批次
            BindCombProductBatch();

            // Looked up again after the team sync, so a changed team assignment takes effect
            // without logging in again.
            mTeam = ProductTeamBL.GetProductTeam(wpfUser.Employee_ID);
            //加载屠宰计划列表
            BindGridProductPlan();

            WindowUtil.Inf("同步成功");
        }


        private void CreateOutPut_Click_1(object sender, RoutedEventArgs e)
        {
            // Preconditions throw ApplicationException instead of showing a message; nothing is
            // sent when any of them fails.
            if (combProductBatch.SelectedValue == null) throw new ApplicationException("请选择分割生产批次");
            if (mTeam == null) throw new ApplicationException("当前用户没有生产班组");
            //选中称重信息
            List<WeightInfo> weightInfos = gridWeightInfo.ItemsSource as List<WeightInfo>;
            // Deferred query over the grid's list, run again by Count, by the detail loop and by
            // the ID update below. All three see the same rows as long as no tick changes in
            // between.
            var selecteds = weightInfos.Where(x => x.IsSelected);
            if (selecteds.Count() <= 0) throw new ApplicationException("请先勾选称重记录");

            RpcObject received = new RpcObject("/MainSystem/B3CowButcherManage/BO/Output");
            received.Set<long?>("AccountingUnit_ID", long.Parse(accountingUnit_ID));
            received.Set<long?>("Department_ID", wpfUser.Department_ID);
            received.Set<long?>("Domain_ID", long.Parse(domain_ID));
            // A null employee is sent as 0 instead of null.
            received.Set<long?>("Employee_ID", wpfUser.Employee_ID == null ? 0 : wpfUser.Employee_ID);
            ProductBatch pb = (ProductBatch)combProductBatch.SelectedItem;
            received.Set<long?>("ProductBatch_ID", pb.Batch_ID);
            received.Set<string>("Product_Batch", pb.Batch);
            received.Set<DateTime?>("Date", DateTime.Now);

            // One detail per ticked record, with net weight as Number. Records weighed without a
            // matching plan row carry a null ButcDetailID.
            ManyList rmanylist = new ManyList("/MainSystem/B3CowButcherManage/BO/Output_Detail");//Details
            foreach (var w in selecteds)
            {
                RpcObject details = new RpcObject("/MainSystem/B3CowButcherManage/BO/Output_Detail");
                details.Set<long?>("Goods_ID", w.Goods_ID);
                details.Set<decimal?>("Number", w.NetWeight);
                details.Set<long?>("ButcDetailID", w.ButcDetailID);//屠宰计划明细ID
                rmanylist.Add(details);
            }
            received.Set<ManyList>("Details", rmanylist);

            //生成产出单
            var list = RpcFacade.Call<List<long?>>("/MainSystem/B3_SolneRex/Rpcs/B3CowButcherManageRpc/CreateOutput", received, mTeam.ProductTeam_ID);
            // The first returned ID is the new output; any further IDs are plan details that this
            // code marks finished. Example: [501, 12, 15] gives output 501 and finishes details 12
            // and 15. An empty list leaves local records unchanged.
            if (list.Count() > 0)
            {
                long? output_ID = list[0];
                // The first entry must be non-null, because .Value throws otherwise.
                var _output_ID = output_ID.Value;

                //更新本机称重产出信息表
                WeightInfoBL.UpdateOutputId(selecteds.Select(x => x.ID).ToArray(), _output_ID);
                //更新本地GridWeightInfo
                BindGridWeightInfo();

                // Returned detail IDs are removed from the grid's own list. First throws if an ID
                // is not among the rows currently shown.
                List<ButcherDetailData> item = gridProductPlan.ItemsSource as List<ButcherDetailData>;
                if (list.Count > 1)
                {
                    for (int i = 1; i < list.Count; i++)
                    {
                        output_ID = list[i];
                        ProductPlanBL.UpdateButcherDetailFinish(output_ID.Value);
                        item.Remove(item.Where(x => x.DetailID == list[i].Value).First());
                    }
                    
                    // The grid is bound to a plain List, which raises no change notifications.
                    // Removals only show after a new list is assigned and ItemsSource is reset
                    // through null.
                    List<ButcherDetailData> tempItem = new List<ButcherDetailData>();
                    foreach (var _item in item)
                    {
                        tempItem.Add(_item);
                    }
                    gridProductPlan.ItemsSource = null;
                    gridProductPlan.ItemsSource = tempItem; 
                }
                WindowUtil.Inf("生成产出单No." + _output_ID);  
            }
        }


        private void Grid_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Lets the borderless window be moved by dragging this grid.
            this.DragMove();
        }

        private void Window_Loaded_1(object sender, RoutedEventArgs e)
        {
            // Starts reading from scale 1 before the user data loads, so readings may arrive while
            // the grids are still binding.
            scaleReader = new SerialPortWebSocketAdapter.MyThread(SerialPortWebSocketAdapter.MyThread.ElectronicScale.电子称1);
            scaleReader.ReadParam += new SerialPortWebSocketAdapter.ReadParamEventHandler(OnRead);
            scaleReader.Start();

            //登录人
            wpfUser = WpfUserBL.Load(UserBL.CurrentUser.ERP_User_ID);
            //生产班组
            mTeam = ProductTeamBL.GetProductTeam(wpfUser.Employee_ID);
            //绑定基底数据
            BindBaseData();
            // Cleared after the first bind, so later batch reloads run in their normal mode.
            IsLoad = false;
        }
        /// <summary>
        /// Runs on the reader's thread. The text box may only be touched on the UI thread, so the
        /// value goes through param and ComWeight_Loaded runs via the dispatcher. Invoke blocks the
        /// reader until the copy is done.
        /// </summary>
        private void OnRead(string sParam)
        {
            param = sParam;
            this.ComWeight.Dispatcher.Invoke(
                     new EventHandler(ComWeight_Loaded), this, EventArgs.Empty);
        }
        void ComWeight_Loaded(object sender, EventArgs e)
        {
            ComWeight.Text = param;
        }
        #endregion

        #region 自定义方法

        #region 数据绑定
        /// <summary>
        /// Resets both ends of the date range to today before loading catalogs, batches, plan rows
        /// and weighings, because the last three queries read those fields.
        /// </summary>
        private void BindBaseData()
        {
            mProduceDate = DateTime.Now.Date;
            txtProductDate.Text = DateTime.Now.Date.ToString("yyyy-MM-dd");
            txtProduceStartDate.Text = txtProductDate.Text;
            mProduceStartDate = mProduceDate;
            BindProductCatalogs();
            BindCombProductBatch();
            BindGridProductPlan();
            BindGridWeightInfo();
        }
        /// <summary>
        /// 绑定产品目录
        /// </summary>
        private void BindProductCatalogs()
        {
            // Rebuilds the panel from scratch, so calling this again after a product-selection
            // change leaves no stale tiles.
            ProductCatalogPanel.Children.Clear();
            List<ProductCatalog> catalogs = ProductCatalogBL.GetProductCatalogs();
            // Loaded once here. BindProductCatalogsDetails filters this list in memory instead of
            // querying for each click.
            catalogsDetails = ProductCatalogBL.GetProductCatalogDetails(isSelected: true);//快捷菜单=true
            if (catalogs.Count() > 0)
            {
                foreach (ProductCatalog catalog in catalogs)
                {
                    TextBlock txtCatalog = new TextBlock() { Text = catalog.Name, FontSize = 20, TextWrapping = TextWrapping.Wrap, TextAlignment = TextAlignment.Center };
                    txtCatalog.Tag = catalog;
                    // Tile click: resets every tile in the panel to white, highlights this one,
                    // then shows the goods of its catalog. The reset loop finds tiles by their
                    // Border-around-TextBlock shape.
                    txtCatalog.MouseDown += new System.Windows.Input.MouseButtonEventHandler((sende, args) =>
                    {
                        if (ProductCatalogPanel.Children != null && ProductCatalogPanel.Children.Count > 0)
                        {
                            foreach (var item in ProductCatalogPanel.Children)
                            {
                                Border border = item as Border;
                                if (border != null)
                                {
                                    TextBlock text = border.Child as TextBlock;
                                    if (text != null)
                                    {
                                        text.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#fff"));
                                        text.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#000"));
                                    }
                                }
                            }
                        }

                        txtCatalog.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#3598fe"));
                        txtCatalog.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#fff"));
                        // The Tag holds the catalog captured when the tile was built, so the
                        // handler needs no lookup.
                        ProductCatalog productCatalog = (ProductCatalog)(txtCatalog.Tag);
                        BindProductCatalogsDetails(productCatalog.ProductCatalog_ID);
                    });

                    Border border1 = new Border();
                    border1.BorderThickness = new Thickness(1, 1, 1, 1);
                    border1.BorderBrush = System.Windows.Media.Brushes.Black;
                    border1.Child = txtCatalog;
                    border1.Margin = new Thickness(10, 10, 0, 0);
                    ProductCatalogPanel.Children.Add(border1);
                }
            }
        }
        /// <summary>
        /// 绑定产品目录明细
        /// </summary>
        /// <param name="productCatalog_ID"></param>
        private void BindProductCatalogsDetails(long productCatalog_ID)
        {
            // Clears the goods tiles of the previous catalog. An empty quick-menu list leaves the
            // panel empty.
            CatalogDetails.Children.Clear();
            if (catalogsDetails.Count() > 0)
            {
                IEnumerable<ProCataGoods> goodsOfCatalog = catalogsDetails.Where(x => x.ProductCatalog_ID == productCatalog_ID);
                foreach (var item in goodsOfCatalog)
                {
                    TextBlock txtCatalog = new TextBlock() { Text = item.Goods_Name, FontSize = 15, TextWrapping = TextWrapping.Wrap, TextAlignment = TextAlignment.Center };
                    txtCatalog.Tag = item;
                    // Clicking a goods tile highlights it in the same way, then weighs that goods
                    // with the current mode and reading.
                    txtCatalog.MouseDown += new System.Windows.Input.MouseButtonEventHandler((sende, args) =>
                    {
                        if (CatalogDetails.Children != null && CatalogDetails.Children.Count > 0)
                        {
                            foreach (var it in CatalogDetails.Children)
                            {
                                Border border = it as Border;
                                if (border != null)
                                {
                                    TextBlock text = border.Child as TextBlock;
                                    if (text != null)
                                    {
                                        text.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#fff"));
                                        text.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#000"));
                                    }
                                }
                            }
                        }
                        txtCatalog.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#3598fe"));
                        txtCatalog.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#fff"));

                        ReadWeight((ProCataGoods)(txtCatalog.Tag));
                    });
                    Border border1 = new Border();
                    border1.BorderThickness = new Thickness(1, 1, 1, 1);
                    border1.BorderBrush = System.Windows.Media.Brushes.Black;
                    border1.Child = txtCatalog;
                    border1.Margin = new Thickness(8, 8, 0, 0);
                    CatalogDetails.Children.Add(border1);
                }
            }
        }
        #endregion

        /// <summary>
        ///  标准重量
        /// </summary>
        /// <param name="floatData"></param>
        /// <param name="detail"></param>
        /// <param name="num"></param>
        /// <param name="weight"></param>
        private Boolean SetStandardWeight(GoodsWeightFloat_Detail floatData, ProCataGoods detail, decimal? num, WeightInfo weight)
        {
            // Returns false when CheckGoodsWeight rejects the reading; it has already shown an
            // error. With a standard weight configured, the record gets the standard weight, not
            // the reading. Example: standard 10, up-float 0.5, reading 10.3 records 10, and 9.8 is
            // refused. Without a standard, the reading is recorded and num must be non-null.
            if (floatData != null && floatData.StandardWeight != null)
            {
                //如果产品目录商品存在标准重量，则验证当前称重重量与标准重量
                if (!CheckGoodsWeight(detail, num, floatData))
                {
                    return false;
                }

                weight.Weight = floatData.StandardWeight.Value;
            }
            else
            {
                weight.Weight = num.Value;
            }
            return true;
        }
        /// <summary>
        /// 读取电子称称重数
        /// </summary>
        /// <param name="detail"></param>
        private void ReadWeight(ProCataGoods detail)
        {
            // Three modes. Single weighing uses the scale reading. Fixed number takes a keypad
            // count and converts it to weight. The third takes a keypad count as SecondNum and the
            // scale reading as weight.
            Boolean iseffective = false;
            // When the "Weight" setting is present it serves as a fallback reading, used in single
            // mode when the weight box is empty.
            string num = ConfigurationManager.AppSettings["Weight"];
            decimal? _num = null; 
            decimal? secnum = null;
            if (!string.IsNullOrEmpty(num))
            {
                _num = decimal.Parse(num);
            }
            if (rbSingleWeight.IsChecked == true)
            {
                // Weighing is refused only when there is neither a scale reading nor a configured
                // fallback; a non-empty weight box always wins.
                if (_num == null && string.IsNullOrEmpty(ComWeight.Text)) { WindowUtil.Err("没称重不能读入"); return; }
                else if (!string.IsNullOrEmpty(ComWeight.Text)) _num = decimal.Parse(ComWeight.Text);

            }
            else
            {
                //弹软键盘
                Keypad keypad = new Keypad(this);
                // If the keypad is cancelled or left empty, _num keeps the configured fallback or
                // stays null.
                if (keypad.ShowDialog() == true && !string.IsNullOrEmpty(keypad.Result))
                {
                    _num = decimal.Parse(keypad.Result);
                }
                // Fixed-number mode needs no scale reading. The other keypad mode also requires a
                // non-empty weight box.
                if (rbFixedNum.IsChecked == true)
                {
                    iseffective = true;
                }
                else
                {
                    if (string.IsNullOrEmpty(ComWeight.Text))
                    {
                        WindowUtil.Err("没称重不能读入");
                        return;
                    }
                    else
                        secnum = decimal.Parse(ComWeight.Text);
                }
            }

            WeightInfo weight = new WeightInfo();
            weight.Goods_Name = detail.Goods_Name;
            weight.Goods_Spec = detail.Goods_Spec;
            weight.Goods_ID = detail.Goods_ID;
            // Weight-float settings for this goods; null means no standard weight and no range
            // check.
            GoodsWeightFloat_Detail floatData = GoodsWeightFloatBL.GetGoodsWeightFloatData(detail.Goods_ID);//当前称重浮动明细
            if (iseffective)//录入倍数
            {
                // Only these two directions convert. Any other direction leaves Weight at its
                // default, and this mode skips the float check. Example: count 4, second ratio 2,
                // main ratio 1 gives weight 4 / 2 * 1 = 2 and SecondNum 4. A null count yields 0.
                if (detail.UnitConvertDirection == "双向转换" || detail.UnitConvertDirection == "由辅至主")
                {
                    weight.Weight = (_num / (detail.SecondUnitRatio ?? 1)) * (detail.MainUnitRatio ?? 1) ?? 0;
                    weight.SecondNum = _num;
                }
            }
            else
            {
                // The scale reading is range-checked and becomes the weight, and the keypad count
                // is kept as SecondNum.
                if (rbSelectedNum.IsChecked == true)
                {
                    if (!SetStandardWeight(floatData, detail, secnum, weight)) return;
                    weight.SecondNum = _num;
                }
                else
                {
                    // A missing reading becomes 0 before the check, so it is validated rather than
                    // throwing on .Value.
                    if (!SetStandardWeight(floatData, detail, _num ?? 0, weight)) return;
                }
            }
            weight.SubWeight = tare;
            // Net is weight minus tare, with no tare counted as 0. Example: 25.4 with tare 0.4
            // gives 25.0.
            weight.NetWeight = weight.Weight - (weight.SubWeight ?? 0);
            weight.CreateTime = DateTime.Now;

            decimal? finishNum = null;
            // The record insert and the plan-row update commit together, so the stored finished
            // amount always matches the stored records.
            using (SqlHelperEx sqlHelper = new SqlHelperEx())
            {
                sqlHelper.CreateTransaction();
                // A record is linked to the picked plan row only when it weighs that row's goods.
                // Otherwise it is saved unlinked and no plan amount changes.
                if (mButcherDetailData != null && detail.Goods_ID == mButcherDetailData.Goods_ID)//更新本地计划明细
                {
                    weight.ButcDetailID = mButcherDetailData.DetailID; //标记称重记录绑定屠宰计划明细
                    // Example: FinishNum 100 plus net 25 stores 125.
                    finishNum = (mButcherDetailData.FinishNum ?? 0) + weight.NetWeight;
                    ProductPlanBL.UpdateButcherDetailFinishNum(finishNum, mButcherDetailData.DetailID, mButcherDetailData.Goods_ID, sqlHelper);//更新本地计划明细
                }
                WeightInfoBL.Insert(weight, sqlHelper);
                sqlHelper.Commit();
            }
            // The in-memory row changes only after the commit. Example: plan 300 and finished 125
            // leave 175 surplus.
            if (mButcherDetailData != null && detail.Goods_ID == mButcherDetailData.Goods_ID)
            {
                mButcherDetailData.FinishNum = finishNum;
                mButcherDetailData.SurplusNum = (mButcherDetailData.PlanNumber ?? 0) - (mButcherDetailData.FinishNum ?? 0);
            }
            // Reloads the weighing grid from the local store so the new record appears.
            BindGridWeightInfo();
            gridWeightInfo.ScrollIntoView(this.gridWeightInfo.Items[0]);
        }
        /// <summary>
        /// Accepts readings from the standard weight up to standard plus UpWeight, with a null
        /// UpWeight meaning no room above. Example: standard 10, up 0.5 accepts 10.5 and refuses
        /// 9.9 and 10.6. Comparisons with a null side are false, so a null reading passes.
        /// </summary>
        private static Boolean CheckGoodsWeight(ProCataGoods detail, decimal? num, GoodsWeightFloat_Detail floatData)
        {
            decimal? UpDownWeight = floatData.StandardWeight + (floatData.UpWeight ?? 0);
            if (num < floatData.StandardWeight && num != null && floatData.StandardWeight != null)
            {
                WindowUtil.Err("【" + detail.Goods_Name + "】低于标准重量【" + floatData.StandardWeight + "】");
                return false;
            }
            else if (num > UpDownWeight && num != null && UpDownWeight != null)
            {
                WindowUtil.Err("【" + detail.Goods_Name + "】高于上浮后重量【" + UpDownWeight + "】");
                return false;
            }
            return true;
        }

        private void BindCombProductBatch()
        {
            // Batches for the current date range; the combo shows Batch and uses Batch_ID as its
            // value.
            List<ProductBatch> pbs = ProductPlanBL.GetProductBatch(mProduceDate, mProduceStartDate, IsLoad);
            combProductBatch.ItemsSource = pbs;
            combProductBatch.SelectedValuePath = "Batch_ID";
            combProductBatch.DisplayMemberPath = "Batch";
        }
        private void BindGridProductPlan()
        {
            // Without a team the plan grid keeps whatever it showed before.
            if (mTeam != null)
            {
                List<ButcherDetailData> list = ProductPlanBL.GetButcherDetails(mProduceDate, mProduceStartDate, mTeam.ProductTeam_ID);
                gridProductPlan.ItemsSource = list;
            }
        }
        private void BindGridWeightInfo()
        {
            List<WeightInfo> list = WeightInfoBL.GetWeightInfos(false);
            gridWeightInfo.ItemsSource = list;
        }
        /// <summary>
        /// 称重产出单复选框事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cb_Click_1(object sender, System.Windows.RoutedEventArgs e)
        {
            // Writes the tick into IsSelected, which CreateOutPut reads to choose the records to
            // send.
            CheckBox cb = sender as CheckBox;
            WeightInfo item = cb.DataContext as WeightInfo;
            item.IsSelected = cb.IsChecked ?? false;
        }
        /// <summary>
        /// Sets IsSelected on every row of the bound list to the header box's state; a null state
        /// counts as unticked.
        /// </summary>
        private void CheckAll_Click_1(object sender, System.Windows.RoutedEventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            List<WeightInfo> list = gridWeightInfo.ItemsSource as List<WeightInfo>;
            foreach (var item in list)
            {
                item.IsSelected = cb.IsChecked ?? false;
            }
        }

        /// <summary>
        /// 屠宰计划完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click_1(object sender, System.Windows.RoutedEventArgs e)
        {
            // Finishes a plan row on the server first. The local row is marked and the grid
            // reloaded only when the server reports exactly one affected row.
            if (MessageBox.Show("确认完毕吗？", "温馨提示：", MessageBoxButton.OKCancel, MessageBoxImage.Asterisk) == MessageBoxResult.Cancel)
            { return; }
            ButcherDetailData plan = (sender as Button).Tag as ButcherDetailData;
            int Effectnum = RpcFacade.Call<int>("/MainSystem/B3_SolneRex/Rpcs/B3CowButcherManageRpc/FinishButcherDetail", plan.DetailID);
            if (Effectnum == 1)
            {
                ProductPlanBL.UpdateButcherDetailFinish(plan.DetailID);
                BindGridProductPlan();
            }
        }

        /// <summary>
        /// 删除称重记录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeleteButton_Click_2(object sender, System.Windows.RoutedEventArgs e)
        {
            // Deletes a record and takes its weight back off its plan row, both in one
            // transaction.
            if (MessageBox.Show("确认删除吗？", "温馨提示：", MessageBoxButton.OKCancel, MessageBoxImage.Asterisk) == MessageBoxResult.Cancel)
            { return; }
            WeightInfo detail = (sender as Button).Tag as WeightInfo;

            ButcherDetailData item = null;
            decimal? finishNum = null;
            using (SqlHelperEx sqlHelper = new SqlHelperEx())
            {
                sqlHelper.CreateTransaction();
                WeightInfoBL.DeleteByID(detail.ID, sqlHelper);
                List<ButcherDetailData> items = gridProductPlan.ItemsSource as List<ButcherDetailData>;
                // The plan row is searched among rows now shown in the grid. If it is not there,
                // for example after a date change, the finished amount is left as it is.
                var matches = items.Where(x => x.DetailID == detail.ButcDetailID);
                if (matches.Count() > 0)
                {
                    item = matches.First();
                    // Subtracts net weight, or gross when net is null. Example: 125 minus 25
                    // stores 100. A null FinishNum stays null.
                    finishNum = item.FinishNum - (detail.NetWeight ?? detail.Weight);
                    ProductPlanBL.UpdateButcherDetailFinishNum(finishNum, item.DetailID, item.Goods_ID, sqlHelper);//更新本地计划明细
                }
                sqlHelper.Commit();
            }

            if (item != null)
            {
                item.FinishNum = finishNum;
                // Lifted arithmetic: a null plan number or finished amount gives a null surplus.
                item.SurplusNum = item.PlanNumber - item.FinishNum;
            }
            //更新本地GridWeightInfo
            List<WeightInfo> infos = gridWeightInfo.ItemsSource as List<WeightInfo>;
            // Renumbers the remaining rows from 1 in display order and rebinds. Example: removing
            // row 2 of 4 leaves rows numbered 1, 2 and 3.
            infos.Remove(detail);
            List<WeightInfo> renumbered = new List<WeightInfo>();
            int i = 1;
            foreach (var info in infos)
            {
                info.Number = i;
                renumbered.Add(info);
                i++;
            }
            gridWeightInfo.ItemsSource = null;
            gridWeightInfo.ItemsSource = renumbered;
        }
        /// <summary>
        /// Removes the record from the bound list only. The grid is not reassigned, so it shows the
        /// change only after a rebind.
        /// </summary>
        private void RemoveBindGridWeightInfo(WeightInfo weightInfo)
        {
            List<WeightInfo> infos = gridWeightInfo.ItemsSource as List<WeightInfo>;
            infos.Remove(weightInfo);
        }
        private void btnProductSet_Click_1(object sender, RoutedEventArgs e)
        {
            SelectedProductWindow window = new SelectedProductWindow();

            // Catalog tiles and quick-menu goods are reloaded only when the dialog returns true.
            if (window.ShowDialog() == true)
            {
                BindProductCatalogs();
            }
        }

        /// <summary>
        /// 获取屠宰计划明细
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridProductPlan_SelectionChanged_1(object sender, SelectionChangedEventArgs e)
        {
            // Remembers the clicked plan row for later weighings and highlights goods tiles with
            // the same goods. Resetting SelectedIndex to -1 lets the same row fire again; the
            // re-entry this causes is ignored by the guard.
            if (gridProductPlan.SelectedIndex != -1)
            {
                mButcherDetailData = gridProductPlan.SelectedItem as ButcherDetailData;
                if (CatalogDetails.Children != null && CatalogDetails.Children.Count > 0)
                {
                    foreach (var item in CatalogDetails.Children)
                    {
                        Border border = item as Border;
                        if (border != null)
                        {
                            TextBlock text = border.Child as TextBlock;
                            ProCataGoods goods = text.Tag as ProCataGoods;
                            if (goods.Goods_ID == mButcherDetailData.Goods_ID)
                            {
                                text.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#3598fe"));
                                text.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#fff"));
                            }
                            else
                            {
                                text.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#fff"));
                                text.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#000"));
                            }
                        }
                    }
                }
                gridProductPlan.SelectedIndex = -1;
            }
        }
        #region DatePicker 点击事件
        /// <summary>
        /// Picks the end date. An accepted date reloads the batch list and plan grid for the new
        /// range; the weighing grid stays as it is.
        /// </summary>
        private void txtProductDate_PreviewMouseDown_1(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            CalendarSelecterWindow calendar = new CalendarSelecterWindow();
            if (calendar.ShowDialog() == true)
            {
                // The date range requires the start date to be no later than the end date. A refused
                // date is not kept.
                if (mProduceStartDate > calendar.Result) throw new ApplicationException("结束日期不能小于开始日期");
                mProduceDate = calendar.Result;
                txtProductDate.Text = calendar.Result.ToString("yyyy-MM-dd");
                BindCombProductBatch();
                BindGridProductPlan();
            }
        }
        /// <summary>
        /// Picks the start date. A start after the end throws before either field or the text
        /// changes.
        /// </summary>
        private void txtProduceStartDate_PreviewMouseDown_1(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            CalendarSelecterWindow calendar = new CalendarSelecterWindow();
            if (calendar.ShowDialog() == true)
            {
                if (calendar.Result > mProduceDate) throw new ApplicationException("开始日期不能大于结束日期");
                mProduceStartDate = calendar.Result;
                txtProduceStartDate.Text = calendar.Result.ToString("yyyy-MM-dd");
                BindCombProductBatch();
                BindGridProductPlan();
            }
        }
        #endregion

        /// <summary>
        /// A configured "Weight" setting overwrites the weight box before the tare is read.
        /// Example: tare 0.4 shows "0.4" on the button, and a later 25.4 reading nets 25.0.
        /// </summary>
        private void btnTare_Click_1(object sender, RoutedEventArgs e)
        {
            string num = ConfigurationManager.AppSettings["Weight"];
            if (!string.IsNullOrEmpty(num))
            {
                ComWeight.Text = num;
            }
            if (string.IsNullOrEmpty(ComWeight.Text))
            {
                WindowUtil.Err("称上没有重量");
                return;
            }
            tare = decimal.Parse(ComWeight.Text);
            btnTare.Content = ComWeight.Text;
        }

        /// <summary>
        /// Clearing the tare only affects later records; saved ones keep their SubWeight.
        /// </summary>
        private void btnClear_Click_1(object sender, RoutedEventArgs e)
        {
            tare = null;
            btnTare.Content = "去皮";
        }

        /// <summary>
        /// Clicking a row toggles its tick. The selection is reset so a second click on the same
        /// row toggles it back.
        /// </summary>
        private void gridWeightInfo_SelectionChanged_1(object sender, SelectionChangedEventArgs e)
        {
            if (gridWeightInfo.SelectedIndex != -1)
            {
                WeightInfo weightInfo = gridWeightInfo.SelectedItem as WeightInfo;
                weightInfo.IsSelected = !weightInfo.IsSelected;
                gridWeightInfo.SelectedIndex = -1;
            }
        }
        #endregion

    }
}
