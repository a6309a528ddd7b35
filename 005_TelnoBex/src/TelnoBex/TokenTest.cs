// TokenTest: the token server's answer to a credentials test (written from its callers, API.GetTokenTest and ApiService.TestToken, which use no member of it; no copy of it was in the repo).
namespace TelnoBex
{
    public class TokenTest
    {
    }
}
