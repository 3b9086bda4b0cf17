namespace Common.Models
{
    /// <summary>
    /// Paging, keyword and sort fields shared by the search DTOs.
    /// </summary>
    public class SearchFilter
    {
        public int PageIndex { get; set; } = 1;
        public int PageSize { get; set; } = 10;
        public string? Keyword { get; set; }
        public string? SortBy { get; set; }
        public bool IsDescSort { get; set; }
    }
}
