/*
 * Implemented by templates whose Transform call produces their output as one string.
 */
namespace RuntimeTemplater.Templates
{
    public interface IRuntimeTemplate
    {
        string Transform();
    }
}
