namespace Sky.NetCore.Gateway
{
    /// <summary>
    /// Base of the proxy interfaces a Gateway hands out; each is implemented by a Proxy subclass.
    /// </summary>
    public interface IProxy
    {
    }
}
