/*
 * Adds an image to an ImageList, scaled to the list's image size with its aspect ratio kept and
 * aligned inside that box. The index of the added image is returned.
 */
namespace Common.WinForms
{
    using System.Drawing;
    using System.Windows.Forms;

    using TheBlackRoom.Gfx.Extensions;

    public static class ImageListExtensions
    {
        static public int AddScaledImage(this ImageList imageList,
            Image image,
            ContentAlignment alignment = ContentAlignment.MiddleCenter)
        {
            // Null adds nothing and returns -1.
            if (image == null)
                return -1;

            var imgSize = new Rectangle(Point.Empty, image.Size);
            var imgListSize = new Rectangle(Point.Empty, imageList.ImageSize);

            // The source rectangle is fitted into the list-sized box by ScaleAspect, then
            // positioned by Align according to the alignment argument.
            Rectangle imgPlacement = imgSize.ScaleAspect(imgListSize);
            imgPlacement = imgPlacement.Align(imgListSize, alignment);

            // An image that already has the list's size is added unscaled.
            if (image.Size == imageList.ImageSize)
            {
                imageList.Images.Add(image);
                return imageList.Images.Count - 1;
            }

            // A new bitmap starts fully transparent, so the margins left by the aspect fit stay
            // transparent.
            var scaledImg = new Bitmap(imageList.ImageSize.Width, imageList.ImageSize.Height);

            using (var gfx = Graphics.FromImage(scaledImg))
            {
                gfx.DrawImage(image, imgPlacement, imgSize, GraphicsUnit.Pixel);
            }

            imageList.Images.Add(scaledImg);

            return imageList.Images.Count - 1;
        }
    }
}
