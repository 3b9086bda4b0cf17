/*
 * Serves product catalog queries by joining product detail rows with price rows from an external
 * API through ApiService and caching both the raw lists and the merged result in ICacheService.
 * Every cache entry uses the same expiration, which is read from configuration. Each read endpoint
 * goes through GetProductInfos. On a cache miss, it pulls details and prices through their own
 * cached getters, merges them in MapProduct, and removes duplicate Ids on every call. The search
 * endpoint filters, sorts and pages that in-memory list. The role endpoints first narrow the
 * requested quality codes to those granted by the caller's role claims, which have the form
 * prefix, dot, code. ClearCache drops all four keys so the next request rebuilds everything.
 */
using Common.Services.Cache;
using log4net;
using LinqKit;
using Newtonsoft.Json;
using Services.Controllers;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Authorization;
using System.Reflection;
using System.Security.Claims;
using Product.API.Dtos;
using Common.Utilities;
using Common.Models;
using System.ComponentModel.DataAnnotations;
using Product.API.Services;
using Product.API.Models.External.ProductDetail;
using Product.API.Models.External.Product;
using Product.API.Models;
using AutoMapper;

namespace Product.API.Controllers
{
    /// <summary>
    /// Every action requires an authenticated user unless it carries AllowAnonymous.
    /// </summary>
    [Authorize]
    public class ProductController:BaseAPIController
    {
        #region Fields

        private readonly IConfiguration configuration;
        private readonly ApiService apiService;
        private readonly ICacheService cacheService;
        private readonly IMapper _mapper;
        /// <summary>
        /// The logger is named after the declaring type, ProductController, so every message here
        /// shares one logger.
        /// </summary>
        private ILog _Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType!);

        /// <summary>
        /// The -1 is replaced in the constructor. The constructor parses the configured value, and
        /// that value is the one passed to every GetOrSet call.
        /// </summary>
        private readonly double _CacheExpirationDate = -1;
        private readonly string KEY_PRODUCT_PRICES = "ProductPrices";
        /// <summary>
        /// These two cache keys share one declaration. ClearCacheProduct removes them together with
        /// the other two keys.
        /// </summary>
        private readonly string KEY_PRODUCT_DETAILS = "ProductDetails", KEY_PRODUCT_FILES = "ProductFiles";
        private readonly string KEY_PRODUCT_INFOS = "ProductInfos";
        #endregion
        /// <summary>
        /// Dependencies come from DI. The constructor fails if the CacheExpirationDate setting is
        /// missing or cannot be parsed.
        /// </summary>
        public ProductController(ApiService apiService, ICacheService cacheService, IMapper mapper, IConfiguration configuration)
        {
            this.apiService = apiService;
            this.cacheService = cacheService;
            _mapper = mapper;
            this.configuration = configuration;
            // double.Parse uses the current culture and throws on a null or non-numeric setting,
            // so a bad setting stops the controller from being constructed.
            this._CacheExpirationDate = double.Parse(configuration["CacheExpirationDate"]);
        }

        /// <summary>
        /// Returns the cached detail list, and fetches it from the API only when the key is absent.
        /// </summary>
        private async Task<List<ExternalProductDetail>> GetProductDetails()
        {
            var productDetails = await cacheService.GetOrSet(KEY_PRODUCT_DETAILS, async () =>
            {
                _Log.Info("Không tìm thấy cache GetProductDetails, đang lấy data ...");
                var response = await apiService.GetProductInfor();
                // A null response becomes a null list here. The coalesce below turns that into an
                // empty list for the caller.
                return response?.lstProduct;
            }, this._CacheExpirationDate);
            // Callers such as MapProduct dereference this list without checks, so the result is
            // never null.
            return productDetails ?? new List<ExternalProductDetail>();
        }
        /// <summary>
        /// Follows the same cache-or-fetch pattern as GetProductDetails, but for price rows under
        /// KEY_PRODUCT_PRICES.
        /// </summary>
        private async Task<List<ExternalProductPrice>> GetProductPrices()
        {
            var productPrices = await cacheService.GetOrSet(KEY_PRODUCT_PRICES, async () =>
            {
                _Log.Info("Không tìm thấy cache GetProductPrices, đang lấy data ...");
                var response = await apiService.GetProductInforNT();
                return response?.lstProduct;
            }, this._CacheExpirationDate);
            return productPrices ?? new List<ExternalProductPrice>();
        }
        /// <summary>
        /// Follows the same cache-or-fetch pattern for file entries under KEY_PRODUCT_FILES.
        /// </summary>
        private async Task<List<Models.External.File.ExternalProductFile>> GetProductFiles()
        {
            var productFiles = await cacheService.GetOrSet(KEY_PRODUCT_FILES, async () =>
            {
                _Log.Info("Không tìm thấy cache GetProductFiles, đang lấy data ...");
                var response = await apiService.SearchFile();
                return response?.items;
            }, this._CacheExpirationDate);
            return productFiles ?? new List<Models.External.File.ExternalProductFile>();
        }
        /// <summary>
        /// Returns the merged product list, or null when the cached or built value is null.
        /// </summary>
        private async Task<List<ProductInfo>?> GetProductInfos()
        {

            try
            {
                var productInfos = await cacheService.GetOrSet(KEY_PRODUCT_INFOS, async () =>
                {
                    _Log.Info("Không tìm thấy cache GetProductInfos, đang lấy data ...");
                    // These getters have their own cache entries, so a rebuilt merged list may
                    // combine raw lists that were cached at different moments.
                    var productDetails = await GetProductDetails();
                    var productPrices = await GetProductPrices();
                    // The merge here receives an empty file list, so no file entry can match a
                    // product in this path.
                    var  productFiles = new List<Models.External.File.ExternalProductFile>();
                    return MapProduct(productPrices, productDetails, productFiles);
                }, this._CacheExpirationDate);
                // Keeps the first product for each Id. Details [A, A, B] map to three products and
                // return two. The grouping runs on every call and is not stored, so the cached
                // list keeps its duplicates.
                return productInfos?.GroupBy(item => item.Id)
                                .Select(group => group.First())
                                .ToList();
            }
            catch (Exception ex)
            {
                // The expiration value is logged to help diagnose failures. The bare throw then
                // rethrows with the original stack trace.
                _Log.Info("_CacheExpirationDate = "+_CacheExpirationDate);
                _Log.Error(ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Builds one ProductInfo per detail row. Each row gets every price row whose MAKH equals
        /// the product's ItemCode, plus the file list of the first file entry with the same Id.
        /// </summary>
        private List<ProductInfo>? MapProduct(
            List<ExternalProductPrice> productPrices, 
            List<ExternalProductDetail> productDetails,
            List<Models.External.File.ExternalProductFile> productFiles)
        {
            try
            {
                _Log.Info("Bắt đầu map dữ liệu ...");
                var result = new List<ProductInfo>();
                // Groups prices once by MAKH, so each product lookup avoids rescanning the whole
                // price list.
                var productPricesLookup = productPrices.ToLookup(x => x.MAKH);
                foreach (var productDetail in productDetails.ToList())
                {
                    var product = new ProductInfo
                    {
                        Id = productDetail.ItemCode,
                        Name = productDetail.ProductName,
                        BrandId = productDetail.TradeMarkCode,
                        BrandName = productDetail.TradeMarkName,
                        SuiteId = productDetail.RangeCode,
                        SuiteName = productDetail.RangeName,
                        PatternId = productDetail.PatternCode,
                        PatternName = productDetail.PatternName,
                        Capacity = productDetail.Capacity,
                        Color = productDetail.Color,
                        Height = productDetail.Height,
                        Length = productDetail.Length,
                        Weight = productDetail.Weight,
                        Width = productDetail.Width,
                        VAT = productDetail.VAT,
                        MetaDescriptionEN = productDetail.MetaDescriptionEN,
                        MetaDescriptionVN = productDetail.MetaDescriptionVN,
                        MetaKeywordEN = productDetail.MetaKeywordEN,
                        MetaKeywordVN = productDetail.MetaKeywordVN,
                    };
                    // A lookup on a missing key yields an empty sequence, so a product with no
                    // price rows keeps an empty Prices list.
                    var prices = productPricesLookup[product.Id];
                    foreach (var price in prices)
                    {
                        // Price and SellingPrice are both taken from DGBAN.
                        product.Prices.Add(new PriceInfo
                        {
                            QualityCode = price.MACL,
                            QualityName = price.CL,
                            UnitCode = price.DVT,
                            UnitName = price.TENDVT,
                            Price = price.DGBAN,
                            PriceStatus = price.TTGia,
                            PriceType = price.LOAIDG,
                            SellingPrice = price.DGBAN,
                            InvLiqPrice = price.DGGT,
                            OriginalPrice = price.DGML,
                            BrandDiscount = price.CKTH,
                            UpdatedDate = price.UpdatedAt,
                            TG_CAD = price.TG_CAD,
                            NT_CAD = price.NT_CAD,
                            FOB_CAD= price.FOB_CAD,
                            TG_ER = price.TG_ER,
                            NT_ER= price.NT_ER,
                            FOB_ER= price.FOB_ER,
                            TG_EUR= price.TG_EUR,
                            NT_EUR= price.NT_EUR,
                            FOB_EUR= price.FOB_EUR,
                            TG_FRA= price.TG_FRA,
                            NT_FRA= price.NT_FRA,
                            FOB_FRA= price.FOB_FRA,
                            TG_GBP= price.TG_GBP,
                            NT_GBP= price.NT_GBP,
                            FOB_GBP= price.FOB_GBP,
                            TG_JPY= price.TG_JPY,
                            NT_JPY= price.NT_JPY,
                            FOB_JPY= price.FOB_JPY,
                            TG_LAK= price.TG_LAK,
                            NT_LAK= price.NT_LAK,
                            FOB_LAK= price.FOB_LAK,
                            TG_MMK= price.TG_MMK,
                            NT_MMK= price.NT_MMK,
                            FOB_MMK= price.FOB_MMK,
                            TG_PLTL= price.TG_PLTL,
                            NT_PLTL= price.NT_PLTL,
                            FOB_PLTL= price.FOB_PLTL,
                            TG_RDG= price.TG_RDG,
                            NT_RDG= price.NT_RDG,
                            FOB_RDG= price.FOB_RDG,
                            TG_SD= price.TG_SD,
                            NT_SD= price.NT_SD,
                            FOB_SD= price.FOB_SD,
                            TG_STL3= price.TG_STL3,
                            NT_STL3= price.NT_STL3,
                            FOB_STL3= price.FOB_STL3,
                            TG_UER= price.TG_UER,
                            NT_UER= price.NT_UER,
                            FOB_UER= price.FOB_UER,
                            TG_USD= price.TG_USD,
                            NT_USD= price.NT_USD,
                            FOB_USD = price.FOB_USD,
                        });
                    }

                    // Only the first file entry with a matching Id is used. When none matches,
                    // null is handed to the mapper.
                    var productFileTemp = productFiles.FirstOrDefault(x => x.Id == product.Id)?.ListFiles;
                    product.Files.AddRange(_mapper.Map<List<Product.API.Models.FileInfo>>(productFileTemp));
                    result.Add(product);
                }
                _Log.Info("... Đã map thành công: " + result.Count);
                return result;
            }
            catch (Exception ex)
            {
                _Log.Error(ex.Message);
                throw;
            }
        }

        /// <summary>
        /// True only when the user holds a role claim equal to the seller prefix, a dot and the
        /// code. With prefix P and code 10, only a role "P.10" passes.
        /// </summary>
        private bool CheckSellerType(string qualityCode)
        {
            IEnumerable<string> userRoles = User.Claims
                .Where(x => x.Type.Equals(ClaimTypes.Role))
                .Select(x => x.Value)
                .Where(x => x.StartsWith(AppConfig.PrefixSellerRoleTemplate));
            if (userRoles.Contains(AppConfig.PrefixSellerRoleTemplate + "." + qualityCode))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Returns 404 when the merged list is null, and an empty success when the list exists but
        /// has no product with this id.
        /// </summary>
        [HttpGet("detail/{id}")]
        public async Task<IActionResult> GetProduct([Required] string id)
        {
            try
            {
                var products = await GetProductInfos();
                if (products == null)
                {
                    return NotFound();
                }
                var product = products.FirstOrDefault(x => x.Id == id);
                if (product == null)
                {
                    return GetSuccess();
                }
                else
                {
                    return ResultSuccess(product);
                }
            }
            catch (Exception ex)
            {
                // Exceptions become a 500 response carrying the exception message.
                return ResultError(ex.Message, StatusCodes.Status500InternalServerError);
            }
        }

        /// <summary>
        /// Lists the quality codes granted to the caller by removing "prefix." from each seller
        /// role. A role "P.10" yields "10".
        /// </summary>
        [HttpGet("GetQualityCodesByRole")]
        public IActionResult GetQualityCodesByRole()
        {
            try
            {
                IEnumerable<string> userRoles = User.Claims
                    .Where(x => x.Type.Equals(ClaimTypes.Role))
                    .Select(x => x.Value)
                    .Where(x => x.StartsWith(AppConfig.PrefixSellerRoleTemplate)).Select(x => x.Replace(AppConfig.PrefixSellerRoleTemplate+".",""));
                return ResultSuccess(userRoles);
            }
            catch (Exception ex)
            {
                return ResultError(ex.Message, StatusCodes.Status500InternalServerError);
            }
        }

        /// <summary>
        /// Narrows the requested quality codes to those the caller's roles allow, then runs the
        /// normal product search with them.
        /// </summary>
        [HttpGet("GetProductByRole")]
        public async Task<IActionResult> GetProductByRole([Required][FromQuery] SearchProductDto searchProductDto)
        {
            try
            {
                // The split does not trim, so " 10" is checked as written, including the space.
                List<string> qualityCodes = searchProductDto.QualityCodes?.Split(",").ToList() ?? new List<string>();
                // Removal works on this copy, because removing from the list being enumerated
                // would throw InvalidOperationException.
                var qualityCodesList = qualityCodes.ToList();
                foreach (var item in qualityCodes)
                {
                    if (!CheckSellerType(item))
                    {
                        qualityCodesList.Remove(item);
                    }
                }
                // An empty or missing QualityCodes splits into at most one empty code, and that
                // code only survives if a role equals the prefix plus a dot. Usually this branch
                // then returns an empty page with total 0 and page 1.
                if (qualityCodesList.Count == 0)
                {
                    return ResultSuccess(new Paging<ProductInfoDto>(new List<ProductInfoDto>(),0, 1, searchProductDto.PageSize));
                }
                else
                {
                    // Rewrites the DTO with the permitted codes only, so the delegated search
                    // filters and sorts by those codes.
                    searchProductDto.QualityCodes = string.Join(",", qualityCodesList);
                    return await GetProduct(searchProductDto);
                }

            }
            catch (Exception ex)
            {
                return ResultError(ex.Message, StatusCodes.Status500InternalServerError);
            }
        }


        /// <summary>
        /// AllowAnonymous overrides the class-level Authorize for this action only.
        /// </summary>
        [AllowAnonymous]
        [HttpGet("DemoGet")]
        public IActionResult DemoGet()
        {
            
            return Content("ok con de");
        }

        /// <summary>
        /// Filters the merged product list with optional criteria, sorts it by name or price, and
        /// returns one page as ProductInfoDto. The total in the response is the count after
        /// filtering.
        /// </summary>
        [HttpGet("products")]
        public async Task<IActionResult> GetProduct([Required][FromQuery] SearchProductDto searchProductDto)
        {
            try
            {
                _Log.Info("Bắt đầu lấy GetProduct");
                var productInfos = await GetProductInfos();
                if (productInfos == null)
                {
                    return GetSuccess();
                }
                // Starts from an always-true predicate, so each supplied criterion narrows the
                // result with And, and no criterion returns everything.
                var filter = PredicateBuilder.New<ProductInfo>(x => true);
                if (!string.IsNullOrEmpty(searchProductDto.ProductIds))
                {
                    // The split runs inside the lambda, so it repeats for every product. Entries
                    // are trimmed, so "A, B" matches Ids A and B.
                    filter = filter.And(x => searchProductDto.ProductIds.Split(',', StringSplitOptions.TrimEntries).Contains(x.Id));
                }

                if (!string.IsNullOrEmpty(searchProductDto.BrandIds))
                {
                    filter = filter.And(x => searchProductDto.BrandIds.Split(',', StringSplitOptions.TrimEntries).Contains(x.BrandId));
                }
                if (!string.IsNullOrEmpty(searchProductDto.SuiteIds))
                {
                    filter = filter.And(x => searchProductDto.SuiteIds.Split(',', StringSplitOptions.TrimEntries).Contains(x.SuiteId));
                }

                if (!string.IsNullOrEmpty(searchProductDto.PatternIds))
                {
                    filter = filter.And(x => searchProductDto.PatternIds.Split(',', StringSplitOptions.TrimEntries).Contains(x.PatternId));
                }

                if (!string.IsNullOrEmpty(searchProductDto.QualityCodes))
                {
                    // A product matches when any of its prices has one of the listed quality
                    // codes.
                    filter = filter.And(x =>
                            x.Prices.Any(y => searchProductDto.QualityCodes.Split(',', StringSplitOptions.TrimEntries).Contains(y.QualityCode)));

                }
                if (!string.IsNullOrEmpty(searchProductDto.Keyword))
                {
                    // Matches an exact Id, or a name that contains the keyword after lowercasing
                    // and RemoveDiacritics, or after removing spaces and applying ToSlug.
                    filter = filter.And(x => x.Id == searchProductDto.Keyword
                    || x.Name.ToLower().RemoveDiacritics().Contains(searchProductDto.Keyword.ToLower().RemoveDiacritics())
                    || x.Name.Replace(" ", "").ToSlug().Contains(searchProductDto.Keyword.Replace(" ", "").ToSlug())
                    );

                }


                // Compiles the combined expression into a delegate and runs it in memory over the
                // cached list.
                var result = productInfos.Where(filter.Compile()).ToList();
                var productsData = new List<ProductInfo>();
                switch (searchProductDto.SortBy)
                {
                    case "Prices":
                        var qualityCodes = searchProductDto.QualityCodes?.Split(',', StringSplitOptions.TrimEntries);
                        if (searchProductDto.IsDescSort)
                        {
                            // The sort key is the Price of the first price row whose code is in
                            // the requested list, or of the first price row when no codes are
                            // given. A product without such a row gets a null key, and the default
                            // comparer orders null before any value.
                            productsData = result.OrderByDescending(x => x.Prices.FirstOrDefault(y => qualityCodes?.Contains(y.QualityCode) ?? true)?.Price).ToList();
                        }
                        else
                        {
                            productsData = result.OrderBy(x => x.Prices.FirstOrDefault(y => qualityCodes?.Contains(y.QualityCode) ?? true)?.Price).ToList();
                        }
                        break;
                    // Any other SortBy value, including null, sorts by Name.
                    default:
                        if (searchProductDto.IsDescSort)
                        {
                            productsData = result.OrderByDescending(x => x.Name).ToList();
                        }
                        else
                        {
                            productsData = result.OrderBy(x => x.Name).ToList();
                        }
                        break;
                }



                // With PageIndex 3 and PageSize 20, skip is 40, so items 41 to 60 are returned. A
                // negative skip is treated by Skip as zero.
                int skip = (searchProductDto.PageIndex - 1) * searchProductDto.PageSize;
                List<ProductInfo> productsResult = productsData.Skip(skip).Take(searchProductDto.PageSize).ToList();
                // The JSON round trip copies matching property names from ProductInfo into
                // ProductInfoDto. Properties the DTO lacks are dropped.
                var productsDto = JsonConvert.DeserializeObject<List<ProductInfoDto>>(JsonConvert.SerializeObject(productsResult));

                var data = new Paging<ProductInfoDto>(productsDto, result.Count, searchProductDto.PageIndex, searchProductDto.PageSize);
                return ResultSuccess(data);

            }
            catch (Exception ex)
            {
                _Log.Error(ex.Message);
                return ResultError(ex.Message, StatusCodes.Status500InternalServerError);
            }
        }


        /// <summary>
        /// Removes the raw lists as well as the merged list. Removing only the merged key would let
        /// the next rebuild reuse the cached details and prices.
        /// </summary>
        [HttpDelete("ClearCache")]
        public IActionResult ClearCacheProduct()
        {
            try
            {
                cacheService.Remove(KEY_PRODUCT_PRICES);
                cacheService.Remove(KEY_PRODUCT_DETAILS);
                cacheService.Remove(KEY_PRODUCT_FILES);
                cacheService.Remove(KEY_PRODUCT_INFOS);
                _Log.Info("Đã xóa cache ");
                return GetSuccess();
            }
            catch (Exception ex)
            {
                return ResultError(ex.Message, StatusCodes.Status500InternalServerError);
            }
        }

        [HttpGet("detail-extend/{id}")]
        public IActionResult ProductDetailExtend(string id)
        {
            try
            {
                return GetSuccess();
            }
            catch (Exception ex)
            {
                return ResultError(ex.Message, StatusCodes.Status500InternalServerError);
            }
        }
    }
}
