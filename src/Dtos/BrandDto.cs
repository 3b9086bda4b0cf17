/*
 * Carries a trademark's code and display name as a plain data holder.
 */
using Microsoft.AspNetCore.Mvc;

namespace Product.API.Dtos
{
    public class BrandDto
    {
        public string TradeMarkCode { get; set; }
        public string TradeMarkName { get; set; }
    }
}
