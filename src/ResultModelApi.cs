namespace Product.API
{
    /// <summary>
    /// Reply envelope, both of this API and of the supplier's category lists.
    /// </summary>
    public class ResultModelApi<T>
    {
        public bool Success { get; set; }
        public T? Data { get; set; }
        public string? Message { get; set; }
    }
}
