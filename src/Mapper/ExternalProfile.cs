/*
 * Registers an AutoMapper map between ExternalFile and the file model that works in both
 * directions.
 */
using AutoMapper;
using Product.API.Models.External.File;

namespace Product.API.Mapper
{
    public class ExternalProfile : Profile
    {
        public ExternalProfile()
        {
            CreateMap<ExternalFile, Models.FileInfo>().ReverseMap();
        }
    }
}
