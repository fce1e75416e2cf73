/*
 * Marker interface with no members; any class can implement it.
 */
namespace CommonLib
{
    public interface IFileConfig
    {
    }
}
