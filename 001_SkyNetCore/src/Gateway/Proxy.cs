/*
 * Base for HTTP proxies that wrap an injected HttpClient; SetRequestHeaders replaces the
 * Authorization and X-Api-Key default headers, which then go on every later request sent through
 * that client.
 */
namespace Sky.NetCore.Gateway
{
    using System.Net.Http;

    public class Proxy 
    {
        protected readonly HttpClient httpClient;

        public Proxy(HttpClient _httpClient)
        {
            httpClient = _httpClient;
        }

        public void SetRequestHeaders(string authorization, string apiKey)
        {
            // Removing first keeps exactly one value per header, since Add would otherwise append
            // a second value.
            if (httpClient.DefaultRequestHeaders.Contains("Authorization"))
            {
                httpClient.DefaultRequestHeaders.Remove("Authorization");
            }
            httpClient.DefaultRequestHeaders.Add("Authorization", authorization.ToString());

            if (httpClient.DefaultRequestHeaders.Contains("X-Api-Key"))
            {
                httpClient.DefaultRequestHeaders.Remove("X-Api-Key");
            }
            httpClient.DefaultRequestHeaders.Add("X-Api-Key", apiKey.ToString());
        }
    }
}
