/*
 * Plain data holder describing one file attached to a product; every text field is nullable and Id
 * defaults to 0.
 */
namespace Product.API.Models
{
    public class FileInfo
    {
        public int Id { get; set; }
        public string? ProductId { get; set; }
        public string? FileType { get; set; }
        public string? Url { get; set; }
        public string? FileName { get; set; }
        public string? FolderType { get; set; }
    }
}
