namespace Common.Models.External
{
    /// <summary>
    /// Base of every supplier reply: whether the supplier handled the request.
    /// </summary>
    public class ExternalResultObject
    {
        public bool Success { get; set; }
    }
}
