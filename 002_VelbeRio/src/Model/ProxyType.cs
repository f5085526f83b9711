/*
 * Kinds of proxy setting; None is the default value.
 */
namespace VelbeRio.Model
{
    public enum ProxyType
    {
        None,
        Custom,
        System
    }
}
