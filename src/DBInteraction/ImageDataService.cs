/*
 * Has no fields or methods beyond a parameterless constructor.
 */
using EigenbelegToolAlpha.Models;

namespace EigenbelegToolAlpha.DBInteraction
{
    public class ImageDataService
    {
        public ImageDataService()
        {
        }

    }
}
