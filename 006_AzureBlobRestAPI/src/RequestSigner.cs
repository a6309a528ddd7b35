/*
 * Builds an Authorization header value by signing a request with HMAC-SHA256.
 * ComputeSignatureHeader formats one string from the method, content length, caller-supplied
 * header and trailing sections, the canonical headers from CanonicalizeHeaders and the canonical
 * resource from CanonicalizeResource. It signs that string's UTF-8 bytes with the Base64-decoded
 * account key.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using System.Text;
using System.Web;
internal static class RequestSigner {
    internal static AuthenticationHeaderValue ComputeSignatureHeader(string accountName, string accountKey, HttpRequestMessage request, string headerSection, string trailingSection) {
        ArgumentGuards.NotNullOrEmpty(accountName, v.eo(1745253426));
        ArgumentGuards.NotNullOrEmpty(accountKey, v.eo(1745253453));
        ArgumentGuards.NotNull(request, v.eo(1745253477));
        ArgumentGuards.NotNull(request.RequestUri, v.eo(1745253500));
        HttpMethod method = request.Method;
        string contentLength;
        // GET and HEAD sign an empty length. Other methods sign Content-Length, or an empty string
        // when there is no content or its length is unknown.
        if (method == HttpMethod.Get || method == HttpMethod.Head) {
            contentLength = string.Empty;
        } else {
            contentLength = request.Content?.Headers?.ContentLength?.ToString() ?? string.Empty;
        }
        string stringToSign = string.Format(v.eo(1745253519), method, contentLength, headerSection, CanonicalizeHeaders(request), CanonicalizeResource(request.RequestUri, accountName), trailingSection);
        byte[] bytesToSign = Encoding.UTF8.GetBytes(stringToSign);
        // Convert.FromBase64String throws FormatException for a key that isn't valid Base64,
        // before any hashing is done. The signature is the Base64 form of the 32-byte HMAC.
        using (HMACSHA256 hmac = new HMACSHA256(Convert.FromBase64String(accountKey))) {
            string signature = Convert.ToBase64String(hmac.ComputeHash(bytesToSign));
            return new AuthenticationHeaderValue(v.eo(1745253554), accountName + v.eo(1745253570) + signature);
        }
    }
    private static string CanonicalizeHeaders(HttpRequestMessage request) {
        // Only request.Headers are read, not content headers. Names matching the prefix
        // case-insensitively are sorted with the default string comparer and then lowercased. Each
        // becomes name:value1,value2 plus a newline, so with no matching headers the result is an
        // empty string.
        IEnumerable<HeaderGroup<string, IEnumerable<string>>> groups = request.Headers
            .Where(header => header.Key.StartsWith(v.eo(1745253414), StringComparison.OrdinalIgnoreCase))
            .OrderBy(header => header.Key)
            .Select(header => new HeaderGroup<string, IEnumerable<string>>(header.Key.ToLowerInvariant(), header.Value));
        StringBuilder canonical = new StringBuilder();
        foreach (HeaderGroup<string, IEnumerable<string>> group in groups) {
            StringBuilder line = new StringBuilder(group.GetKey());
            char separator = ':';
            foreach (string headerValue in group.GetValue()) {
                // Each value loses its leading whitespace and every occurrence of one substring.
                // The first value follows a colon, later ones a comma.
                string cleaned = headerValue.TrimStart().Replace(v.eo(1745253578), string.Empty);
                line.Append(separator).Append(cleaned);
                separator = ',';
            }
            canonical.Append(line).Append('\n');
        }
        return canonical.ToString();
    }
    private static string CanonicalizeResource(Uri uri, string accountName) {
        StringBuilder resource = new StringBuilder(v.eo(1745253589)).Append(accountName).Append(uri.AbsolutePath);
        // ParseQueryString decodes the query, while AbsolutePath stays percent-encoded. A key
        // given twice yields one line whose value is its decoded values joined by commas. Keys are
        // sorted with the default string comparer.
        NameValueCollection query = HttpUtility.ParseQueryString(uri.Query);
        string[] keys = query.AllKeys;
        foreach (string key in keys.OrderBy(key => key)) {
            resource.Append('\n').Append(key).Append(':').Append(query[key]);
        }
        return resource.ToString();
    }
}
