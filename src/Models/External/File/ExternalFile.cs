/*
 * Describes the JSON returned for file lookups. A response wraps a Data object, and its items list
 * holds product entries, each carrying its own file list.
 */
using Common.Models.External;
using Newtonsoft.Json;

namespace Product.API.Models.External.File
{
    public class ExternalFile
    {
        [JsonProperty("id")]
        public int Id { get; set; }
        [JsonProperty("productId")]
        public string ProductId { get; set; }
        [JsonProperty("fileType")]
        public string FileType { get; set; }
        [JsonProperty("url")]
        public string Url { get; set; }
        [JsonProperty("fileName")]
        public string FileName { get; set; }
        [JsonProperty("folderType")]
        public string FolderType { get; set; }
    }

    /// <summary>
    /// items holds ExternalProductFile entries, not ExternalFile. The individual files sit one
    /// level deeper, in each entry's ListFiles.
    /// </summary>
    public class ExternalFileData
    {
        [JsonProperty("items")]
        public List<ExternalProductFile> items { get; set; }
    }

    public class ExternalFileResponse : ExternalResultObject
    {
        [JsonProperty("Data")]
        public ExternalFileData Data { get; set; }
    }
}
