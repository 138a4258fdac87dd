// Stand-in for Android.Graphics (Mono.Android): Bitmap and BitmapFactory hand on to SkiaSharp and do
// what Android's do: decode, size, scale, compress as JPEG or PNG, and free.
using System;
using System.IO;
using SkiaSharp;

namespace Android.Graphics
{
    public class Bitmap
    {
        internal readonly SKBitmap Skia;
        internal Bitmap(SKBitmap skia) { Skia = skia; }

        public int Width => Skia.Width;
        public int Height => Skia.Height;

        public sealed class CompressFormat
        {
            public static readonly CompressFormat Jpeg = new CompressFormat(SKEncodedImageFormat.Jpeg);
            public static readonly CompressFormat Png = new CompressFormat(SKEncodedImageFormat.Png);
            internal readonly SKEncodedImageFormat Format;
            CompressFormat(SKEncodedImageFormat format) { Format = format; }
        }

        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter)
            => new Bitmap(src.Skia.Resize(new SKSizeI(dstWidth, dstHeight),
                new SKSamplingOptions(filter ? SKFilterMode.Linear : SKFilterMode.Nearest)));

        public void Recycle() => Skia.Dispose();

        /// <summary>The quality counts for JPEG only; PNG is lossless.</summary>
        public bool Compress(CompressFormat format, int quality, Stream stream)
            => Skia.Encode(stream, format.Format, quality);
    }

    public static class BitmapFactory
    {
        public class Options
        {
            public bool InJustDecodeBounds { get; set; }
            public int InSampleSize { get; set; }
            public int OutWidth { get; set; }
            public int OutHeight { get; set; }
        }

        public static Bitmap DecodeByteArray(byte[] data, int offset, int length)
        {
            var skia = SKBitmap.Decode(new ReadOnlySpan<byte>(data, offset, length));
            return skia == null ? null : new Bitmap(skia);
        }

        /// <summary>
        /// With InJustDecodeBounds only the size is read and null returned; otherwise a sample size
        /// above 1, rounded down to a power of 2, divides both sides.
        /// </summary>
        public static Bitmap DecodeFile(string pathName, Options opts)
        {
            if (opts.InJustDecodeBounds)
            {
                var bounds = SKBitmap.DecodeBounds(pathName);
                opts.OutWidth = bounds.Width;
                opts.OutHeight = bounds.Height;
                return null;
            }
            int sample = 1;
            while (sample * 2 <= opts.InSampleSize)
                sample *= 2;
            var skia = SKBitmap.Decode(pathName);
            if (sample > 1)
                skia = skia.Resize(new SKSizeI(skia.Width / sample, skia.Height / sample), new SKSamplingOptions(SKFilterMode.Linear));
            opts.OutWidth = skia.Width;
            opts.OutHeight = skia.Height;
            return new Bitmap(skia);
        }
    }
}
