/*
 * Loads the application's settings from a config file into static properties, falling back to
 * built-in defaults, and writes single settings back to that file through SafeConfig. The static
 * constructor sets the list separator and then calls InitParams. InitParams resolves the file
 * path, reads every entry once into a dictionary, and converts each entry into a typed property; a
 * missing entry or a null conversion gives a fixed default. If the file does not exist,
 * GetAllConfigs first creates it from GetDefaultConfigs. SaveConfig changes only the file, so the
 * properties show a saved value only after InitParams runs again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Utils.Datas;
using Utils.Files;
using Utils.Path;

namespace WeighBusiness
{
    public class ConfigUtil
    {

        /// <summary>
        /// The same constant goes to SafeConfig for every read and every write in this class, so
        /// files written by SaveConfig and by the missing-file branch of GetAllConfigs can be read
        /// back by GetAllConfigs.
        /// </summary>
        private const string FilePassword = "CONFIG_FILE_PASSWORD_PLACEHOLDER";

        /// <summary>
        /// Splits every multi-value setting: column lists, header and footer lines, the "id,name"
        /// pairs for the default buyer and store, and the before-print operations. It is static
        /// readonly, so only the static constructor can assign it. The constructor assigns it
        /// before InitParams, which needs it.
        /// </summary>
        public static readonly string Seperator;

        #region 字段

        //界面参数
        private static string mTerminalUser;
        /// <summary>
        /// Each m-prefixed field below backs the static property of the same name. Most of them are
        /// filled only by InitParams.
        /// </summary>
        private static string mUserName;
        private static string mUserPassword;
        private static string mHostAddress;
        private static string mBackgroundImageName;
        /// <summary>
        /// Backs Ticket. This is the one value in the group that InitParams never reads from the
        /// file, so it stays null until some caller assigns it.
        /// </summary>
        private static string mTicket;

        //单据界面参数
        private static string mTitle;
        /// <summary>
        /// Title and page-layout values for the printed bill. The doubles default to values such as
        /// page width 800 and left margin 20 when the file gives nothing.
        /// </summary>
        private static double mTitleFont;
        private static double mTitleMarginLeft;
        private static double mPageWidth;
        private static double mMarginLeft;
        private static double mMarginTop;
        private static int mFontSize;
        private static int mFontSize_Footer;
        /// <summary>
        /// Column names and widths are parsed separately with the same separator, so each list's
        /// length is just the number of non-empty items in its own entry.
        /// </summary>
        private static IList<string> mColumnNames;
        private static IList<double> mColumnWidths;
        private static IList<string> mInforsBeforeHead;
        private static int mFontSize_InforsBeforeHead;
        private static IList<string> mInforsBeforeFooter;
        private static IList<string> mInforsAfterFooter;
        private static int mFontSize_InforsBeforeFooter;
        private static int mFontSize_InforsAfterFooter;
        private static bool mIsUsingDefualtPrinter;
        private static double mLineDistance;
        private static int mHeaderColumnsCount;
        private static int mHeaderCharCount;
        /// <summary>
        /// Defaults to 6. It is separate from mBillDetailMaxRows, which is read from a different
        /// entry and defaults to 10.
        /// </summary>
        private static int mDetailMaxRows;
        //默认客户
        private static long? mDefaultBuyerID;
        /// <summary>
        /// Filled from the second half of an "id,name" entry. It can be non-empty while
        /// mDefaultBuyerID is null, when the first half is not a valid long.
        /// </summary>
        private static string mDefaultBuyerName;
        //默认仓库
        private static long? mDefaultStoreID;
        /// <summary>
        /// Parsed like the default buyer, from its own "id,name" entry.
        /// </summary>
        private static string mDefaultStoreName;
        //打印前执行的操作
        private static IList<string> mOperatonsBeforePrint;


        /// <summary>
        /// Loaded by InitParams, but the property also has a public setter. Other code can
        /// therefore change it in memory without touching the file.
        /// </summary>
        private static string mDatabasePath;
        private static string mLoginPassword;

        //界面参数
        private static bool mIsUseGoodsClass;
        /// <summary>
        /// Like mIsShowAuxiliaryLine, this defaults to false when the file gives nothing.
        /// mIsUseGoodsClass, by contrast, defaults to true.
        /// </summary>
        private static bool mGoodsButtonShowType;
        private static bool mGoodsButtonShowStock;
        private static int mStoreButtonHeight;
        private static int mStoreButtonDistance;
        private static int mStoreButtonWidth;
        /// <summary>
        /// Each button group (store, goods, goods class, car) has the same five settings: height,
        /// distance, width, columns and rows. Each group defaults to 29, 4, 160, 3 and 13.
        /// </summary>
        private static int mStoreButtonColumnsCount;
        private static int mStoreButtonRowsCount;
        private static int mGoodsButtonHeight;
        private static int mGoodsButtonDistance;
        private static int mGoodsButtonWidth;
        private static int mGoodsButtonColumnsCount;
        private static int mGoodsButtonRowsCount;
        private static int mGoodsClassButtonHeight;
        private static int mGoodsClassButtonDistance;
        private static int mGoodsClassButtonWidth;
        private static int mGoodsClassButtonColumnsCount;
        private static int mGoodsClassButtonRowsCount;
        private static int mCarButtonHeight;
        private static int mCarButtonDistance;
        private static int mCarButtonWidth;
        private static int mCarButtonColumnsCount;
        private static int mCarButtonRowsCount;
        /// <summary>
        /// Keyboard layout settings. The defaults are a 42x45 key, a 5 gap, text size 20 and a
        /// 200x220 key area.
        /// </summary>
        private static int mKeyButtonWidth;
        private static int mKeyButtonHeight;
        private static int mKeyButtonDistance;
        private static int mKeyButtonWordSize;
        private static int mKeyButtonAreaHeight;
        private static int mKeyButtonAreaWidth;
        /// <summary>
        /// Sizes of the buttons beside and above the keyboard area. When the file gives nothing,
        /// each one takes its own fixed default in InitParams.
        /// </summary>
        private static int mButtonsNearKeyButtonWidth;
        private static int mButtonsNearKeyButtonHeight;
        private static int mButtonsNearKeyButtonDistance;
        private static int mButtonsNearKeyButtonOffset;
        private static int mButtonsUpKeyButtonWidth;
        private static int mButtonsUpKeyButtonHeight;
        private static int mButtonsUpKeyButtonDistance;
        private static int mButtonsAreaUpKeyButtonHeight;
        private static bool mIsShowAuxiliaryLine;
        private static int mBillDetailMaxRows;
        private static int mListMaxRows;
        /// <summary>
        /// Defaults to 145 and is read from its own entry, apart from the printed column widths in
        /// mColumnWidths.
        /// </summary>
        private static int mGoodsNameColumnWidth;


        //配置文件路径和名称
        private static string mConfigFilePathAndName;
        //应用程序当前路径
        private static string mApplicationPath;

        #endregion


        #region 构造函数

        /// <summary>
        /// The runtime runs this once, before the first use of any ConfigUtil member. An exception
        /// thrown by InitParams, such as a file read failure, surfaces as a
        /// TypeInitializationException, and after that ConfigUtil cannot be used for the rest of
        /// the process.
        /// </summary>
        static ConfigUtil()
        {
            //默认分隔符：逗号，
            Seperator = ",";
            // Seperator must already be set here, because GetID, GetName, SplitString and the
            // GetList* calls inside InitParams split on it.
            InitParams();
        }

        #endregion


        #region 获取加载方法

        /// <summary>
        /// Public, so it can be called again to reload everything. Each call re-reads the file and
        /// overwrites every loaded property, including any value changed through a public setter.
        /// Ticket is the only property it leaves alone.
        /// </summary>
        public static void InitParams()
        {
            // This must come before GetAllConfigs(), because the parameterless overload reads the
            // path from this property.
            ConfigFilePathAndName = PathUtil.GetApplicationPath("configs");
            ApplicationPath = PathUtil.GetApplicationPath();

            // The file is read once here, and every lookup below uses this snapshot. If the file
            // did not exist, the snapshot is the default dictionary, which has a single entry, so
            // nearly every setting below takes its ?? fallback.
            IDictionary<string, string> allConfigStringParams = GetAllConfigs();

            TerminalUser = GetConfig(allConfigStringParams, ConfigType.终端名);
            UserName = GetConfig(allConfigStringParams, ConfigType.用户名);
            UserPassword = GetConfig(allConfigStringParams, ConfigType.用户密码);
            HostAddress = GetConfig(allConfigStringParams, ConfigType.系统地址);
            BackgroundImageName = GetConfig(allConfigStringParams, ConfigType.背景图片名);
            // The raw "id,name" text is fetched twice, once for the ID and once for the name. For
            // example, "12,Walk-in" gives ID 12 and name "Walk-in"; an empty entry gives a null ID
            // and an empty name.
            DefaultBuyerID = GetID(GetConfig(allConfigStringParams, ConfigType.默认客户));
            DefaultBuyerName = GetName(GetConfig(allConfigStringParams, ConfigType.默认客户));
            DefaultStoreID = GetID(GetConfig(allConfigStringParams, ConfigType.默认仓库));
            DefaultStoreName = GetName(GetConfig(allConfigStringParams, ConfigType.默认仓库));
            DatabasePath = GetConfig(allConfigStringParams, ConfigType.数据库路径);
            LoginPassword = GetConfig(allConfigStringParams, ConfigType.登陆客户端密码);
            // This boolean is the only one that falls back to true. Removing the entry from the
            // file still shows goods classes, while the other flags fall back to off.
            IsUseGoodsClass = DataTypeUtil.GetBoolNullData(GetConfig(allConfigStringParams, ConfigType.使用存货分类)) ?? true;
            GoodsButtonShowType = DataTypeUtil.GetBoolNullData(GetConfig(allConfigStringParams, ConfigType.存货按钮上显示规格)) ?? false;
            GoodsButtonShowStock = DataTypeUtil.GetBoolNullData(GetConfig(allConfigStringParams, ConfigType.存货按钮上显示库存)) ?? false;
            // Each "?? n" fallback applies whenever DataTypeUtil returns null for the text. A
            // missing entry reaches the converter as string.Empty, because the private GetConfig
            // returns that.
            StoreButtonHeight = DataTypeUtil.GetIntNullNum(GetConfig(allConfigStringParams, ConfigType.仓库按钮高度)) ?? 29;
            StoreButtonDistance = DataTypeUtil.GetIntNullNum(GetConfig(allConfigStringParams, ConfigType.仓库按钮间距)) ?? 4;
            StoreButtonWidth = DataTypeUtil.GetIntNullNum(GetConfig(allConfigStringParams, ConfigType.仓库按钮宽度)) ?? 160;
            StoreButtonColumnsCount = DataTypeUtil.GetIntNullNum(GetConfig(allConfigStringParams, ConfigType.仓库按钮列数)) ?? 3;
            StoreButtonRowsCount = DataTypeUtil.GetIntNullNum(GetConfig(allConfigStringParams, ConfigType.仓库按钮行数)) ?? 13;
            GoodsButtonHeight = DataTypeUtil.GetIntNullNum(GetConfig(allConfigStringParams, ConfigType.存货按钮高度)) ?? 29;
            GoodsButtonDistance = DataTypeUtil.GetIntNullNum(GetConfig(allConfigStringParams, ConfigType.存货按钮间距)) ?? 4;
            GoodsButtonWidth = DataTypeUtil.GetIntNullNum(GetConfig(allConfigStringParams, ConfigType.存货按钮宽度)) ?? 160;
            GoodsButtonColumnsCount = DataTypeUtil.GetIntNullNum(GetConfig(allConfigStringParams, ConfigType.存货按钮列数)) ?? 3;
            GoodsButtonRowsCount = DataTypeUtil.GetIntNullNum(GetConfig(allConfigStringParams, ConfigType.存货按钮行数)) ?? 13;
            GoodsClassButtonHeight = DataTypeUtil.GetIntNullNum(GetConfig(allConfigStringParams, ConfigType.存货分类按钮高度)) ?? 29;
            GoodsClassButtonDistance = DataTypeUtil.GetIntNullNum(GetConfig(allConfigStringParams, ConfigType.存货分类按钮间距)) ?? 4;
            GoodsClassButtonWidth = DataTypeUtil.GetIntNullNum(GetConfig(allConfigStringParams, ConfigType.存货分类按钮宽度)) ?? 160;
            GoodsClassButtonColumnsCount = DataTypeUtil.GetIntNullNum(GetConfig(allConfigStringParams, ConfigType.存货分类按钮列数)) ?? 3;
            GoodsClassButtonRowsCount = DataTypeUtil.GetIntNullNum(GetConfig(allConfigStringParams, ConfigType.存货分类按钮行数)) ?? 13;
            CarButtonHeight = DataTypeUtil.GetIntNullNum(GetConfig(allConfigStringParams, ConfigType.车辆按钮高度)) ?? 29;
            CarButtonDistance = DataTypeUtil.GetIntNullNum(GetConfig(allConfigStringParams, ConfigType.车辆按钮间距)) ?? 4;
            CarButtonWidth = DataTypeUtil.GetIntNullNum(GetConfig(allConfigStringParams, ConfigType.车辆按钮宽度)) ?? 160;
            CarButtonColumnsCount = DataTypeUtil.GetIntNullNum(GetConfig(allConfigStringParams, ConfigType.车辆按钮列数)) ?? 3;
            CarButtonRowsCount = DataTypeUtil.GetIntNullNum(GetConfig(allConfigStringParams, ConfigType.车辆按钮行数)) ?? 13;
            KeyButtonWidth = DataTypeUtil.GetIntNullNum(GetConfig(allConfigStringParams, ConfigType.键盘按键宽度)) ?? 42;
            KeyButtonHeight = DataTypeUtil.GetIntNullNum(GetConfig(allConfigStringParams, ConfigType.键盘按键高度)) ?? 45;
            KeyButtonDistance = DataTypeUtil.GetIntNullNum(GetConfig(allConfigStringParams, ConfigType.键盘按键间距)) ?? 5;
            KeyButtonWordSize = DataTypeUtil.GetIntNullNum(GetConfig(allConfigStringParams, ConfigType.键盘文字大小)) ?? 20;
            KeyButtonAreaHeight = DataTypeUtil.GetIntNullNum(GetConfig(allConfigStringParams, ConfigType.键盘区高度)) ?? 220;
            KeyButtonAreaWidth = DataTypeUtil.GetIntNullNum(GetConfig(allConfigStringParams, ConfigType.键盘区宽度)) ?? 200;
            ButtonsNearKeyButtonWidth = DataTypeUtil.GetIntNullNum(GetConfig(allConfigStringParams, ConfigType.键盘旁边按钮宽度)) ?? 90;
            ButtonsNearKeyButtonHeight = DataTypeUtil.GetIntNullNum(GetConfig(allConfigStringParams, ConfigType.键盘旁边按钮高度)) ?? 30;
            ButtonsNearKeyButtonDistance = DataTypeUtil.GetIntNullNum(GetConfig(allConfigStringParams, ConfigType.键盘旁边按钮间距)) ?? 5;
            ButtonsNearKeyButtonOffset = DataTypeUtil.GetIntNullNum(GetConfig(allConfigStringParams, ConfigType.键盘旁边按钮偏移)) ?? 30;
            ButtonsUpKeyButtonWidth = DataTypeUtil.GetIntNullNum(GetConfig(allConfigStringParams, ConfigType.键盘上方按钮宽度)) ?? 100;
            ButtonsUpKeyButtonHeight = DataTypeUtil.GetIntNullNum(GetConfig(allConfigStringParams, ConfigType.键盘上方按钮高度)) ?? 30;
            ButtonsUpKeyButtonDistance = DataTypeUtil.GetIntNullNum(GetConfig(allConfigStringParams, ConfigType.键盘上方按钮间距)) ?? 10;
            ButtonsAreaUpKeyButtonHeight = DataTypeUtil.GetIntNullNum(GetConfig(allConfigStringParams, ConfigType.键盘上方区域高度)) ?? 35;
            IsShowAuxiliaryLine = DataTypeUtil.GetBoolNullData(GetConfig(allConfigStringParams, ConfigType.显示辅助线)) ?? false;
            BillDetailMaxRows = DataTypeUtil.GetIntNullNum(GetConfig(allConfigStringParams, ConfigType.单据清单最大行数)) ?? 10;
            ListMaxRows = DataTypeUtil.GetIntNullNum(GetConfig(allConfigStringParams, ConfigType.查询列表最大行数)) ?? 14;
            GoodsNameColumnWidth = DataTypeUtil.GetIntNullNum(GetConfig(allConfigStringParams, ConfigType.清单存货列列宽)) ?? 145;

            // Header lines before the table become a list, split on Seperator.
            InforsBeforeHead = DataTypeUtil.GetListString(GetConfig(allConfigStringParams, ConfigType.表前信息), Seperator);
            FontSize_InforsBeforeHead = DataTypeUtil.GetIntNullNum(GetConfig(allConfigStringParams, ConfigType.表前信息字号)) ?? 16;
            // String settings have no fallback, so a missing title is string.Empty, not null.
            Title = GetConfig(allConfigStringParams, ConfigType.标题);
            TitleFont = DataTypeUtil.GetDoubleNullNum(GetConfig(allConfigStringParams, ConfigType.标题字号)) ?? 20;
            TitleMarginLeft =DataTypeUtil.GetDoubleNullNum(GetConfig(allConfigStringParams, ConfigType.标题左边距))?? 350;
            PageWidth = DataTypeUtil.GetDoubleNullNum(GetConfig(allConfigStringParams, ConfigType.页宽)) ?? 800;
            MarginLeft = DataTypeUtil.GetDoubleNullNum(GetConfig(allConfigStringParams, ConfigType.左边距)) ?? 20;
            MarginTop = DataTypeUtil.GetDoubleNullNum(GetConfig(allConfigStringParams, ConfigType.顶边距)) ?? 20;
            FontSize = DataTypeUtil.GetIntNullNum(GetConfig(allConfigStringParams, ConfigType.字号)) ?? 16;
            FontSize_Footer = DataTypeUtil.GetIntNullNum(GetConfig(allConfigStringParams, ConfigType.页脚字号)) ?? 10;
            // Names and widths are parsed independently. Code that pairs them by index relies on
            // the file giving both lists the same number of items.
            ColumnNames = DataTypeUtil.GetListString(GetConfig(allConfigStringParams, ConfigType.列), Seperator);
            ColumnWidths = DataTypeUtil.GetListDouble(GetConfig(allConfigStringParams, ConfigType.列宽), Seperator);
            InforsBeforeFooter = DataTypeUtil.GetListString(GetConfig(allConfigStringParams, ConfigType.页脚前信息), Seperator);
            InforsAfterFooter = DataTypeUtil.GetListString(GetConfig(allConfigStringParams, ConfigType.页脚后信息), Seperator);
            FontSize_InforsBeforeFooter = DataTypeUtil.GetIntNullNum(GetConfig(allConfigStringParams, ConfigType.页脚前信息字号)) ?? 16;
            FontSize_InforsAfterFooter = DataTypeUtil.GetIntNullNum(GetConfig(allConfigStringParams, ConfigType.页脚后信息字号)) ?? 16;
            IsUsingDefualtPrinter = DataTypeUtil.GetBoolNullData(GetConfig(allConfigStringParams, ConfigType.是否使用默认打印机打印)) ?? false;
            LineDistance = DataTypeUtil.GetDoubleNullNum(GetConfig(allConfigStringParams, ConfigType.行距)) ?? 4;
            HeaderColumnsCount = DataTypeUtil.GetIntNullNum(GetConfig(allConfigStringParams, ConfigType.表头列数)) ?? 2;
            HeaderCharCount =DataTypeUtil.GetIntNullNum(GetConfig(allConfigStringParams, ConfigType.表头名称字数)) ?? 5;
            // This is read from a different entry than BillDetailMaxRows, and the two have
            // different defaults.
            DetailMaxRows = DataTypeUtil.GetIntNullNum(GetConfig(allConfigStringParams, ConfigType.清单最大行数))?? 6;           
            // Uses the local SplitString rather than DataTypeUtil.GetListString. The result is
            // therefore a string array behind IList, and calling Add or Remove on it throws
            // NotSupportedException.
            OperatonsBeforePrint = SplitString(GetConfig(allConfigStringParams, ConfigType.打印前执行的操作));

        }

        /// <summary>
        /// Converts the enum to its stored key with ConfigTypeUtil.ToFieldString and looks it up in
        /// the dictionary passed in. It returns string.Empty rather than null for a missing key, so
        /// callers can split or parse the result without a null check.
        /// </summary>
        private static string GetConfig(IDictionary<string, string> allConfigs, ConfigType type)
        {
            string configName = ConfigTypeUtil.ToFieldString(type);
            if (allConfigs.Keys.Contains(configName))
                return allConfigs[configName];
            return string.Empty;
        }

        /// <summary>
        /// Expects exactly two non-empty parts, "id,name". Empty parts are dropped before counting,
        /// so "7,,Store" still counts as two parts, while "7,Store,X" or a lone "7" gives null. A
        /// first part that long.TryParse rejects, such as "abc,Store", also gives null.
        /// </summary>
        private static long? GetID(string IDNameConfig)
        {
            string[] config = IDNameConfig.ToString().Split(new string[] { Seperator }, StringSplitOptions.RemoveEmptyEntries);
            if (config.Count() == 2)
            {
                string idStr = config.ElementAt(0);
                long configId;
                if (long.TryParse(idStr, out configId))
                    return configId;
            }
            return null;
        }


        /// <summary>
        /// Uses the same two-part rule as GetID but does not check the first part. With "abc,Store"
        /// the ID is null while the name is "Store", so the ID and name properties can disagree.
        /// </summary>
        private static string GetName(string IDNameConfig)
        {
            string[] config = IDNameConfig.ToString().Split(new string[] { Seperator }, StringSplitOptions.RemoveEmptyEntries);
            if (config.Count() != 2)
            {
                return string.Empty;
            }
            return config.ElementAt(1);
        }

        /// <summary>
        /// An empty input gives an empty array, never null. Items are not trimmed, so "a, b" gives
        /// "a" and " b".
        /// </summary>
        private static IList<string> SplitString(string operations)
        {
            return operations.Split(new string[] { Seperator }, StringSplitOptions.RemoveEmptyEntries);
        }

        #endregion

        #region 属性

        /// <summary>
        /// Properties with a private setter change only when InitParams reloads them from the file.
        /// </summary>
        public static string TerminalUser
        {
            get { return ConfigUtil.mTerminalUser; }
            private set { ConfigUtil.mTerminalUser = value; }
        }

        public static string UserName
        {
            get { return ConfigUtil.mUserName; }
            private set { ConfigUtil.mUserName = value; }
        }

        public static string UserPassword
        {
            get { return ConfigUtil.mUserPassword; }
            private set { ConfigUtil.mUserPassword = value; }
        }

        public static string HostAddress
        {
            get { return ConfigUtil.mHostAddress; }
            private set { ConfigUtil.mHostAddress = value; }
        }
        
        public static string BackgroundImageName
        {
            get { return ConfigUtil.mBackgroundImageName; }
            private set { ConfigUtil.mBackgroundImageName = value; }
        }

        /// <summary>
        /// Public read/write and never loaded from or saved to the file here. It lives only in
        /// memory for the life of the process.
        /// </summary>
        public static string Ticket
        {
            get { return ConfigUtil.mTicket; }
            set { ConfigUtil.mTicket = value; }
        }

        public static string Title
        {
            get { return ConfigUtil.mTitle; }
            private set { ConfigUtil.mTitle = value; }
        }

        public static double TitleFont
        {
            get { return ConfigUtil.mTitleFont; }
            private set { ConfigUtil.mTitleFont = value; }
        }
        public static double TitleMarginLeft
        {
            get { return ConfigUtil.mTitleMarginLeft; }
            private set { ConfigUtil.mTitleMarginLeft = value; }
        }
        public static double PageWidth
        {
            get { return ConfigUtil.mPageWidth; }
            private set { ConfigUtil.mPageWidth = value; }
        }

        public static double MarginLeft
        {
            get { return ConfigUtil.mMarginLeft; }
            private set { ConfigUtil.mMarginLeft = value; }
        }

        public static double MarginTop
        {
            get { return ConfigUtil.mMarginTop; }
            private set { ConfigUtil.mMarginTop = value; }
        }

        public static int FontSize
        {
            get { return ConfigUtil.mFontSize; }
            private set { ConfigUtil.mFontSize = value; }
        }

        public static int FontSize_Footer
        {
            get { return ConfigUtil.mFontSize_Footer; }
            private set { ConfigUtil.mFontSize_Footer = value; }
        }

        /// <summary>
        /// The list is the one produced by DataTypeUtil in InitParams, and the property returns
        /// that same reference each time.
        /// </summary>
        public static IList<string> ColumnNames
        {
            get { return ConfigUtil.mColumnNames; }
            private set { ConfigUtil.mColumnNames = value; }
        }

        /// <summary>
        /// The values come from DataTypeUtil.GetListDouble on the width entry.
        /// </summary>
        public static IList<double> ColumnWidths
        {
            get { return ConfigUtil.mColumnWidths; }
            private set { ConfigUtil.mColumnWidths = value; }
        }

        public static IList<string> InforsBeforeHead
        {
            get { return ConfigUtil.mInforsBeforeHead; }
            private set { ConfigUtil.mInforsBeforeHead = value; }
        }

        public static int FontSize_InforsBeforeHead
        {
            get { return ConfigUtil.mFontSize_InforsBeforeHead; }
            private set { ConfigUtil.mFontSize_InforsBeforeHead = value; }
        }

        public static IList<string> InforsBeforeFooter
        {
            get { return ConfigUtil.mInforsBeforeFooter; }
            private set { ConfigUtil.mInforsBeforeFooter = value; }
        }

        public static IList<string> InforsAfterFooter
        {
            get { return ConfigUtil.mInforsAfterFooter; }
            private set { ConfigUtil.mInforsAfterFooter = value; }
        }

        public static int FontSize_InforsBeforeFooter
        {
            get { return ConfigUtil.mFontSize_InforsBeforeFooter; }
            private set { ConfigUtil.mFontSize_InforsBeforeFooter = value; }
        }

        public static int FontSize_InforsAfterFooter
        {
            get { return ConfigUtil.mFontSize_InforsAfterFooter; }
            private set { ConfigUtil.mFontSize_InforsAfterFooter = value; }
        }

        public static bool IsUsingDefualtPrinter
        {
            get { return ConfigUtil.mIsUsingDefualtPrinter; }
            private set { ConfigUtil.mIsUsingDefualtPrinter = value; }
        }

        public static double LineDistance
        {
            get { return ConfigUtil.mLineDistance; }
            private set { ConfigUtil.mLineDistance = value; }
        }

        public static int HeaderColumnsCount
        {
            get { return ConfigUtil.mHeaderColumnsCount; }
            private set { ConfigUtil.mHeaderColumnsCount = value; }
        }

        public static int HeaderCharCount
        {
            get { return ConfigUtil.mHeaderCharCount; }
            private set { ConfigUtil.mHeaderCharCount = value; }
        }

        /// <summary>
        /// This is the printed-bill row limit. BillDetailMaxRows is a separate limit with its own
        /// entry.
        /// </summary>
        public static int DetailMaxRows
        {
            get { return ConfigUtil.mDetailMaxRows; }
            private set { ConfigUtil.mDetailMaxRows = value; }
        }

        //默认客户
        public static long? DefaultBuyerID
        {
            // Null when the entry is missing or malformed, so callers must handle a missing
            // default buyer.
            get { return mDefaultBuyerID; }
            private set { mDefaultBuyerID = value; }
        }

        public static string DefaultBuyerName
        {
            get { return mDefaultBuyerName; }
            private set { mDefaultBuyerName = value; }
        }

        //默认仓库
        public static long? DefaultStoreID
        {
            // Parsed the same way as DefaultBuyerID. It is null unless the entry has exactly two
            // parts and the first part is a long.
            get { return mDefaultStoreID; }
            private set { mDefaultStoreID = value; }
        }

        public static string DefaultStoreName
        {
            get { return mDefaultStoreName; }
            private set { mDefaultStoreName = value; }
        }
        //打印前执行的操作
        public static IList<string> OperatonsBeforePrint
        {
            // Holds whatever SplitString returned. After a reload it is an empty array when the
            // entry is missing, never null.
            get { return mOperatonsBeforePrint; }
            private set { mOperatonsBeforePrint = value; }
        }


        /// <summary>
        /// From here on the setters are public, but assigning a value changes memory only. To keep
        /// a value across restarts, also call SaveConfig. Otherwise the next InitParams call
        /// overwrites the assignment with the file's value.
        /// </summary>
        public static string DatabasePath
        {
            get { return ConfigUtil.mDatabasePath; }
            set { ConfigUtil.mDatabasePath = value; }
        }

        public static string LoginPassword
        {
            get { return ConfigUtil.mLoginPassword; }
            set { ConfigUtil.mLoginPassword = value; }
        }

        /// <summary>
        /// Public setter; the value is lost on the next InitParams unless it is saved with
        /// SaveConfig.
        /// </summary>
        public static bool IsUseGoodsClass
        {
            get { return ConfigUtil.mIsUseGoodsClass; }
            set { ConfigUtil.mIsUseGoodsClass = value; }
        }

        public static bool GoodsButtonShowType
        {
            get { return ConfigUtil.mGoodsButtonShowType; }
            set { ConfigUtil.mGoodsButtonShowType = value; }
        }

        public static bool GoodsButtonShowStock
        {
            get { return ConfigUtil.mGoodsButtonShowStock; }
            set { ConfigUtil.mGoodsButtonShowStock = value; }
        }

        /// <summary>
        /// Like the other layout values below, a public setter changes only the in-memory value.
        /// </summary>
        public static int StoreButtonHeight
        {
            get { return ConfigUtil.mStoreButtonHeight; }
            set { ConfigUtil.mStoreButtonHeight = value; }
        }

        public static int StoreButtonDistance
        {
            get { return ConfigUtil.mStoreButtonDistance; }
            set { ConfigUtil.mStoreButtonDistance = value; }
        }

        public static int StoreButtonWidth
        {
            get { return ConfigUtil.mStoreButtonWidth; }
            set { ConfigUtil.mStoreButtonWidth = value; }
        }

        public static int StoreButtonColumnsCount
        {
            get { return ConfigUtil.mStoreButtonColumnsCount; }
            set { ConfigUtil.mStoreButtonColumnsCount = value; }
        }

        public static int StoreButtonRowsCount
        {
            get { return ConfigUtil.mStoreButtonRowsCount; }
            set { ConfigUtil.mStoreButtonRowsCount = value; }
        }

        public static int GoodsButtonHeight
        {
            get { return ConfigUtil.mGoodsButtonHeight; }
            set { ConfigUtil.mGoodsButtonHeight = value; }
        }

        public static int GoodsButtonDistance
        {
            get { return ConfigUtil.mGoodsButtonDistance; }
            set { ConfigUtil.mGoodsButtonDistance = value; }
        }

        public static int GoodsButtonWidth
        {
            get { return ConfigUtil.mGoodsButtonWidth; }
            set { ConfigUtil.mGoodsButtonWidth = value; }
        }

        public static int GoodsButtonColumnsCount
        {
            get { return ConfigUtil.mGoodsButtonColumnsCount; }
            set { ConfigUtil.mGoodsButtonColumnsCount = value; }
        }

        public static int GoodsButtonRowsCount
        {
            get { return ConfigUtil.mGoodsButtonRowsCount; }
            set { ConfigUtil.mGoodsButtonRowsCount = value; }
        }

        public static int GoodsClassButtonHeight
        {
            get { return ConfigUtil.mGoodsClassButtonHeight; }
            set { ConfigUtil.mGoodsClassButtonHeight = value; }
        }

        public static int GoodsClassButtonDistance
        {
            get { return ConfigUtil.mGoodsClassButtonDistance; }
            set { ConfigUtil.mGoodsClassButtonDistance = value; }
        }

        public static int GoodsClassButtonWidth
        {
            get { return ConfigUtil.mGoodsClassButtonWidth; }
            set { ConfigUtil.mGoodsClassButtonWidth = value; }
        }

        public static int GoodsClassButtonColumnsCount
        {
            get { return ConfigUtil.mGoodsClassButtonColumnsCount; }
            set { ConfigUtil.mGoodsClassButtonColumnsCount = value; }
        }

        public static int GoodsClassButtonRowsCount
        {
            get { return ConfigUtil.mGoodsClassButtonRowsCount; }
            set { ConfigUtil.mGoodsClassButtonRowsCount = value; }
        }

        public static int CarButtonHeight
        {
            get { return ConfigUtil.mCarButtonHeight; }
            set { ConfigUtil.mCarButtonHeight = value; }
        }

        public static int CarButtonDistance
        {
            get { return ConfigUtil.mCarButtonDistance; }
            set { ConfigUtil.mCarButtonDistance = value; }
        }

        public static int CarButtonWidth
        {
            get { return ConfigUtil.mCarButtonWidth; }
            set { ConfigUtil.mCarButtonWidth = value; }
        }

        public static int CarButtonColumnsCount
        {
            get { return ConfigUtil.mCarButtonColumnsCount; }
            set { ConfigUtil.mCarButtonColumnsCount = value; }
        }

        public static int CarButtonRowsCount
        {
            get { return ConfigUtil.mCarButtonRowsCount; }
            set { ConfigUtil.mCarButtonRowsCount = value; }
        }

        public static int KeyButtonWidth
        {
            get { return ConfigUtil.mKeyButtonWidth; }
            set { ConfigUtil.mKeyButtonWidth = value; }
        }

        public static int KeyButtonHeight
        {
            get { return ConfigUtil.mKeyButtonHeight; }
            set { ConfigUtil.mKeyButtonHeight = value; }
        }

        public static int KeyButtonDistance
        {
            get { return ConfigUtil.mKeyButtonDistance; }
            set { ConfigUtil.mKeyButtonDistance = value; }
        }

        public static int KeyButtonWordSize
        {
            get { return ConfigUtil.mKeyButtonWordSize; }
            set { ConfigUtil.mKeyButtonWordSize = value; }
        }

        public static int KeyButtonAreaHeight
        {
            get { return ConfigUtil.mKeyButtonAreaHeight; }
            set { ConfigUtil.mKeyButtonAreaHeight = value; }
        }

        public static int KeyButtonAreaWidth
        {
            get { return ConfigUtil.mKeyButtonAreaWidth; }
            set { ConfigUtil.mKeyButtonAreaWidth = value; }
        }

        public static int ButtonsNearKeyButtonWidth
        {
            get { return ConfigUtil.mButtonsNearKeyButtonWidth; }
            set { ConfigUtil.mButtonsNearKeyButtonWidth = value; }
        }

        public static int ButtonsNearKeyButtonHeight
        {
            get { return ConfigUtil.mButtonsNearKeyButtonHeight; }
            set { ConfigUtil.mButtonsNearKeyButtonHeight = value; }
        }

        public static int ButtonsNearKeyButtonDistance
        {
            get { return ConfigUtil.mButtonsNearKeyButtonDistance; }
            set { ConfigUtil.mButtonsNearKeyButtonDistance = value; }
        }

        public static int ButtonsNearKeyButtonOffset
        {
            get { return ConfigUtil.mButtonsNearKeyButtonOffset; }
            set { ConfigUtil.mButtonsNearKeyButtonOffset = value; }
        }

        public static int ButtonsUpKeyButtonWidth
        {
            get { return ConfigUtil.mButtonsUpKeyButtonWidth; }
            set { ConfigUtil.mButtonsUpKeyButtonWidth = value; }
        }

        public static int ButtonsUpKeyButtonHeight
        {
            get { return ConfigUtil.mButtonsUpKeyButtonHeight; }
            set { ConfigUtil.mButtonsUpKeyButtonHeight = value; }
        }

        public static int ButtonsUpKeyButtonDistance
        {
            get { return ConfigUtil.mButtonsUpKeyButtonDistance; }
            set { ConfigUtil.mButtonsUpKeyButtonDistance = value; }
        }

        public static int ButtonsAreaUpKeyButtonHeight
        {
            get { return ConfigUtil.mButtonsAreaUpKeyButtonHeight; }
            set { ConfigUtil.mButtonsAreaUpKeyButtonHeight = value; }
        }

        public static bool IsShowAuxiliaryLine
        {
            get { return ConfigUtil.mIsShowAuxiliaryLine; }
            set { ConfigUtil.mIsShowAuxiliaryLine = value; }
        }

        public static int BillDetailMaxRows
        {
            get { return ConfigUtil.mBillDetailMaxRows; }
            set { ConfigUtil.mBillDetailMaxRows = value; }
        }

        public static int ListMaxRows
        {
            get { return ConfigUtil.mListMaxRows; }
            set { ConfigUtil.mListMaxRows = value; }
        }

        public static int GoodsNameColumnWidth
        {
            get { return ConfigUtil.mGoodsNameColumnWidth; }
            set { ConfigUtil.mGoodsNameColumnWidth = value; }
        }

        //配置文件路径和名称
        /// <summary>
        /// 配置文件路径和名称
        /// 系统启动的时候初始化一次
        /// </summary>
        public static string ConfigFilePathAndName
        {
            get { return ConfigUtil.mConfigFilePathAndName; }
            // Assigned only at the start of InitParams, so every InitParams call sets it again.
            // Both SaveConfig overloads and the parameterless GetAllConfigs depend on it.
            private set { ConfigUtil.mConfigFilePathAndName = value; }
        }

        //应用程序当前路径
        /// <summary>
        /// 应用程序当前路径
        /// 系统启动的时候初始化一次
        /// </summary>
        public static string ApplicationPath
        {
            get { return ConfigUtil.mApplicationPath; }
            // Set by InitParams from PathUtil.GetApplicationPath() with no argument.
            private set { ConfigUtil.mApplicationPath = value; }
        }

        #endregion


        #region 更改配置信息的方法

        
        
        /// <summary>
        /// Writes one entry under the same key InitParams looks up, because both use
        /// ConfigTypeUtil.ToFieldString. The matching property keeps its old value until InitParams
        /// runs again.
        /// </summary>
        public static void SaveConfig(ConfigType config, string value)
        {
            SafeConfig.AddAndSaveConfig(ConfigFilePathAndName, FilePassword, ConfigTypeUtil.ToFieldString(config), value);
        }

        /// <summary>
        /// The name is used as given. InitParams reads the entry back only if the name matches the
        /// ToFieldString output of some ConfigType.
        /// </summary>
        public static void SaveConfig(string configName, string value)
        {
            SafeConfig.AddAndSaveConfig(ConfigFilePathAndName, FilePassword, configName, value);
        }

        #endregion


        #region 获取配置的方法
        /// <summary>
        /// Reads from the current ConfigFilePathAndName each time, with no caching. Callers that
        /// need many values should keep the returned dictionary instead of calling this repeatedly.
        /// </summary>
        public static Dictionary<string, string> GetAllConfigs()
        {
            return GetAllConfigs(ConfigFilePathAndName);
        }

        /// <summary>
        /// When the file is missing, the default dictionary is saved and then returned. The first
        /// run therefore creates the file, and later calls read it from disk.
        /// </summary>
        public static Dictionary<string, string> GetAllConfigs(String configFilePathAndName)
        {
            if (!File.Exists(configFilePathAndName))
            {
                Dictionary<string, string> defaultConfigs = GetDefaultConfigs();
                SafeConfig.AddAndSaveConfig(configFilePathAndName, FilePassword, defaultConfigs);
                return defaultConfigs;
            }
            // Both the file path and the FilePassword constant go to SafeConfig here, the same
            // pair used in the write calls.
            return SafeConfig.GetAllConfigs(configFilePathAndName, FilePassword);
        }

        /// <summary>
        /// Unlike the private overload, this one reads the whole file on every call. It returns
        /// null for a missing key, not string.Empty, so callers must check for null.
        /// </summary>
        public static string GetConfig(ConfigType configType)
        {
            IDictionary<string, string> allConfigs = GetAllConfigs();
            string configName = ConfigTypeUtil.ToFieldString(configType);
            if (allConfigs.Keys.Contains(configName))
                return allConfigs[configName];

            return null;
        }

        /// <summary>
        /// 获取所有默认配置
        /// </summary>
        /// <returns></returns>
        private static Dictionary<string, string> GetDefaultConfigs()
        {
            // Holds only the user password entry, set to string.Empty. Every other setting is
            // absent from a newly created file, so InitParams falls back to its built-in defaults
            // for them.
            Dictionary<string, string> defaultConfigs = new Dictionary<string, string>()
            {
                {ConfigTypeUtil.ToFieldString(ConfigType.用户密码),string.Empty},
            };
            return defaultConfigs;
        }
        #endregion
    }
}
