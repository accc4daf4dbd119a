/*
 * Carries one access token string under the property name access_token.
 */
namespace PellaLia.Models
{
    public class GetTokenModel
    {
        public string access_token { get; set; }
    }
}
