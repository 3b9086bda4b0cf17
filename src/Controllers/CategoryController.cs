/*
 * Serves four GET lookups for brands, suites, patterns and units. Each one reads a list through
 * the cache service's GetOrSet, whose factory asks ApiService.GetCategory for a named category.
 * Each list is kept under its own key for one day. The result is wrapped by the base controller's
 * ResultSuccess.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Common.Services.Cache;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Product.API.Dtos;
using Product.API.Services;
using Services.Controllers;

namespace Product.API.Controllers
{
    /// <summary>
    /// Every action here requires an authenticated caller, including the cached lookups.
    /// </summary>
    [Authorize]
    public class CategoryController : BaseAPIController
    {
        private readonly ApiService apiService;
        private readonly ICacheService cacheService;

        public CategoryController(ApiService apiService, ICacheService cacheService)
        {
            this.apiService = apiService;
            this.cacheService = cacheService;
        }

        [HttpGet("brand")]
        public async Task<IActionResult> GetBrand()
        {
            // Each action needs its own cache key; reusing a key would hand one list type's cached
            // value to another action.
            return ResultSuccess(await cacheService.GetOrSet("Brands", async () =>
            {
                return await apiService.GetCategory<List<BrandDto>>("GetTradeMarkCategory");
            }, TimeSpan.FromDays(1)));
        }

        [HttpGet("suite")]
        public async Task<IActionResult> GetSuite()
        {
            return ResultSuccess(await cacheService.GetOrSet("Suites", async () =>
            {
                return await apiService.GetCategory<List<SuiteDto>>("GetRangeCategory");
            }, TimeSpan.FromDays(1)));
        }

        [HttpGet("pattern")]
        public async Task<IActionResult> GetPattern()
        {
            return ResultSuccess(await cacheService.GetOrSet("Pattern", async () =>
            {
                return await apiService.GetCategory<List<PatternDto>>("GetPatternCategory");
            }, TimeSpan.FromDays(1)));
        }

        [HttpGet("unit")]
        public async Task<IActionResult> GetUnit()
        {
            // Unlike the other actions, the cache key and the category name passed upstream are
            // the same string.
            return ResultSuccess(await cacheService.GetOrSet("unit", async () =>
            {
                return await apiService.GetCategory<List<UnitDto>>("unit");
            }, TimeSpan.FromDays(1)));
        }
    }
}
