/*
 * Paging and sorting options: direction, column name, a date range and search text. Each one may
 * be left null, and the tests page with a null direction.
 */
using System.ComponentModel;

namespace PagingControlProject
{
    public class SortData
    {
        public ListSortDirection? ListSortDirection { get; set; }
        public string ColumnName { get; set; }
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
        public string SearchText { get; set; }
    }
}
