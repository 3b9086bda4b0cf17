/*
 * Search filter extended with product, quality, brand, suite and pattern id strings, a recursion
 * flag, and a status that starts at -1.
 */
using Common.Models;

namespace Product.API.Dtos;

public class SearchProductDto : SearchFilter
{
    public string ProductIds { get; set; }
    public string QualityCodes { get; set; }
    public string BrandIds { get; set; }
    public string SuiteIds { get; set; }
    public string PatternIds { get; set; }

    public bool IsRecursive { get; set; }
    public int Status { get; set; } = -1;
}
