/*
 * Holds site settings as plain properties: BaseUrl, MapApiKey, og_image, page_size and
 * GraphApiUrl.
 */
namespace PellaLia.Configurations
{
    public class WebConfig
    {
        public string BaseUrl { get; set; }
        public string MapApiKey { get; set; }
        public string og_image { get; set; }
        public int page_size { get; set; }
        public string GraphApiUrl { get; set; }
    }
}
