namespace Product.API
{
    /// <summary>
    /// Settings of the supplier's services, filled at start from the AppConfig section of
    /// appsettings.json; AppEnviroment takes the host's environment name.
    /// </summary>
    public static class AppConfig
    {
        public static string ApiTokens_BaseUrl { get; set; } = "";
        public static string ApiTokens_Login_Url { get; set; } = "";
        public static string ApiTokens_Login_Data { get; set; } = "";
        public static string ApiProductPrices_BaseUrl { get; set; } = "";
        public static string ApiProductPrices_Token { get; set; } = "";
        public static string ApiProductPrices_GetProductInfor_Url { get; set; } = "";
        public static string ApiProductPrices_GetProductInfor_Data { get; set; } = "";
        public static string ApiProductPrices_GetProductInforNT_Url { get; set; } = "";
        public static string ApiProductPrices_GetProductInforNT_Data { get; set; } = "";
        public static string ApiProductFiles_BaseUrl { get; set; } = "";
        public static string ApiProductFiles_Search_Url { get; set; } = "";
        public static string ApiProductFiles_Search_Data { get; set; } = "";
        public static string PrefixSellerRoleTemplate { get; set; } = "";
        public static string AppEnviroment { get; set; } = "";
    }
}
