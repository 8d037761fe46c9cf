/*
 * Static helpers for a Xamarin.Forms app. They get a device position, trying the cached location
 * before a fresh fix, and keep JSON-serialized objects and a growing text log in
 * Application.Current.Properties. They also space out barcode digits and check registration input.
 * SaveAsync and Load share the same property key and JSON format, so an object saved under a name
 * is read back by Load<T> with that name. Each Check method returns a list of messages that is
 * empty when the input passes, so callers test its Count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MideVo
{
    public class Util
    {
        /// <summary>
        /// Returns the last known location as soon as the plugin has one, without waiting.
        /// Otherwise, if geolocation is available and enabled, it requests a fresh fix limited to
        /// milliSeconds, and returns null when no position is obtained, including when a step
        /// throws.
        /// </summary>
        public static async Task<Position> GetCurrentPositionAsync(int milliSeconds)
        {
            Position position = null;

            try
            {

                var locator = CrossGeolocator.Current;
                locator.DesiredAccuracy = 100;

                // ConfigureAwait(false) lets the rest of the method run off the UI thread, so
                // callers touching UI must marshal back.
                position = await locator.GetLastKnownLocationAsync().ConfigureAwait(false);

                if (position != null)
                {
                    return position;
                }

                // Checked only after a cache miss, so a cached position is returned even while
                // location services are off.
                if (!locator.IsGeolocationAvailable || !locator.IsGeolocationEnabled)
                {
                    return null;
                }

                // No cancellation token is passed, so the timeout alone bounds the wait; the third
                // argument asks for heading data.
                position = await locator.GetPositionAsync(TimeSpan.FromMilliseconds(milliSeconds), null, true).ConfigureAwait(false);

            }
            catch (Exception ex)
            {
            }

            if (position == null)
            {
                return null;
            }

            var output = string.Format("Time: {0} \nLat: {1} \nLong: {2} \nAltitude: {3} \nAltitude Accuracy: {4} \nAccuracy: {5} \nHeading: {6} \nSpeed: {7}",
                        position.Timestamp, position.Latitude, position.Longitude,
                        position.Altitude, position.AltitudeAccuracy, position.Accuracy, position.Heading, position.Speed);

            return position;
        }

        /// <summary>
        /// Serializes and saves the object as a Json object into the Application Properties dictionary.
        /// </summary>
        /// <param name="name">The name of the property to save the object as.</param>
        public static async Task SaveAsync(object obj,
                                            string name,
                                            [System.Runtime.CompilerServices.CallerLineNumber] int line = 0,
                                            [System.Runtime.CompilerServices.CallerMemberName] string classname = "",
                                            [System.Runtime.CompilerServices.CallerFilePath] string path = "")
        {
            string serializeObject = "";

            try
            {
                // The JSON string, not the object, is stored, so any type Newtonsoft can serialize
                // fits in the dictionary; an existing entry under name is overwritten.
                serializeObject = Newtonsoft.Json.JsonConvert.SerializeObject(obj);
                Application.Current.Properties[name] = serializeObject;
                // Writes the dictionary to storage now instead of leaving the change only in
                // memory.
                await Application.Current.SavePropertiesAsync();
            }
            catch(JsonSerializationException ex)
            {

            }
            catch(System.Exception e)
            {

            }
        }

        /// <summary>
        /// Loads the object as a typed object.
        /// </summary>
        public static T Load<T>(string name,
                                            [System.Runtime.CompilerServices.CallerLineNumber] int line = 0,
                                            [System.Runtime.CompilerServices.CallerMemberName] string classname = "",
                                            [System.Runtime.CompilerServices.CallerFilePath] string path = "")
        {
            try
            {
                // The cast expects a string entry, as SaveAsync writes; T must match the
                // serialized type, and stored JSON "null" yields default(T).
                return Newtonsoft.Json.JsonConvert.DeserializeObject<T>((string)(Application.Current.Properties[name]));
            }
            catch (System.Collections.Generic.KeyNotFoundException)
            {
                // A missing key gives default(T): null for reference types, 0 for int.
                return default(T);
            }
            catch (JsonSerializationException ex)
            {
                return Newtonsoft.Json.JsonConvert.DeserializeObject<T>("");
            }
        }

        /// <summary>
        /// ローカルストレージにログを残す
        /// </summary>
        /// <param name="logText">ログに残す文字列</param>
        public static async Task SaveDebugLog(string logText, bool clearAll, bool isLine = false)
        {
            string log = LoadDebugLog();
            if (string.IsNullOrEmpty(log))
            {
                log = "";
            }
            // isLine replaces the whole log with a separator, discarding earlier entries and
            // logText, and wins over clearAll.
            if (isLine)
            {
                log = "- - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -";
            }
            else if (clearAll)
            {
                // clearAll starts a new log holding only this entry.
                log = DateTime.UtcNow.ToString() + ":" + logText;
            }
            else
            {
                // Appends with CRLF and a UTC timestamp; an existing log "A" becomes
                // "A\r\n<time>:text", and an empty log yields text starting with CRLF.
                log = log + "\r\n" + DateTime.UtcNow.ToString() + ":" + logText;
            }

            try
            {
                // The fixed key "debuglog" is the one LoadDebugLog reads.
                Application.Current.Properties["debuglog"] = log;
                await Application.Current.SavePropertiesAsync();
            }
            catch (Exception e)
            {
                Console.WriteLine("[ " + "Util::SaveDebugLog()" + " ] error(Exception) : " + e);
            }
        }

        /// <summary>
        /// Returns the stored log, or an empty string when nothing has been saved yet.
        /// </summary>
        public static string LoadDebugLog()
        {
            string ss = "";
            try
            {
                ss = (string)Application.Current.Properties["debuglog"];
            }
            catch (System.Collections.Generic.KeyNotFoundException e)
            {
                Console.WriteLine("[ " + "Util::LoadDebugLog()" + " ] error : " + e);
                return "";
            }
            return ss;
        }

        // 面倒なので強制的に4-4-4-4表示にしてしまいます
        public static string ConvertBarcodeToSeparated(string value)
        {
            if (string.IsNullOrEmpty(value))
                return "";

            // Sixteen characters become four groups of four, e.g. 1234567890123456 becomes 1234
            // 5678 9012 3456.
            if (value.Length == 16)
            {
                var value1 = value.Substring(0, 4);
                var value2 = value.Substring(4, 4);
                var value3 = value.Substring(8, 4);
                var value4 = value.Substring(12, 4);
                value = value1 + " " + value2 + " " + value3 + " " + value4;
            }
            else if (value.Length == 13)
            {
                // Thirteen characters get one leading character, then three groups of four:
                // 4901234567894 becomes 4 9012 3456 7894.
                var value1 = value.Substring(0, 1);
                var value2 = value.Substring(1, 4);
                var value3 = value.Substring(5, 4);
                var value4 = value.Substring(9, 4);
                value = value1 + " " + value2 + " " + value3 + " " + value4;
            }

            // Any other length comes back unchanged.
            return value;
        }

        //郵便番号のチェック
        public static List<string> CheckZipCode(string z)
        {
            // Empty input passes with no message; z must not be null, since Length is read
            // directly.
            List<string> retList = new List<string>();

            // 入力チェック
            if (z.Length != 0)
            {
                //数字が７桁
                var n = z.Replace("-", "");
                // Hyphens are removed wherever they appear before counting, so 123-4567, 1234567
                // and 12-34-567 all pass.
                if (n.Length != 7 || !n.All(char.IsDigit))
                {
                    retList.Add("郵便番号が不正です。");
                }
            }

            return retList;
        }

        //パスワードのチェック
        public static List<string> CheckOkPassword(string p)
        {
            List<string> retList = new List<string>();

            // Blank input returns one message at once; past this point every check runs, so one
            // password can yield several messages.
            if (string.IsNullOrWhiteSpace(p))
            {
                retList.Add("未入力");
                return retList;
            }

            //英数字のみ
            if (!Regex.IsMatch(p, @"^[a-zA-Z0-9]+$"))
            {
                retList.Add("英数字以外");
            }

            //文字数8-20
            if (!Regex.IsMatch(p, @"^.{8,20}$"))
            {
                retList.Add("文字数範囲外");
            }

            //英数字がそれぞれ1文字以上
            var englishCount = Regex.Matches(p, "[a-zA-Z]").Count;
            var numberCount = Regex.Matches(p, "[0-9]").Count;
            if (englishCount == 0 || numberCount == 0)
            {
                // The message reports both counts, e.g. abcdefgh gives letters 8, digits 0.
                retList.Add("英文字:" + englishCount + " 数字:" + numberCount);
            }

            //3連続以下
            if (Regex.IsMatch(p, @"([a-zA-Z0-9])\1{2,}"))
            {
                // The backreference catches any character repeated three or more times in a row,
                // such as aaa or 111; aab passes, and matching is case-sensitive, so aAa passes.
                retList.Add("3連続禁止");
            }

            return retList;
        }

        //メールアドレスのチェック
        public static List<string> CheckOkEmail(string e)
        {
            // e must not be null, since Regex.IsMatch throws ArgumentNullException on null.
            List<string> retList = new List<string>();

            //length 6-254
            if (!Regex.IsMatch(e, @"^.{6,254}$"))
            {
                retList.Add("文字数範囲外");
            }

            //xxx@xxx.xxx.xxx.xx
            var pattern = @"^[A-Za-z0-9_\./+?-]*@([A-Za-z0-9_\./+?-]+\.)+[A-Za-z0-9_\./+?-]+$";

            if (!Regex.IsMatch(e, pattern))
            {
                retList.Add("メールアドレスが不正です。");
            }

            return retList;
        }

        //氏名（カタカナ）のチェック
        public static List<string> CheckOkNameKana(string kanaSei, string kanaMei)
        {
            List<string> retList = new List<string>();

            // Both parts must be non-empty and wholly katakana, because IsKatakana rejects the
            // empty string.
            if (!IsKatakana(kanaSei) || !IsKatakana(kanaMei))
            {
                retList.Add("セイメイにカタカナ以外が含まれる");
            }

            return retList;
        }

        /// <summary>
        /// 文字列を全角カタカナに変換
        /// </summary>
        /// <returns>全角カタカナに変換された文字列</returns>
        /// <param name="s">変換する文字列</param>
        public static string ConvertKatakana(string s)
        {
            // Shifts each hiragana in ぁ..ゖ by the fixed offset to its katakana, e.g. か becomes カ;
            // katakana, ASCII and other characters pass through.
            return new string(s.Select(c => (c >= 'ぁ' && c <= 'ゖ') ? (char)(c - 'ぁ' + 'ァ') : c).ToArray());
        }

        /// <summary>
        /// 文字列がすべてカタカナか
        /// </summary>
        /// <returns>すべてカタカナの場合はtrue</returns>
        /// <param name="s">調べる文字列</param>
        public static bool IsKatakana(string s)
        {
            // \p{IsKatakana} is the Unicode Katakana block, which includes the long vowel mark ー
            // but not half-width katakana.
            return new Regex(@"^\p{IsKatakana}+$").IsMatch(s);
        }

        public static string GenerateRandomWords(int length)
        {

            // The 55-character alphabet omits i, l, o, q, I, O and 0.
            string words = "abcdefghjkmnprstuvwxyzABCDEFGHJKLMNPQRSTUVWXYZ123456789";
            StringBuilder sb = new StringBuilder(length);
            using (var rng = System.Security.Cryptography.RandomNumberGenerator.Create())
            {
                byte[] buffer = new byte[4];
                for (int i = 0; i < length; i++)
                {
                    rng.GetBytes(buffer);
                    // Four random bytes form a 32-bit value taken modulo 55, e.g. 112 % 55 = 2
                    // picks 'c'; a length of 0 returns an empty string.
                    int n = (int)(BitConverter.ToUInt32(buffer, 0) % (uint)words.Length);
                    char c = words[n];

                    sb.Append(c);
                }
            }

            return sb.ToString();
        }

        //誕生日のチェック
        public static List<string> CheckBirthday(int year, int month, int day)
        {
            List<string> retList = new List<string>();

            // All three zero means nothing entered and passes; any positive part triggers the
            // completeness check.
            if ((year > 0 || month > 0 || day > 0))
            {
                //日の値が-1のとき
                if (day == -1)
                {
                    //年月のいずれかの値がゼロの場合は不可
                    if (year == 0 || month == 0)
                    {
                        // day == -1 marks an omitted day, so only year and month must be non-zero;
                        // (1990, 0, -1) fails.
                        retList.Add("誕生年月の不正");
                    }
                }
                else
                {
                    //年月日のいずれかの値がゼロの場合は不可
                    if (year == 0 || month == 0 || day == 0)
                    {
                        // Otherwise all three must be non-zero, so (1990, 5, 0) fails.
                        retList.Add("誕生年月日の不正");
                    }
                }
            }

            return retList;
        }


    }
}
