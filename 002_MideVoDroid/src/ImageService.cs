/*
 * Loads an image file as a downsampled bitmap and returns it as a PNG in memory. Decoding happens
 * in two passes. The first pass reads only the image's dimensions. CalculateInSampleSize turns
 * those dimensions into a power-of-two sample size, and the second pass decodes the pixels at that
 * reduced size. Each helper catches its own exceptions and returns null, so a missing file, an
 * unreadable file or a decode failure all come back to the caller as a null stream.
 */
using System;
using Android.Graphics;
using MideVo.Utilities;
using System.IO;

public class ImageService : IImageService
{
    /// <summary>
    /// Returns a stream positioned at the start of the PNG data, or null if decoding or compressing
    /// fails. A width or height of zero or less means the image is decoded at full size.
    /// </summary>
    public Stream GetShrinkedStream(string filePath, int width, int height)
    {
        Stream stream = null;

        try
        {
            Bitmap bitmap = GetShrinkedBitmap(filePath, width, height);

            if (bitmap == null)
            {
                return null;
            }

            MemoryStream memoryStream = new MemoryStream();
            bitmap.Compress(Bitmap.CompressFormat.Png, 100, memoryStream);
            // Rewinds the stream so the caller reads from the start rather than from the end left
            // by Compress.
            memoryStream.Position = 0;
            stream = memoryStream;
        }
        catch (System.Exception ex)
        {
        }

        return stream;
    }

    private static Bitmap GetShrinkedBitmap(string filePath, int width, int height)
    {
        Bitmap result = null;

        try
        {
            // デフォルトオプションを作成し、画像情報のみを取得できるようにしてセットする.
            BitmapFactory.Options options = new BitmapFactory.Options();
            // With bounds-only decoding, DecodeFile allocates no pixels and only fills OutWidth
            // and OutHeight, so the return value of this first pass is ignored.
            options.InJustDecodeBounds = true;
            GetBitmap(filePath, options);

            // Without a valid target, the image's own size is passed, so the size check in
            // CalculateInSampleSize fails and the sample size stays 1.
            if (width > 0 && height > 0)
            {
                //リサイズ用の倍率を計算する.
                options.InSampleSize = CalculateInSampleSize(options, width, height);
            }
            else
            {
                // 計算する.
                options.InSampleSize = CalculateInSampleSize(options, options.OutWidth, options.OutHeight);
            }

            //アーティファクト低減
            options.InPreferredConfig = Bitmap.Config.Argb8888;
            // Must be reset, otherwise the second decode would again return no bitmap.
            options.InJustDecodeBounds = false;

            // リサイズして読み込む.
            result = GetBitmap(filePath, options);
        }
        catch (System.Exception ex)
        {
        }

        return result;
    }

    private static Bitmap GetBitmap(string filePath, BitmapFactory.Options options)
    {
        Bitmap result = null;

        try
        {
            // A null or empty path yields null without calling the decoder.
            if (!string.IsNullOrEmpty(filePath))
            {
                result = BitmapFactory.DecodeFile(filePath, options);
            }
        }
        catch (System.Exception ex)
        {
        }

        return result;
    }

    /// <summary>
    /// Option情報よりリサイズ率(縮尺)を求めます.
    /// </summary>
    /// <param name="options">Options情報.</param>
    /// <param name="reqWidth">Req width(横縮尺).</param>
    /// <param name="reqHeight">Req height(縦縮尺).</param>
    /// <returns>1以上の整数値、リサイズ率(縮尺).</returns>
    private static int CalculateInSampleSize(BitmapFactory.Options options, int reqWidth, int reqHeight)
    {
        //***********************************************
        // 画像サイズが取得対象サイズよりも大きい場合に縮小します.
        //***********************************************
        float height = options.OutHeight;       // 画像の高さを取得.
        float width = options.OutWidth;         // 画像の幅を取得.

        double ratio = 1;   // デフォルト倍率値.

        // Example: a 4000x3000 image with a 500x500 target. The work values are 2000 and 1500. A
        // ratio of 1 becomes 2 (1500>500 and 2000>500), then 4 (750>500 and 1000>500). At 4, 375
        // is not above 500, so the method returns 4 and the image decodes at 1000x750.
        if (height > reqHeight || width > reqWidth)
        {
            // 大体幅×高さ*4で計算されるので、
            // 画像全体が格納できる比率で各頂点を２で割る.
            int heightWork = (int)(height / 2);
            int widthWork = (int)(width / 2);

            //***********************************************
            // 倍率値が取得サイズより小さくなるまで計算する.
            //***********************************************
            while ((heightWork / ratio) > reqHeight &&  // 倍率計算後の値が、高さより大きい && 倍率計算後の値が、横幅より大きい.
                (widthWork / ratio) > reqWidth)
            {
                // The loop stops as soon as either side fits, because both conditions must hold
                // for it to continue, and the result is always a power of two.
                ratio *= 2; //２で割っていき、ここに格納する.
            }
        }

        return (int)ratio;
    }

    public ImageService()
    {
    }
}
