// Token: the product service's access token (written from its callers, API.GetToken and ApiService's Authorization headers; no copy of it was in the repo).
namespace TelnoBex
{
    public class Token
    {
        public string TokenType { get; set; }

        public string AccessToken { get; set; }
    }
}
