/*
 * Fetches product details, product prices, file search results and category lists from external
 * HTTP services, returning each reply's Data part or null. GetToken obtains a bearer token and
 * caches it in a static field shared by every instance, and the price and category calls send it
 * together with a fixed MLToken header. Each call builds and disposes its own HttpClient, reads
 * the body as a string and deserializes it with Newtonsoft.Json into a wrapper whose Success flag
 * must be true. On a first 401 a call renews the token and repeats itself once. When the
 * configured environment is Development, the three product calls read JSON from test files instead
 * of sending requests.
 */
using AutoMapper;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Product.API.Models.External.File;
using Product.API.Models.External.Product;
using Product.API.Models.External.ProductDetail;
using Product.API.Models.External.Token;
using System.Net;
using System.Net.Http.Headers;
using System.Text;

namespace Product.API.Services
{
    public class ApiService
    {
        /// <summary>
        /// Process-wide cache of the last token; while it is null or empty, the next GetToken call
        /// without renewal logs in again.
        /// </summary>
        private static string? token;
        private readonly IMapper _mapper;
        /// <summary>
        /// The field initializer runs inside the constructor, so reflection yields ApiService as
        /// the logger's type.
        /// </summary>
        private readonly log4net.ILog _Log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod()!.DeclaringType!);

        public ApiService(IMapper mapper)
        {
            _mapper = mapper;
        }

        /// <summary>
        /// Returns the cached token unless reNewToken is set or the cache is empty; otherwise it
        /// posts the configured login body as JSON. A non-success status or Success false returns
        /// null but leaves any older cached token in place, so a later call without renewal still
        /// returns that token. Network and parse exceptions are not caught here and reach the
        /// caller.
        /// </summary>
        public async Task<string?> GetToken(bool reNewToken = false)
        {
            if (!reNewToken && !string.IsNullOrEmpty(token))
            {
                return token;
            }

            using var clientToken = new HttpClient();
            clientToken.BaseAddress = new Uri(AppConfig.ApiTokens_BaseUrl);
            var content = new StringContent(AppConfig.ApiTokens_Login_Data, Encoding.UTF8, "application/json");

            var response = await clientToken.PostAsync(AppConfig.ApiTokens_Login_Url, content);

            if (!response.IsSuccessStatusCode)
            {
                return null;
            }

            // read response content
            var responseContent = await response.Content.ReadAsStringAsync();

            // Parse the API response to get the Token value
            var result = JsonConvert.DeserializeObject<ExternalTokenResponse>(responseContent);
            if (result == null || !result.Success)
            {
                return null;
            }

            // A successful reply with no Data or no Token stores null, so the next call logs in
            // again.
            token = result.Data?.Token;
            return token;
        }

        /// <summary>
        /// Returns null on a missing token, a non-success status, or an unparsable or unsuccessful
        /// reply; any exception is caught and only its message is logged.
        /// </summary>
        public async Task<ExternalProductDetailData?> GetProductInfor(bool retried = false)
        {
            try
            {
                // The comparison is exact and case-sensitive, so any other value, including
                // "development", takes the remote branch; the Development branch needs no token
                // and ignores retried.
                if (AppConfig.AppEnviroment == "Development")
                {
                    // The path climbs four directories from the build output folder, so it depends
                    // on the output folder staying at the same depth below the repository root.
                    var filePath = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../Tests/Api/GetProductInfor.json"));

                    string responseContent = File.ReadAllText(filePath);

                    // Parse the API response
                    var result = JsonConvert.DeserializeObject<ExternalProductDetailResponse>(responseContent);
                    // JSON that deserializes to null gives null here; a missing file throws and
                    // ends in the catch below.
                    return result?.Data;
                }
                else
                {
                    // get token api
                    var token = await GetToken();

                    if (token == null)
                    {
                        return null;
                    }

                    using var client = new HttpClient();
                    // The request path is the configured URL and data strings joined with no
                    // separator, resolved against this base address.
                    client.BaseAddress = new Uri(AppConfig.ApiProductPrices_BaseUrl);

                    // set header
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
                    // The value is passed as a one-item list, so the request carries a single
                    // MLToken value.
                    client.DefaultRequestHeaders.Add("MLToken", new List<string?> { AppConfig.ApiProductPrices_Token });

                    // call api
                    var response = await client.GetAsync(AppConfig.ApiProductPrices_GetProductInfor_Url + AppConfig.ApiProductPrices_GetProductInfor_Data);

                    // On a first 401 the token is renewed and the whole method runs once more from the
                    // start, including the environment check and a fresh GetToken call; a second 401
                    // gives null.
                    if (response.StatusCode == HttpStatusCode.Unauthorized && !retried)
                    {
                        // The renewal result is not checked; if renewal fails, the cached token is
                        // unchanged and the repeat sends the same token again.
                        await GetToken(true);
                        return await GetProductInfor(true);
                    }

                    if (!response.IsSuccessStatusCode)
                    {
                        return null;
                    }

                    // read response content
                    var responseContent = await response.Content.ReadAsStringAsync();

                    // Parse the API response
                    var result = JsonConvert.DeserializeObject<ExternalProductDetailResponse>(responseContent);
                    if (result == null || !result.Success)
                    {
                        return null;
                    }

                    // Only success is logged; null returns on the other paths leave no log entry.
                    _Log.Info("... Lấy data thành công: GetProductInfor");

                    return result.Data;
                }
            }
            catch (Exception ex)
            {
                _Log.Error(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Same flow as GetProductInfor, but it uses the NT URL and data settings and returns the
        /// price payload, with the same single renewal and repeat on 401.
        /// </summary>
        public async Task<ExternalProductPriceData?> GetProductInforNT(bool retried = false)
        {
            try
            {
                if (AppConfig.AppEnviroment == "Development")
                {
                    // This is the same test file SearchFile reads; each method deserializes it
                    // into its own response type.
                    string filePath = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../Tests/Api/responseProductNT3.json"));

                    string responseContent = File.ReadAllText(filePath);

                    // Parse the API response
                    var result = JsonConvert.DeserializeObject<ExternalProductPriceResponse>(responseContent);
                    return result?.Data;
                }
                else
                {
                    // get token api
                    var token = await GetToken();

                    if (token == null)
                    {
                        return null;
                    }

                    using var client = new HttpClient();
                    client.BaseAddress = new Uri(AppConfig.ApiProductPrices_BaseUrl);

                    // set header
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
                    client.DefaultRequestHeaders.Add("MLToken", new List<string?> { AppConfig.ApiProductPrices_Token });

                    // call api
                    var response = await client.GetAsync(AppConfig.ApiProductPrices_GetProductInforNT_Url + AppConfig.ApiProductPrices_GetProductInforNT_Data);

                    if (response.StatusCode == HttpStatusCode.Unauthorized && !retried)
                    {
                        await GetToken(true);
                        return await GetProductInforNT(true);
                    }

                    if (!response.IsSuccessStatusCode)
                    {
                        return null;
                    }

                    // read response content
                    var responseContent = await response.Content.ReadAsStringAsync();

                    // Parse the API response
                    var result = JsonConvert.DeserializeObject<ExternalProductPriceResponse>(responseContent);
                    if (result == null || !result.Success)
                    {
                        return null;
                    }

                    _Log.Info("... Lấy data thành công: GetProductInforNT");
                    return result.Data;
                }
            }
            catch (Exception ex)
            {
                _Log.Error(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Posts the configured search body as JSON to the files service and returns the file
        /// payload; unlike the other calls, it never asks GetToken for a token before sending.
        /// </summary>
        public async Task<ExternalFileData?> SearchFile(bool retried = false)
        {
            try
            {
                if (AppConfig.AppEnviroment == "Development")
                {
                    string filePath = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../Tests/Api/responseProductNT3.json"));

                    string responseContent = File.ReadAllText(filePath);

                    // Parse the API response
                    var result = JsonConvert.DeserializeObject<ExternalFileResponse>(responseContent);

                    return result?.Data;
                }
                else
                {
                    // No Authorization or MLToken header is set on this client, yet a first 401 still
                    // triggers a token renewal and one repeat of the call.
                    using var client = new HttpClient();
                    client.BaseAddress = new Uri(AppConfig.ApiProductFiles_BaseUrl);
                    
                    // StringContent sets the Content-Type to application/json with a UTF-8
                    // charset.
                    var content = new StringContent(AppConfig.ApiProductFiles_Search_Data, Encoding.UTF8, "application/json");
                    var response = await client.PostAsync(AppConfig.ApiProductFiles_Search_Url, content);

                    if (response.StatusCode == HttpStatusCode.Unauthorized && !retried)
                    {
                        await GetToken(true);
                        return await SearchFile(true);
                    }

                    if (!response.IsSuccessStatusCode)
                    {
                        return null;
                    }

                    // read response content
                    var responseContent = await response.Content.ReadAsStringAsync();

                    // Parse the API response
                    var result = JsonConvert.DeserializeObject<ExternalFileResponse>(responseContent);
                    if (result == null || !result.Success)
                    {
                        return null;
                    }

                    _Log.Info("... Lấy data thành công: SearchFile");
                    return result.Data;
                }
            }
            catch (Exception ex)
            {
                _Log.Error(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Generic category lookup: the reply is read as ResultModelApi&lt;T&gt;, so T must match
        /// the JSON shape for the requested type. There is no Development branch and no try/catch,
        /// so network and JSON exceptions reach the caller instead of becoming null.
        /// </summary>
        public async Task<T?> GetCategory<T>(string type, bool retried = false) where T : class
        {
            // get token api
            var token = await GetToken();

            if (token == null)
            {
                return null;
            }

            using var client = new HttpClient();
            // The path built below starts with a slash, so it replaces any path in the base
            // address: with a base path of /v1/ and type Brand, the request goes to
            // /api/Category/Brand, not /v1/api/Category/Brand. The type is inserted as given,
            // without escaping.
            client.BaseAddress = new Uri(AppConfig.ApiProductPrices_BaseUrl);
            
            // set header
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
            client.DefaultRequestHeaders.Add("MLToken", new List<string?> { AppConfig.ApiProductPrices_Token });

            // call api
            var response = await client.GetAsync($"/api/Category/{type}");

            if (response.StatusCode == HttpStatusCode.Unauthorized && !retried)
            {
                await GetToken(true);
                // The repeat passes the same type with retried set, so at most two category
                // requests are sent.
                return await this.GetCategory<T>(type, true);
            }

            if (!response.IsSuccessStatusCode)
            {
                return null;
            }

            // read response content
            var responseContent = await response.Content.ReadAsStringAsync();

            // Parse the API response
            var result = JsonConvert.DeserializeObject<ResultModelApi<T>>(responseContent);
            // A reply with Success false and a successful reply with null Data both reach the
            // caller as null.
            if (result == null || !result.Success)
            {
                return null;
            }

            return result.Data;
        }
    }
}
