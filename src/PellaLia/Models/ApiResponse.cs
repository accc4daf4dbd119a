/*
 * Wraps an API outcome as a success flag, an optional message and an optional payload; the message
 * and data default to null when omitted.
 */
namespace PellaLia.Models
{
    public class ApiResponse
    {
        public bool IsSuccess { get; set; }
        public string Message { get; set; }
        public object Data { get; set; }

        public ApiResponse(bool isSuccess, string message = null, object data = null)
        {
            IsSuccess = isSuccess;
            Message = message;
            Data = data;
        }
    }
}
