/*
 * Describes the paged price listing from the external service, with exactly the same field set as
 * ExternalProduct. An ExternalProductPriceResponse carries an ExternalProductPriceData page, whose
 * lstProduct rows are ExternalProductPrice objects. The two row types share no base class, so a
 * column added to one must be added to the other by hand if both are to carry it.
 */
using Common.Models.External;
using Newtonsoft.Json;

namespace Product.API.Models.External.Product
{
    /// <summary>
    /// The string code fields MAKH to LOAIDG default to null when the response omits them.
    /// </summary>
    public class ExternalProductPrice
    {
        [JsonProperty("MAKH")]
        public string MAKH { get; set; }
        [JsonProperty("MAHH")]
        public string MAHH { get; set; }
        [JsonProperty("TENHH")]
        public string TENHH { get; set; }
        [JsonProperty("MAHOAVAN")]
        public string MAHOAVAN { get; set; }
        [JsonProperty("HOAVAN")]
        public string HOAVAN { get; set; }
        [JsonProperty("BO")]
        public string BO { get; set; }
        [JsonProperty("DVT")]
        public string DVT { get; set; }
        [JsonProperty("TENDVT")]
        public string TENDVT { get; set; }
        [JsonProperty("MACL")]
        public string MACL { get; set; }
        [JsonProperty("CL")]
        public string CL { get; set; }
        [JsonProperty("THUONGHIEU")]
        public string THUONGHIEU { get; set; }
        [JsonProperty("TTGia")]
        public string TTGia { get; set; }
        [JsonProperty("LOAIDG")]
        public string LOAIDG { get; set; }
        /// <summary>
        /// DGBAN, DGGT, DGML and CKTH are standalone decimals. Like every decimal here, each reads
        /// 0 when absent and causes a deserialization error on an explicit null.
        /// </summary>
        [JsonProperty("DGBAN")]
        public decimal DGBAN { get; set; }
        [JsonProperty("DGGT")]
        public decimal DGGT { get; set; }
        [JsonProperty("DGML")]
        public decimal DGML { get; set; }
        [JsonProperty("CKTH")]
        public decimal CKTH { get; set; }
        /// <summary>
        /// Price columns come in TG_, NT_ and FOB_ triples, one triple per suffix, with 14 suffixes
        /// and 42 properties in all, matching ExternalProduct column for column.
        /// </summary>
        [JsonProperty("TG_CAD")]
        public decimal TG_CAD { get; set; }
        [JsonProperty("NT_CAD")]
        public decimal NT_CAD { get; set; }
        [JsonProperty("FOB_CAD")]
        public decimal FOB_CAD { get; set; }

        [JsonProperty("TG_ER")]
        public decimal TG_ER { get; set; }
        [JsonProperty("NT_ER")]
        public decimal NT_ER { get; set; }
        [JsonProperty("FOB_ER")]
        public decimal FOB_ER { get; set; }
        [JsonProperty("TG_EUR")]
        public decimal TG_EUR { get; set; }
        [JsonProperty("NT_EUR")]
        public decimal NT_EUR { get; set; }
        [JsonProperty("FOB_EUR")]
        public decimal FOB_EUR { get; set; }
        [JsonProperty("TG_FRA")]
        public decimal TG_FRA { get; set; }
        [JsonProperty("NT_FRA")]
        public decimal NT_FRA { get; set; }
        [JsonProperty("FOB_FRA")]
        public decimal FOB_FRA { get; set; }
        [JsonProperty("TG_GBP")]
        public decimal TG_GBP { get; set; }
        [JsonProperty("NT_GBP")]
        public decimal NT_GBP { get; set; }
        [JsonProperty("FOB_GBP")]
        public decimal FOB_GBP { get; set; }
        [JsonProperty("TG_JPY")]
        public decimal TG_JPY { get; set; }
        [JsonProperty("NT_JPY")]
        public decimal NT_JPY { get; set; }
        [JsonProperty("FOB_JPY")]
        public decimal FOB_JPY { get; set; }
        [JsonProperty("TG_LAK")]
        public decimal TG_LAK { get; set; }
        [JsonProperty("NT_LAK")]
        public decimal NT_LAK { get; set; }
        [JsonProperty("FOB_LAK")]
        public decimal FOB_LAK { get; set; }
        [JsonProperty("TG_MMK")]
        public decimal TG_MMK { get; set; }
        [JsonProperty("NT_MMK")]
        public decimal NT_MMK { get; set; }
        [JsonProperty("FOB_MMK")]
        public decimal FOB_MMK { get; set; }
        [JsonProperty("TG_PLTL")]
        public decimal TG_PLTL { get; set; }
        [JsonProperty("NT_PLTL")]
        public decimal NT_PLTL { get; set; }
        [JsonProperty("FOB_PLTL")]
        public decimal FOB_PLTL { get; set; }
        [JsonProperty("TG_RDG")]
        public decimal TG_RDG { get; set; }
        [JsonProperty("NT_RDG")]
        public decimal NT_RDG { get; set; }
        [JsonProperty("FOB_RDG")]
        public decimal FOB_RDG { get; set; }
        [JsonProperty("TG_SD")]
        public decimal TG_SD { get; set; }
        [JsonProperty("NT_SD")]
        public decimal NT_SD { get; set; }
        [JsonProperty("FOB_SD")]
        public decimal FOB_SD { get; set; }
        [JsonProperty("TG_STL3")]
        public decimal TG_STL3 { get; set; }
        [JsonProperty("NT_STL3")]
        public decimal NT_STL3 { get; set; }
        [JsonProperty("FOB_STL3")]
        public decimal FOB_STL3 { get; set; }
        [JsonProperty("TG_UER")]
        public decimal TG_UER { get; set; }
        [JsonProperty("NT_UER")]
        public decimal NT_UER { get; set; }
        [JsonProperty("FOB_UER")]
        public decimal FOB_UER { get; set; }
        [JsonProperty("TG_USD")]
        public decimal TG_USD { get; set; }
        [JsonProperty("NT_USD")]
        public decimal NT_USD { get; set; }
        [JsonProperty("FOB_USD")]
        public decimal FOB_USD { get; set; }

        /// <summary>
        /// A missing UpdatedAt becomes DateTime.MinValue. Newtonsoft.Json parses ISO 8601 text into
        /// the DateTime, and a null value throws.
        /// </summary>
        [JsonProperty("UpdatedAt")]
        public DateTime UpdatedAt { get; set; }
    }

    /// <summary>
    /// Same paging envelope as ExternalProductData, but typed to price rows. page arrives as text
    /// while totalRecord and totalPage are integers, so a JSON number in page such as 3 is stored
    /// as "3".
    /// </summary>
    public class ExternalProductPriceData
    {
        [JsonProperty("totalRecord")]
        public int totalRecord { get; set; }
        [JsonProperty("totalPage")]
        public int totalPage { get; set; }
        [JsonProperty("page")]
        public string page { get; set; }
        /// <summary>
        /// An absent lstProduct leaves null rather than an empty list.
        /// </summary>
        [JsonProperty("lstProduct")]
        public List<ExternalProductPrice> lstProduct { get; set; }
    }

    /// <summary>
    /// Deserialize into this type for price calls. Its Data key is also matched case-insensitively
    /// as a fallback, so a lowercase data key binds too.
    /// </summary>
    public class ExternalProductPriceResponse : ExternalResultObject
    {
        [JsonProperty("Data")]
        public ExternalProductPriceData Data { get; set; }
    }
}
