using System.Net;
using Newtonsoft.Json.Linq;

namespace Product.API.Tests
{
    /// <summary>
    /// The jobs over the supplier stand-in's default store, Tests/Api.
    /// </summary>
    public class CatalogueTests : IClassFixture<TestHost>
    {
        private readonly TestHost host;

        public CatalogueTests(TestHost host)
        {
            this.host = host;
        }

        [Fact]
        public async Task CategoryLists_GiveTheSuppliersDistinctEntries()
        {
            Assert.Equal("""[{"tradeMarkCode":"B1","tradeMarkName":"Sứ Trắng"},{"tradeMarkCode":"B2","tradeMarkName":"Hoa Lam"}]""",
                (await host.Get("/api/Category/brand"))["data"]!.ToString(Newtonsoft.Json.Formatting.None));
            Assert.Equal("""[{"rangeCode":"R1","rangeName":"Hồng"},{"rangeCode":"R2","rangeName":"Sen"}]""",
                (await host.Get("/api/Category/suite"))["data"]!.ToString(Newtonsoft.Json.Formatting.None));
            Assert.Equal("""[{"patternCode":"PT1","patternName":"Chỉ vàng"},{"patternCode":"PT2","patternName":"Trắng trơn"}]""",
                (await host.Get("/api/Category/pattern"))["data"]!.ToString(Newtonsoft.Json.Formatting.None));
            Assert.Equal("""[{"unitCode":"CAI","unitName":"Cái"},{"unitCode":"BO","unitName":"Bộ"}]""",
                (await host.Get("/api/Category/unit"))["data"]!.ToString(Newtonsoft.Json.Formatting.None));
        }

        /// <summary>
        /// Filters, then the name sort unless SortBy says Prices.
        /// </summary>
        [Theory]
        [InlineData("BrandIds=B2", "P004,P003")]
        [InlineData("SuiteIds=R1", "P002,P001")]
        [InlineData("PatternIds=PT2", "P004,P002")]
        [InlineData("ProductIds=P001, P005", "P005,P001")]
        [InlineData("QualityCodes=Q2", "P005,P001,P003")]
        [InlineData("Keyword=dia", "P001")]
        [InlineData("Keyword=P004", "P004")]
        [InlineData("Keyword=0-7l", "P005")]
        [InlineData("SortBy=Prices&QualityCodes=Q1", "P002,P003,P001,P004")]
        [InlineData("SortBy=Prices&QualityCodes=Q1&IsDescSort=true", "P004,P001,P003,P002")]
        [InlineData("SortBy=Prices&QualityCodes=Q2,Q10", "P001,P003,P005")]
        [InlineData("SortBy=Prices", "P002,P003,P001,P005,P004")]
        [InlineData("", "P005,P004,P002,P001,P003")]
        [InlineData("IsDescSort=true", "P003,P001,P002,P004,P005")]
        public async Task Products_FilterAndSort(string query, string expected)
        {
            var ids = TestHost.Ids(await host.Get("/api/Product/products?" + query, "Seller.Q1"));
            Assert.Equal(expected, string.Join(",", ids));
        }

        [Fact]
        public async Task Products_PageAndTotal()
        {
            var reply = await host.Get("/api/Product/products?PageIndex=2&PageSize=2", "Seller.Q1");
            Assert.Equal("P002,P001", string.Join(",", TestHost.Ids(reply)));
            Assert.Equal(5, (int)reply["data"]!["totalCount"]!);
            Assert.Equal(2, (int)reply["data"]!["pageIndex"]!);
            Assert.Equal(2, (int)reply["data"]!["pageSize"]!);
        }

        [Fact]
        public async Task Detail_GivesTheProductWithItsPrices()
        {
            var product = (await host.Get("/api/Product/detail/P003", "Seller.Q1"))["data"]!;
            Assert.Equal("Tô canh 20cm", (string)product["name"]!);
            Assert.Equal("Q2=80000,Q1=100000", string.Join(",", product["prices"]!.Select(price => $"{price["qualityCode"]}={(int)price["price"]!}")));

            var unknown = await host.Get("/api/Product/detail/NONE", "Seller.Q1");
            Assert.True((bool)unknown["success"]!);
            Assert.Equal(JTokenType.Null, unknown["data"]!.Type);
        }

        [Fact]
        public async Task QualityCodesByRole_AreTheSellerRolesWithoutPrefix()
        {
            var reply = await host.Get("/api/Product/GetQualityCodesByRole", "Seller.Q1", "Admin", "Seller.Q2");
            Assert.Equal(new[] { "Q1", "Q2" }, reply["data"]!.Select(code => (string)code!));
        }

        [Fact]
        public async Task ProductByRole_DropsCodesTheUserHasNoRoleFor()
        {
            var allowed = await host.Get("/api/Product/GetProductByRole?QualityCodes=Q1,Q2", "Seller.Q1");
            Assert.Equal("P001,P002,P003,P004", string.Join(",", TestHost.Ids(allowed).Order()));

            var none = await host.Get("/api/Product/GetProductByRole?QualityCodes=Q2", "Seller.Q1");
            Assert.Empty(TestHost.Ids(none));
            Assert.Equal(0, (int)none["data"]!["totalCount"]!);
        }

        [Fact]
        public async Task DetailExtend_Succeeds()
        {
            Assert.True((bool)(await host.Get("/api/Product/detail-extend/P001", "Seller.Q1"))["success"]!);
        }

        [Fact]
        public async Task DemoGet_AnswersWithoutToken()
        {
            Assert.Equal("ok con de", await host.Client().GetStringAsync("/api/Product/DemoGet"));
        }

        [Fact]
        public async Task NoTokenOrBadSignature_Gives401()
        {
            var token = TestHost.Token("Seller.Q1");
            var other = TestHost.Token("Seller.Q2");
            var forged = token[..token.LastIndexOf('.')] + other[other.LastIndexOf('.')..];
            foreach (var client in new[] { host.Client(), host.Client(forged) })
            {
                Assert.Equal(HttpStatusCode.Unauthorized, (await client.GetAsync("/api/Category/brand")).StatusCode);
            }
        }
    }
}
