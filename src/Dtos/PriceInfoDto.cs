using Product.Core.Entities;
using System;

namespace Product.API.Dtos;

/// <summary>
/// Positional record: callers that construct or deconstruct it by position rely on this order, and
/// with so many decimals a reordering still compiles but shifts values between prices. Equality
/// compares every member, UpdatedDate included.
/// </summary>
public record PriceInfoDto(
    string QualityCode,
    string QualityName,
    string UnitCode,
    string UnitName,
    decimal Price,
    string PriceStatus,
    string PriceType,
    decimal SellingPrice,
    decimal InvLiqPrice,
    decimal OriginalPrice,
    decimal BrandDiscount,
    decimal TG_CAD,
    decimal NT_CAD,
    decimal FOB_CAD,
    decimal TG_ER,
    decimal NT_ER,
    decimal FOB_ER,
    decimal TG_EUR,
    decimal NT_EUR,
    decimal FOB_EUR,
    decimal TG_FRA,
    decimal NT_FRA,
    decimal FOB_FRA,
    decimal TG_GBP,
    decimal NT_GBP,
    decimal FOB_GBP,
    decimal TG_JPY,
    decimal NT_JPY,
    decimal FOB_JPY,
    decimal TG_LAK,
    decimal NT_LAK,
    decimal FOB_LAK,
    decimal TG_MMK,
    decimal NT_MMK,
    decimal FOB_MMK,
    decimal TG_PLTL,
    decimal NT_PLTL,
    decimal FOB_PLTL,
    decimal TG_RDG,
    decimal NT_RDG,
    decimal FOB_RDG,
    decimal TG_SD,
    decimal NT_SD,
    decimal FOB_SD,
    decimal TG_STL3,
    decimal NT_STL3,
    decimal FOB_STL3,
    decimal TG_UER,
    decimal NT_UER,
    decimal FOB_UER,
    decimal TG_USD,
    decimal NT_USD,
    decimal FOB_USD,
    DateTime UpdatedDate
    );
