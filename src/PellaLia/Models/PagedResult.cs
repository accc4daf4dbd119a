/*
 * Paging data for list pages. PagedResultBase holds the current page and the pager window, and
 * PagedResult<T> adds the items and record counts.
 */
using System;
using System.Collections.Generic;

namespace PellaLia.Models
{
    public class PagedResultBase
    {
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
        public int PageCount { get; set; }
        public string BaseUrl { get; set; }
        /// <summary>
        /// Start and End bound a window of up to seven page links around PageIndex. With PageIndex
        /// 2 and PageCount 10 they are 1 and 5; with PageIndex 9 they are 6 and 10.
        /// </summary>
        public int Start
        {
            get
            {
                return Math.Max(PageIndex - 3, 1);
            }
        }
        public int End
        {
            get
            {
                return Math.Min(PageIndex + 3, PageCount);
            }
        }
    }

    public class PagedResult<T> : PagedResultBase where T : class
    {
        public List<T> Items { get; set; }
        public int TotalRecords { get; set; }
        public int RecordPerPage { get; set; }
        public int Skip { get; set; }
    }
}
