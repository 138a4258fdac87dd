/*
 * Platform service reading a bundled asset, by name, into bytes.
 */
namespace ToothScout
{
    public interface IFileHandler
    {
        byte[] ReadFile(string file);
    }
}
