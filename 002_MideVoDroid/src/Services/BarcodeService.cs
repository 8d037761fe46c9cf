/*
 * Renders text as a CODE 128 barcode bitmap with ZXing and returns it as an in-memory PNG stream,
 * rewound to the start. The size defaults to 300 by 300 and has a one-unit margin. The caller owns
 * the returned stream and must dispose it.
 */
using Android.Graphics;
using MideVo.Utilities;
using ZXing.Mobile;
using System.IO;
using ZXing.Common;

namespace MideVo.Droid.Services
{
    public class BarcodeService : IBarcodeService
    {
        // nugetの保守/サポートが終わっているのでmicrosoftのNuGet移行を推奨
        // https://www.nuget.org/packages/ZXing.Net.Mobile/3.1.0-beta4
        // https://github.com/Redth/ZXing.Net.Mobile/

        // Android向けPNG生成
        public Stream ConvertToImageStream(string text, int width = 300, int height = 300)
        {
            var stream = new MemoryStream();

            // https://github.com/Redth/ZXing.Net.Mobile/wiki/3.-Generating-a-Barcode
            var encodingOptions = new EncodingOptions
            {
                Width = width,
                Height = height,
                Margin = 1, // bar code 及び QR code 周りの余白の大きさ。
            };

            // https://github.com/Redth/ZXing.Net.Mobile/wiki/2.-Barcode-Options
            var writer = new BarcodeWriter
            {
                Format = ZXing.BarcodeFormat.CODE_128,
                Options = encodingOptions,
            };
            // The bitmap is disposed once compressed. The quality argument 0 has no effect,
            // because PNG is lossless.
            using (var image = writer.Write(text))
            {
                // バーコード画像をPNGとして書き出す
                image.Compress(Bitmap.CompressFormat.Png, 0, stream);
            }

            // Writing leaves the position at the end. Without this rewind, a caller reading the
            // stream would get no bytes.
            stream.Position = 0;
            return stream;
        }
    }
}
