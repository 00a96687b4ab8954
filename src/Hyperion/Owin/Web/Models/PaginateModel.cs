/*
 * Paging input with a 1-based page number; repositories skip (CurrentPage - 1) * PageSize rows.
 */
namespace Hyperion.Owin.Web.Models
{
    public class PaginateModel
    {
        public int CurrentPage { get; set; } = 1;
        public int PageSize { get; set; } = 20;
    }
}
