/*
 * Holds one price row: quality and unit codes and names as nullable strings, a base price with its
 * status and type, further decimal price figures, and an update time. The first eleven properties
 * are followed by forty-two decimals that share one layout. Unset decimals stay 0 and an unset
 * UpdatedDate stays DateTime.MinValue, so a zero amount reads the same as one that was never
 * filled in.
 */
namespace Product.API.Models
{
    public class PriceInfo
    {
        public string? QualityCode { get; set; }
        public string? QualityName { get; set; }
        public string? UnitCode { get; set; }
        public string? UnitName { get; set; }
        public decimal Price { get; set; }
        public string? PriceStatus { get; set; }
        public string? PriceType { get; set; }

        public decimal SellingPrice { get; set; }
        public decimal InvLiqPrice { get; set; }
        public decimal OriginalPrice { get; set; }
        public decimal BrandDiscount { get; set; }
        /// <summary>
        /// From here to FOB_USD the properties come in triples for fourteen suffixes, always in
        /// TG_, NT_, FOB_ order; a new suffix needs all three to keep the pattern.
        /// </summary>
        public decimal TG_CAD { get; set; }
        public decimal NT_CAD { get; set; }
        public decimal FOB_CAD { get; set; }
        public decimal TG_ER { get; set; }
        public decimal NT_ER { get; set; }
        public decimal FOB_ER { get; set; }
        public decimal TG_EUR { get; set; }
        public decimal NT_EUR { get; set; }
        public decimal FOB_EUR { get; set; }
        public decimal TG_FRA { get; set; }
        public decimal NT_FRA { get; set; }
        public decimal FOB_FRA { get; set; }
        public decimal TG_GBP { get; set; }
        public decimal NT_GBP { get; set; }
        public decimal FOB_GBP { get; set; }
        public decimal TG_JPY { get; set; }
        public decimal NT_JPY { get; set; }
        public decimal FOB_JPY { get; set; }
        public decimal TG_LAK { get; set; }
        public decimal NT_LAK { get; set; }
        public decimal FOB_LAK { get; set; }
        public decimal TG_MMK { get; set; }
        public decimal NT_MMK { get; set; }
        public decimal FOB_MMK { get; set; }
        public decimal TG_PLTL { get; set; }
        public decimal NT_PLTL { get; set; }
        public decimal FOB_PLTL { get; set; }
        public decimal TG_RDG { get; set; }
        public decimal NT_RDG { get; set; }
        public decimal FOB_RDG { get; set; }
        public decimal TG_SD { get; set; }
        public decimal NT_SD { get; set; }
        public decimal FOB_SD { get; set; }
        public decimal TG_STL3 { get; set; }
        public decimal NT_STL3 { get; set; }
        public decimal FOB_STL3 { get; set; }
        public decimal TG_UER { get; set; }
        public decimal NT_UER { get; set; }
        public decimal FOB_UER { get; set; }
        public decimal TG_USD { get; set; }
        public decimal NT_USD { get; set; }
        public decimal FOB_USD { get; set; }

        /// <summary>
        /// Amounts use decimal rather than double, so base-ten values add exactly: 0.1m + 0.2m is
        /// exactly 0.3m.
        /// </summary>
        public DateTime UpdatedDate { get; set; }
    }
}
