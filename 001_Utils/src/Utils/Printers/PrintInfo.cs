/*
 * Holds print settings as plain auto-properties with no logic and no defaults, so the lists stay
 * null, the numbers zero and the flags false until a caller fills them. Blocks of text come with
 * their own font size, such as 表前信息 with 表前信息字号 and the footer lines with 页脚前信息字号 and 页脚后信息字号.
 */
using System.Collections.Generic;

namespace Utils.Printers
{
    /// <summary>
    /// 打印设置，由BillDataPaginator交给DrawPage
    /// </summary>
    public class PrintInfo
    {
        public IList<string> 表前信息 { get; set; }
        public double 表前信息字号 { get; set; }

        public string 标题 { get; set; }
        public string 单号 { get; set; }
        public double 标题字号 { get; set; }
        public double 标题左边距 { get; set; }

        public double 表头页宽 { get; set; }
        public double 正文字号 { get; set; }
        public double 页脚字号 { get; set; }
        public double 正文左边距 { get; set; }
        public double 顶边距 { get; set; }
        public int 清单每页最大行数 { get; set; }
        public int 表头标签文字最大个数 { get; set; }
        public int 表头列数 { get; set; }
        public double 行距 { get; set; }

        public bool 是否打印页码 { get; set; }
        public bool 是否打印打印人 { get; set; }
        public bool 是否打印打印时间 { get; set; }
        public string 打印人 { get; set; }

        public bool 是否允许合计 { get; set; }
        public IList<string> 合计列的列名 { get; set; }

        public IList<string> 页脚前信息 { get; set; }
        public IList<string> 页脚后信息 { get; set; }
        public double 页脚前信息字号 { get; set; }
        public double 页脚后信息字号 { get; set; }

        /// <summary>
        /// One dictionary per entry; the keys and their meaning are set by the code that fills and
        /// reads this list.
        /// </summary>
        public List<Dictionary<string, string>> 表头信息 { get; set; }
        public List<double> 清单每列列宽 { get; set; }
    }
}
