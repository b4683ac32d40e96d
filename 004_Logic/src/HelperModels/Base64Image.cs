/*
 * Turns base64 image data into a data URI by prefixing a fixed PNG media type.
 */
namespace Logic.HelperModels;

public class Base64Image
{
    public string Content { get; }

    public Base64Image(string encodedImageData)
    {
        Content = "data:image/png;base64," + encodedImageData;
    }
}
