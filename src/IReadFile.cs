/*
 * Platform service reading a bundled asset, by name, as one string.
 */
namespace ToothScout
{
    public interface IReadFile
    {
        string Read(string file);
    }
}
