/*
 * Carries a pattern's code and display name as a plain data holder.
 */
using Microsoft.AspNetCore.Mvc;

namespace Product.API.Dtos
{
    public class PatternDto
    {
        public string PatternCode { get; set; }
        public string PatternName { get; set; }
    }
}
