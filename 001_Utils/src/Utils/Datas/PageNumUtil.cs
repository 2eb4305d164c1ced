/*
 * Computes how many pages are needed to hold a given item count at a fixed number of items per
 * page.
 */
using System;

namespace Utils.Datas
{
    public class PageNumUtil
    {
        /// <summary>
        /// 计算总共多少页
        /// </summary>
        /// <param name="maxCountPerPage">maxCountPerPage参数不允许为0</param>
        public static int GetTotalPageCount(long count, long maxCountPerPage)
        {
            if (maxCountPerPage == 0) throw new ApplicationException("maxCountPerPage参数不允许为0");
            int totalPage = (int)(count / maxCountPerPage);
            // Rounds up a partial page: 13 items at 6 per page gives 2, then 3.
            if (count % maxCountPerPage > 0)
                totalPage = totalPage + 1;
            return totalPage;
        }
    }
}
