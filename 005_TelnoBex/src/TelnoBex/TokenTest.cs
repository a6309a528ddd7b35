// TokenTest: the token server's answer to a credentials test (API.GetTokenTest and ApiService.TestToken, which use no member of it).
namespace TelnoBex
{
    public class TokenTest
    {
    }
}
