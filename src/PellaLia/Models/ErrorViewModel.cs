/*
 * ShowRequestId becomes true only when RequestId is non-empty.
 */
namespace PellaLia.Models
{
    public class ErrorViewModel
    {
        public string RequestId { get; set; }

        public bool ShowRequestId => !string.IsNullOrEmpty(RequestId);
    }
}
