namespace Product.API.Tests
{
    /// <summary>
    /// The cache, the supplier's token and the Development sample files, each with a host of its own.
    /// </summary>
    public class SupplierTests
    {
        private static readonly string SampleDetails = Path.Combine(TestHost.Root, "Tests/Api/GetProductInfor.json");

        [Fact]
        public async Task ClearCache_ServesTheSuppliersNewRowsOnlyAfterwards()
        {
            var details = Path.GetTempFileName();
            File.Copy(SampleDetails, details, true);
            using var host = new TestHost("Production", "--details", details);
            var path = "/api/Product/detail/P001";
            Assert.Equal("Đĩa ăn 27cm", (string)(await host.Get(path, "Seller.Q1"))["data"]!["name"]!);

            File.WriteAllText(details, File.ReadAllText(details).Replace("Đĩa ăn 27cm", "Đĩa sâu 22cm"));
            Assert.Equal("Đĩa ăn 27cm", (string)(await host.Get(path, "Seller.Q1"))["data"]!["name"]!);

            var cleared = await host.Client(TestHost.Token("Seller.Q1")).DeleteAsync("/api/Product/ClearCache");
            Assert.True(cleared.IsSuccessStatusCode);
            Assert.Equal("Đĩa sâu 22cm", (string)(await host.Get(path, "Seller.Q1"))["data"]!["name"]!);
            File.Delete(details);
        }

        [Fact]
        public async Task ExpiredSupplierToken_IsRenewed()
        {
            using var host = new TestHost("Production", "--ttl", "1");
            Assert.Equal(5, (int)(await host.Get("/api/Product/products", "Seller.Q1"))["data"]!["totalCount"]!);
            await Task.Delay(1500);
            await host.Client(TestHost.Token("Seller.Q1")).DeleteAsync("/api/Product/ClearCache");
            Assert.Equal(5, (int)(await host.Get("/api/Product/products", "Seller.Q1"))["data"]!["totalCount"]!);
        }

        [Fact]
        public async Task SupplierRefusingEveryCall_GivesEmptyListsAfterOneRenewal()
        {
            using var host = new TestHost("Production", "--mltoken", "another-mltoken");
            var products = await host.Get("/api/Product/products", "Seller.Q1").WaitAsync(TimeSpan.FromSeconds(20));
            Assert.Equal(0, (int)products["data"]!["totalCount"]!);
            var brands = await host.Get("/api/Category/brand", "Seller.Q1").WaitAsync(TimeSpan.FromSeconds(20));
            Assert.Equal(Newtonsoft.Json.Linq.JTokenType.Null, brands["data"]!.Type);
        }

        [Fact]
        public async Task Development_ReadsTheSampleFilesWithoutSupplier()
        {
            using var host = new TestHost("Development", null);
            Assert.Equal(5, (int)(await host.Get("/api/Product/products", "Seller.Q1"))["data"]!["totalCount"]!);
        }
    }
}
