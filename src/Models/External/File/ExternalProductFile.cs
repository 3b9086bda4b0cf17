/*
 * Describes one product entry in a file response: its files, avatar, image and video counts, and
 * the brand, suite and pattern it belongs to.
 */
using Common.Models.External;
using Newtonsoft.Json;

namespace Product.API.Models.External.File
{
    public class ExternalProductFile
    {
        [JsonProperty("listFiles")]
        public List<ExternalFile> ListFiles { get; set; }

        [JsonProperty("avatar")]
        public string Avatar { get; set; }

        [JsonProperty("countImage")]
        public int CountImage { get; set; }

        [JsonProperty("countVideo")]
        public int CountVideo { get; set; }

        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("brandId")]
        public string BrandId { get; set; }

        [JsonProperty("brandName")]
        public string BrandName { get; set; }

        [JsonProperty("suiteId")]
        public string SuiteId { get; set; }

        [JsonProperty("suiteName")]
        public string SuiteName { get; set; }

        [JsonProperty("patternId")]
        public string PatternId { get; set; }

        [JsonProperty("patternName")]
        public string PatternName { get; set; }

        /// <summary>
        /// Typed as object, so Newtonsoft.Json keeps whatever JSON appears here as a JToken or a
        /// primitive instead of binding it to a class.
        /// </summary>
        [JsonProperty("listProducts")]
        public object ListProducts { get; set; }
    }
}
