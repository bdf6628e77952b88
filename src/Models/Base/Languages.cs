/*
 * Names the languages the system can run in.
 */
namespace Models.Base
{
    public enum Languages
    {
        Arabic,
        English,
        French
    }
}
