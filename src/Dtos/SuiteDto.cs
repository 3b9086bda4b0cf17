/*
 * Suite entry returned by the suite lookup, with a range code and name.
 */
namespace Product.API.Dtos;

public class SuiteDto
{
    public string RangeCode { get; set; }
    public string RangeName { get; set; }
}
