/*
 * Four licence kinds; Trial is the first member, so it is the default value.
 */
namespace CommonLib
{
    public enum SoftwareType
    {
        Trial,
        Licensed,
        Montly,
        Daily
    }
}
