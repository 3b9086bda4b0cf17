/*
 * Describes the paged product-detail listing. ExternalProductDetailResponse wraps
 * ExternalProductDetailData, whose lstProduct rows are ExternalProductDetail records. Unlike the
 * product and price rows, details use camelCase keys and descriptive names. Each carries codes
 * with names for pattern, range, quality, unit, trademark and category, plus physical
 * measurements, VAT, unit price, English and Vietnamese-suffixed metadata, and HTML descriptions.
 */
using Common.Models.External;
using Newtonsoft.Json;

namespace Product.API.Models.External.ProductDetail
{
    public class ExternalProductDetail
    {
        /// <summary>
        /// Every string field stays null when its key is absent, and empty strings in the JSON come
        /// through as empty, not null.
        /// </summary>
        [JsonProperty("itemCode")]
        public string ItemCode { get; set; }
        [JsonProperty("productCode")]
        public string ProductCode { get; set; }

        [JsonProperty("productName")]
        public string ProductName { get; set; }

        [JsonProperty("patternCode")]
        public string PatternCode { get; set; }

        [JsonProperty("patternName")]
        public string PatternName { get; set; }

        [JsonProperty("rangeCode")]
        public string RangeCode { get; set; }

        [JsonProperty("rangeName")]
        public string RangeName { get; set; }

        [JsonProperty("qualityCode")]
        public string QualityCode { get; set; }

        [JsonProperty("qualityName")]
        public string QualityName { get; set; }

        [JsonProperty("unitCode")]
        public string UnitCode { get; set; }

        [JsonProperty("unitName")]
        public string UnitName { get; set; }

        [JsonProperty("tradeMarkCode")]
        public string TradeMarkCode { get; set; }

        [JsonProperty("tradeMarkName")]
        public string TradeMarkName { get; set; }

        /// <summary>
        /// Measurements, VAT and unit price are double rather than decimal. Length to VAT use the
        /// same type as the matching ProductInfo properties, so they copy across without
        /// conversion. Missing keys give 0.
        /// </summary>
        [JsonProperty("length")]
        public double Length { get; set; }

        [JsonProperty("width")]
        public double Width { get; set; }

        [JsonProperty("height")]
        public double Height { get; set; }

        [JsonProperty("weight")]
        public double Weight { get; set; }

        [JsonProperty("capacity")]
        public double Capacity { get; set; }

        [JsonProperty("vat")]
        public double VAT { get; set; }

        [JsonProperty("unitPrice")]
        public double UnitPrice { get; set; }

        /// <summary>
        /// updatedAt is a non-nullable DateTime, so a JSON null fails deserialization and an absent
        /// key yields DateTime.MinValue.
        /// </summary>
        [JsonProperty("updatedAt")]
        public DateTime UpdatedAt { get; set; }

        [JsonProperty("metaDescriptionEN")]
        public string MetaDescriptionEN { get; set; }

        [JsonProperty("metaDescriptionVN")]
        public string MetaDescriptionVN { get; set; }

        [JsonProperty("metaKeywordEN")]
        public string MetaKeywordEN { get; set; }

        [JsonProperty("metaKeywordVN")]
        public string MetaKeywordVN { get; set; }

        /// <summary>
        /// Read as a separate field; nothing here derives it from MetaKeywordVN.
        /// </summary>
        [JsonProperty("metaKeywordVNWOCharacter")]
        public string MetaKeywordVNWOCharacter { get; set; }

        [JsonProperty("metaTitleEN")]
        public string MetaTitleEN { get; set; }

        [JsonProperty("metaTitleVN")]
        public string MetaTitleVN { get; set; }

        [JsonProperty("color")]
        public string Color { get; set; }

        [JsonProperty("categoryCode")]
        public string CategoryCode { get; set; }

        [JsonProperty("categoryName")]
        public string CategoryName { get; set; }

        /// <summary>
        /// Held as plain strings exactly as received; the HTML markup is not parsed.
        /// </summary>
        [JsonProperty("descriptionEN_HTML")]
        public string DescriptionEN_HTML { get; set; }

        [JsonProperty("descriptionVN_HTML")]
        public string DescriptionVN_HTML { get; set; }
    }

    /// <summary>
    /// Paging envelope for detail rows: the totals are integers while page is text, so a numeric
    /// page value is stored as its string form.
    /// </summary>
    public class ExternalProductDetailData
    {
        [JsonProperty("totalRecord")]
        public int totalRecord { get; set; }
        [JsonProperty("totalPage")]
        public int totalPage { get; set; }
        [JsonProperty("page")]
        public string page { get; set; }
        /// <summary>
        /// lstProduct is null when the key is missing, so check it before iterating.
        /// </summary>
        [JsonProperty("lstProduct")]
        public List<ExternalProductDetail> lstProduct { get; set; }
    }

    public class ExternalProductDetailResponse : ExternalResultObject
    {
        [JsonProperty("Data")]
        public ExternalProductDetailData Data { get; set; }
    }
}
