/*
 * Holds the app's shared colour palette as static Color fields. Each is built once, from a
 * six-digit RGB hex string or Color.Transparent, when the class is first used. The fields are
 * grouped by the UI part they style: backgrounds, lines, text, reversed text, alerts, buttons,
 * text inputs and graphs.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MideVo {
    ///////////////////////////////////////////////
    // 色
    // あっちこっち色堂々巡りになるので、ここに後から定義する
    // 前から定義されているものはここに持ってくるか、エイリアスを設定する
    ///////////////////////////////////////////////
    static class CColor {
        ///////////////////////
        // コンポーネント間の色
        ///////////////////////

        // ＢＧ
        public static Color BgP00 = Color.FromHex("f8f8f8");
        /// <summary>
        /// BgP00 and BgP01 start with the same value but are separate fields. The fields are not
        /// readonly, so assigning one changes it for every later reader without affecting the
        /// other.
        /// </summary>
        public static Color BgP01 = Color.FromHex("f8f8f8");

        // ライン
        public static Color LineP00 = Color.FromHex("dddddd");
        public static Color LineP01 = Color.FromHex("eeeeee");
        public static Color LineP10 = Color.FromHex("f3f8f9");

        // テキスト
        public static Color TextP00 = Color.FromHex("626262");
        public static Color TextP01 = Color.FromHex("7e7e7e");
        public static Color TextP02 = Color.FromHex("b5b5b5");
        public static Color TextP03 = Color.FromHex("dddddd");

        public static Color TextP10 = Color.FromHex("ff5c5c");
        /// <summary>
        /// Same red as TextP10, but held in its own field.
        /// </summary>
        public static Color TextP11 = Color.FromHex("ff5c5c");

        // 反転テキスト
        public static Color ReverseText00 = Color.FromHex("ffffff");
        /// <summary>
        /// Each ReverseTextNN pairs with ReverseTextBackgroundNN; all three pairs use white text on
        /// the matching background.
        /// </summary>
        public static Color ReverseTextBackground00 = Color.FromHex("626262");

        public static Color ReverseText01 = Color.FromHex("ffffff");
        public static Color ReverseTextBackground01 = Color.FromHex("ffa500");

        public static Color ReverseText02 = Color.FromHex("ffffff");
        public static Color ReverseTextBackground02 = Color.FromHex("ffb6c1");

        // アラート
        public static Color AlertText = Color.FromHex("ffffff");
        public static Color AlertTextBackground = Color.FromHex("eb445a");

        // ボタン
        public static Color ButtonBackgroundP00 = Color.Transparent;
        /// <summary>
        /// Each button style PNN is a background, border and text triple. P00 is transparent except
        /// for its text, and P03 keeps only a grey border.
        /// </summary>
        public static Color ButtonBorderP00 = Color.Transparent;
        public static Color ButtonTextP00 = Color.FromHex("626262");

        public static Color ButtonBackgroundP01 = Color.FromHex("ffffff");
        public static Color ButtonBorderP01 = Color.FromHex("626262");
        public static Color ButtonTextP01 = Color.FromHex("000000");

        public static Color ButtonBackgroundP02 = Color.FromHex("626262");
        public static Color ButtonBorderP02 = Color.FromHex("626262");
        public static Color ButtonTextP02 = Color.FromHex("ffffff");

        public static Color ButtonBackgroundP03 = Color.Transparent;
        public static Color ButtonBorderP03 = Color.FromHex("b5b5b5");
        public static Color ButtonTextP03 = Color.FromHex("626262");

        // テキスト入力
        public static Color TextInputBackgroundP00 = Color.FromHex("f3f8f9");
        public static Color TextInputTextP00 = Color.FromHex("626262");

        public static Color TextInputBackgroundP01 = Color.FromHex("ffefef");
        public static Color TextInputTextP01 = Color.FromHex("626262");

        // グラフ
        public static Color GraphBackground00 = Color.FromHex("626262");
        /// <summary>
        /// GraphBackground00 to 02 use the same hex values as ReverseTextBackground00 to 02, but
        /// changing one set does not change the other.
        /// </summary>
        public static Color GraphBackground01 = Color.FromHex("ffa500");
        public static Color GraphBackground02 = Color.FromHex("ffb6c1");
        public static Color GraphTextP00 = Color.FromHex("ffffff");
        public static Color GraphTextP01 = Color.FromHex("626262");
    }
}
