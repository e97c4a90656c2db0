/*
 * Hands out typed proxies from a shared proxy list and sets the authorization and API-key request
 * headers.
 */
namespace Sky.NetCore.Gateway
{
    public interface IGateway
    {
        List<Proxy> _allProxies { get; set; }

        TProxyInterface Proxy<TProxyInterface, TProxy>()
            where TProxyInterface : IProxy
            where TProxy : Proxy;

        void SetRequestHeaders(string authorization, string apiKey);
    }
}
