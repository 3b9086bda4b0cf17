/*
 * Defines the product model that ProductInfoDto maps onto. It holds identity, brand, suite and
 * pattern references, dimensions, metadata text, and nested price, file and child-product lists.
 */
namespace Product.API.Models
{
    public class ProductInfo
    {
        /// <summary>
        /// Id starts as an empty string and the three lists start empty, so a new instance has no
        /// nulls there until a mapper or caller assigns one.
        /// </summary>
        public string Id { get; set; } = "";
        public string Name { get; set; }
        public List<PriceInfo> Prices { get; set; } = new List<PriceInfo>();
        public List<FileInfo> Files { get; set; } = new List<FileInfo>();
        public string BrandId { get; set; }
        public string BrandName { get; set; }
        public string SuiteId { get; set; }
        public string SuiteName { get; set; }
        public string PatternId { get; set; }
        public string PatternName { get; set; }
        public double Length { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public double Weight { get; set; }
        public double Capacity { get; set; }
        public double VAT { get; set; }

        /// <summary>
        /// Self-referential: each child is another ProductInfo with its own lists, so the data can
        /// form a tree of any depth.
        /// </summary>
        public List<ProductInfo> ListProducts { get; set; } = new List<ProductInfo>();
        public string MetaDescriptionEN { get; set; }
        public string MetaDescriptionVN { get; set; }
        public string MetaKeywordEN { get; set; }
        public string MetaKeywordVN { get; set; }
        public string Color { get; set; }
    }
}
