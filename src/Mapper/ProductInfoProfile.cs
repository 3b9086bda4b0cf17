/*
 * Registers two-way AutoMapper maps between the price, file and product DTOs and their models.
 */
using AutoMapper;
using Product.API.Dtos;
using Product.API.Models;

namespace Product.API.Mapper
{
    public class ProductInfoProfile : Profile
    {
        public ProductInfoProfile()
        {
            // Members are matched by name only.
            CreateMap<PriceInfoDto, PriceInfo>().ReverseMap();
            CreateMap<FileInfoDto, Models.FileInfo>().ReverseMap();
            // Nested price and file lists are copied element by element with the two maps above.
            CreateMap<ProductInfoDto, ProductInfo>().ReverseMap();
        }
    }
}
