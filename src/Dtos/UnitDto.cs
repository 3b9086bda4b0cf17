/*
 * Unit entry returned by the unit lookup, with a code and name.
 */
namespace Product.API.Dtos
{
    public class UnitDto
    {
        public string UnitCode { get; set; }
        public string UnitName { get; set; }
    }
}
