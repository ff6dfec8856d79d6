/*
 * Returns one page of rows as a new table with the source's schema.
 */
using System;
using System.Data;

namespace SystemComm
{
    /// <summary>
    /// 内存分页
    /// </summary>
    public class Pager
    {
        /// <summary>
        /// 取出表中第pageIndex页（从1开始）的行，列与原表相同；页码超出时返回空表
        /// </summary>
        public static DataTable GetPagedTable(DataTable dt, int pageIndex, int pageSize)
        {
            if (pageIndex < 1)
            {
                pageIndex = 1;
            }
            DataTable newdt = dt.Clone();
            // Page 3 of size 10 starts at row 20. With 25 rows, rowend is capped at 25, giving
            // rows 20 to 24. A start past the end copies nothing.
            int rowbegin = (pageIndex - 1) * pageSize;
            int rowend = Math.Min(rowbegin + pageSize, dt.Rows.Count);
            for (int i = rowbegin; i < rowend; i++)
            {
                newdt.ImportRow(dt.Rows[i]);
            }
            return newdt;
        }
    }
}
