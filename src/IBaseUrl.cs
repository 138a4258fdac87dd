/*
 * Platform service giving the address under which bundled assets are found.
 */
namespace ToothScout
{
    public interface IBaseUrl
    {
        string Get();
    }
}
