// Token: the product service's access token (from API.GetToken, used in ApiService's Authorization headers).
namespace TelnoBex
{
    public class Token
    {
        public string TokenType { get; set; }

        public string AccessToken { get; set; }
    }
}
