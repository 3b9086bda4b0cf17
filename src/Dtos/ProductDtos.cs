/*
 * Declares immutable records describing a product, its attached files and price entries, and any
 * nested products of the same shape.
 */
using System.Collections.Generic;

namespace Product.API.Dtos
{
    /// <summary>
    /// Record equality compares the three lists by reference, so equal contents in separate lists
    /// don't make two products equal.
    /// </summary>
    public record ProductInfoDto(
        string Id,
        string Name,
        string BrandId,
        string BrandName,
        string SuiteId,
        string SuiteName,
        string PatternId,
        string PatternName,
        double Length,
        double Width,
        double Height,
        double Weight,
        double Capacity,
        double VAT,
        string MetaDescriptionEN, 
        string MetaDescriptionVN, 
        string MetaKeywordEN, 
        string MetaKeywordVN,
        string Color,
        List<PriceInfoDto> Prices,
        List<FileInfoDto> Files,
        List<ProductInfoDto> ListProducts
    );

    /// <summary>
    /// ProductId is a string like ProductInfoDto.Id, while this record's own Id is an int.
    /// </summary>
    public record FileInfoDto(
        int Id,
        string ProductId,
        string FileType,
        string Url,
        string FileName,
        string FolderType
    );
}
