/*
 * Describes the sign-in response. ExternalTokenResponse wraps an ExternalUserData holding the
 * user's identifiers, a token, a display name, a supplier ID and an integer expiry value.
 */
using Common.Models.External;
using Newtonsoft.Json;

namespace Product.API.Models.External.Token
{
    public class ExternalTokenResponse : ExternalResultObject
    {
        [JsonProperty("Data")]
        public ExternalUserData Data { get; set; }
    }

    public class ExternalUserData
    {
        [JsonProperty("UserID")]
        public string UserID { get; set; }
        [JsonProperty("Password")]
        public string Password { get; set; }
        [JsonProperty("Token")]
        public string Token { get; set; }
        [JsonProperty("FullName")]
        public string FullName { get; set; }
        [JsonProperty("SupplierID")]
        public string SupplierID { get; set; }
        /// <summary>
        /// TimeToExpire is an integer only; its unit is not defined here, and a missing key gives
        /// 0.
        /// </summary>
        [JsonProperty("TimeToExpire")]
        public int TimeToExpire { get; set; }
    }
}
