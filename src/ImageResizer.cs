/*
 * Scales image bytes on Android to a target width or height while keeping the aspect ratio. The
 * target is then multiplied by the screen density from IDensity, and the result is recompressed as
 * PNG or JPEG at quality 60. Bitmaps are decoded and recycled within each call, so only byte
 * arrays leave the class.
 */
using System.IO;
using Android.Graphics;
using Xamarin.Forms;

namespace ToothScout
{
    public static class ImageResizer
    {
        static ImageResizer()
        {

        }

        /// <summary>
        /// Decodes the full bitmap just to read its size, then frees it.
        /// </summary>
        public static Size GetImageSize(byte[] imageData)
        {
            Bitmap image = BitmapFactory.DecodeByteArray(imageData, 0, imageData.Length);
            Size size = new Size(image.Width, image.Height);
            image.Recycle();
            return size;
        }

        /// <summary>
        /// Only the exact string "png" selects PNG; any other value produces JPEG.
        /// </summary>
        public static byte[] ResizeImage(byte[] imageData, float width, float height, string format = "jpg")
        {
            return ResizeImageAndroid(imageData, width, height, format);
        }

        public static byte[] ResizeImageAndroid(byte[] imageData, float width, float height, string format)
        {
            float density = DependencyService.Get<IDensity>().GetDensity();
            Bitmap resizedBitmap;
            Bitmap originalImage = BitmapFactory.DecodeByteArray(imageData, 0, imageData.Length);

            // Calc new width or height
            float newHeight;
            float newWidth;
            int oldHeight = originalImage.Height;
            int oldWidth = originalImage.Width;

            // Calc resize
            float resize;
            // A positive width takes precedence; otherwise height sets the scale. For a 400x300
            // image with height 100 and density 2: resize 3, width 133.3, then 266.7x200,
            // truncated to 266x200.
            if (width > 0)
            {
                newWidth = width;
                resize = oldWidth / width;
                newHeight = oldHeight / resize;
            }
            else
            {
                newHeight = height;
                resize = oldHeight / height;
                newWidth = oldWidth / resize;
            }

            // Calc new width/height depending on density
            newWidth *= density;
            newHeight *= density;

            // The int casts truncate the sizes, and passing false turns off filtering when
            // scaling.
            resizedBitmap = Bitmap.CreateScaledBitmap(originalImage, (int)newWidth, (int)newHeight, false);
            using (var ms = new MemoryStream())
            {
                if (format == "png")
                {
                    // PNG is lossless, so Android ignores the quality of 60 here.
                    resizedBitmap.Compress(Bitmap.CompressFormat.Png, 60, ms);
                }
                else
                {
                    resizedBitmap.Compress(Bitmap.CompressFormat.Jpeg, 60, ms);
                }

                // Both bitmaps are freed once compressed; only the bytes are kept.
                originalImage.Recycle();
                resizedBitmap.Recycle();
                return ms.ToArray();
            }
        }
    }
}
