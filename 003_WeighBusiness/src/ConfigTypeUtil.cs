/*
 * Turns each ConfigType value into a fixed English setting-name string through an extension
 * method. The strings fall into groups: connection and login details, entry behaviour flags,
 * button and keyboard layout sizes, list limits, and print layout. Within the shown cases no two
 * values return the same string. A value with no case throws instead of returning a fallback name.
 */
using System;

namespace WeighBusiness
{
    public static class ConfigTypeUtil
    {
        /// <summary>
        /// Called as type.ToFieldString(); for example ConfigType.用户名 takes the third case and
        /// returns "UserName". Callers get exactly these strings, so editing one changes the name
        /// every caller uses.
        /// </summary>
        public static string ToFieldString(this ConfigType type)
        {
            switch (type)
            {
                case ConfigType.系统地址:
                    return "HostAddress";
                case ConfigType.终端名:
                    return "TerminalUser";
                case ConfigType.用户名:
                    return "UserName";
                case ConfigType.用户密码:
                    return "UserPassword";
                case ConfigType.存货分类:
                    return "GoodsClass";
                case ConfigType.背景图片名:
                    return "BackgroundImageName";
                case ConfigType.默认仓库:
                    return "DefaultStore";
                case ConfigType.默认客户:
                    return "DefaultBuyer";
                case ConfigType.数据库路径:
                    return "DatabasePath";
                case ConfigType.登陆客户端密码:
                    return "LoginPassword";
                // These cases name on/off or display choices for goods entry, such as the stock
                // check and what the goods buttons show.
                case ConfigType.开单超可用库存不允许保存:
                    return "CannotSaveWhenOverAvailableStock";
                case ConfigType.使用存货分类:
                    return "IsUseGoodsClass";
                case ConfigType.存货按钮上显示规格:
                    return "GoodsButtonShowType";
                case ConfigType.存货按钮上显示库存:
                    return "GoodsButtonShowStock";
                // Store, goods, goods-class and car buttons each map the same five measures:
                // height, distance, width, column count and row count. Only the prefix differs, so
                // for example Store gives "StoreButtonHeight" and Car gives "CarButtonHeight".
                case ConfigType.仓库按钮高度:
                    return "StoreButtonHeight";
                case ConfigType.仓库按钮间距:
                    return "StoreButtonDistance";
                case ConfigType.仓库按钮宽度:
                    return "StoreButtonWidth";
                case ConfigType.仓库按钮列数:
                    return "StoreButtonColumnsCount";
                case ConfigType.仓库按钮行数:
                    return "StoreButtonRowsCount";
                case ConfigType.存货按钮高度:
                    return "GoodsButtonHeight";
                case ConfigType.存货按钮间距:
                    return "GoodsButtonDistance";
                case ConfigType.存货按钮宽度:
                    return "GoodsButtonWidth";
                case ConfigType.存货按钮列数:
                    return "GoodsButtonColumnsCount";
                case ConfigType.存货按钮行数:
                    return "GoodsButtonRowsCount";
                case ConfigType.存货分类按钮高度:
                    return "GoodsClassButtonHeight";
                case ConfigType.存货分类按钮间距:
                    return "GoodsClassButtonDistance";
                case ConfigType.存货分类按钮宽度:
                    return "GoodsClassButtonWidth";
                case ConfigType.存货分类按钮列数:
                    return "GoodsClassButtonColumnsCount";
                case ConfigType.存货分类按钮行数:
                    return "GoodsClassButtonRowsCount";
                case ConfigType.车辆按钮高度:
                    return "CarButtonHeight";
                case ConfigType.车辆按钮间距:
                    return "CarButtonDistance";
                case ConfigType.车辆按钮宽度:
                    return "CarButtonWidth";
                case ConfigType.车辆按钮列数:
                    return "CarButtonColumnsCount";
                case ConfigType.车辆按钮行数:
                    return "CarButtonRowsCount";
                // Keyboard sizes come first, then the buttons beside the keyboard, which add an
                // Offset name, then the buttons above it and the height of the area above it.
                case ConfigType.键盘按键宽度:
                    return "KeyButtonWidth";
                case ConfigType.键盘按键高度:
                    return "KeyButtonHeight";
                case ConfigType.键盘按键间距:
                    return "KeyButtonDistance";
                case ConfigType.键盘文字大小:
                    return "KeyButtonWordSize";
                case ConfigType.键盘区高度:
                    return "KeyButtonAreaHeight";
                case ConfigType.键盘区宽度:
                    return "KeyButtonAreaWidth";
                case ConfigType.键盘旁边按钮宽度:
                    return "ButtonsNearKeyButtonWidth";
                case ConfigType.键盘旁边按钮高度:
                    return "ButtonsNearKeyButtonHeight";
                case ConfigType.键盘旁边按钮间距:
                    return "ButtonsNearKeyButtonDistance";
                case ConfigType.键盘旁边按钮偏移:
                    return "ButtonsNearKeyButtonOffset";
                case ConfigType.键盘上方按钮宽度:
                    return "ButtonsUpKeyButtonWidth";
                case ConfigType.键盘上方按钮高度:
                    return "ButtonsUpKeyButtonHeight";
                case ConfigType.键盘上方按钮间距:
                    return "ButtonsUpKeyButtonDistance";
                case ConfigType.键盘上方区域高度:
                    return "ButtonsAreaUpKeyButtonHeight";
                case ConfigType.显示辅助线:
                    return "IsShowAuxiliaryLine";
                // Two row limits with different strings: this one yields "BillDetailMaxRows",
                // while 清单最大行数 further down yields "DetailMaxRows".
                case ConfigType.单据清单最大行数:
                    return "BillDetailMaxRows";
                case ConfigType.查询列表最大行数:
                    return "ListMaxRows";
                case ConfigType.清单存货列列宽:
                    return "GoodsNameColumnWidth";
                // From here on the names describe printed layout: header text, title, page
                // margins, font sizes, columns, footer text, printer choice, header layout, line
                // spacing, detail rows and the pre-print step.
                case ConfigType.表前信息:
                    return "InforsBeforeHead";
                case ConfigType.表前信息字号:
                    return "FontSize_InforsBeforeHead";
                case ConfigType.标题:
                    return "Title";
                case ConfigType.标题字号:
                    return "TitleFont";
                case ConfigType.标题左边距:
                    return "TitleMarginLeft";
                case ConfigType.页宽:
                    return "PageWidth";
                case ConfigType.左边距:
                    return "MarginLeft";
                case ConfigType.顶边距:
                    return "MarginTop";
                case ConfigType.字号:
                    return "FontSize";
                case ConfigType.页脚字号:
                    return "FontSize_Footer";
                // 列 and 列宽 return the plural names "ColumnNames" and "ColumnWidths".
                case ConfigType.列:
                    return "ColumnNames";
                case ConfigType.列宽:
                    return "ColumnWidths";
                case ConfigType.页脚前信息:
                    return "InforsBeforeFooter";
                case ConfigType.页脚后信息:
                    return "InforsAfterFooter";
                case ConfigType.页脚前信息字号:
                    return "FontSize_InforsBeforeFooter";
                case ConfigType.页脚后信息字号:
                    return "FontSize_InforsAfterFooter";
                case ConfigType.是否使用默认打印机打印:
                    return "IsUsingDefualtPrinter";
                case ConfigType.表头列数:
                    return "HeaderColumnsCount";
                case ConfigType.表头名称字数:
                    return "HeaderCharCount";
                case ConfigType.行距:
                    return "LineDistance";
                case ConfigType.清单最大行数:
                    return "DetailMaxRows";
                case ConfigType.打印前执行的操作:
                    return "OperatonsBeforePrint";
                // Any value not listed above lands here and raises ApplicationException. That
                // includes a new enum member that has no case yet, and an integer cast to
                // ConfigType that matches no named member.
                default:
                    throw new ApplicationException("未处理的类型");
            }
        }
    }
}
