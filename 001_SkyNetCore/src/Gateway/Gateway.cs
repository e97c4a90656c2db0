/*
 * Holds a fixed list of Proxy instances and hands them out by interface type, caching each lookup
 * in a Hashtable keyed by the interface's simple name. SetRequestHeaders pushes one pair of
 * authorization and API-key values to every proxy in the list, so it should run before proxies
 * send requests that need them.
 */
namespace Sky.NetCore.Gateway
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    public class Gateway : IGateway
    {
        private Hashtable _proxies;

        public List<Proxy> _allProxies { get; set; }

        public Gateway(List<Proxy> allProxies)
        {
            _allProxies = allProxies;
        }

        public TProxyInterface Proxy<TProxyInterface, TProxy>() where TProxyInterface : IProxy where TProxy : Proxy
        {
            if (_proxies == null)
                _proxies = new Hashtable();

            var entryName = typeof(TProxyInterface).Name;

            var types = _allProxies.OfType<TProxyInterface>().FirstOrDefault();

            // Only the first lookup per name is stored; later calls return that cached entry, a
            // null one included.
            if (!_proxies.ContainsKey(entryName))
            {
                _proxies.Add(entryName, types);
            }

            return (TProxyInterface)_proxies[entryName];
        }

        public void SetRequestHeaders(string authorization, string apiKey)
        {
            foreach (var row in _allProxies)
            {
                row.SetRequestHeaders(authorization, apiKey);
            }
        }
    }
}
