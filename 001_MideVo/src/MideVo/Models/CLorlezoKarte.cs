/*
 * Holds the member's size record as plain strings and supplies the option tables for the size
 * select pages. Measurements and sizes are kept as text, so nothing here checks or converts them.
 * UpdateAtOnView is a cached text: setting UpdateAt clears it, and the next read rebuilds it from
 * the new date. The three size tables are built anew on every read and are excluded from JSON, so
 * only the record fields are serialized.
 */
using Newtonsoft.Json;
using Prism.Mvvm;
using System;
using System.Collections.Generic;

// カルテ（採寸・サイズ記録）のデータクラス

namespace MideVo.Models
{
    /// <summary>
    /// The size record of the member. The size lists are the choices of the select page: each entry
    /// is { size, info0, info1 }.
    /// </summary>
    public class CLorlezoKarte : BindableBase, ICLorlezoKarte
    {
        private DateTime? _updateAt;
        public DateTime? UpdateAt
        {
            get { return _updateAt; }
            set
            {
                // The order matters: the date is stored first, and clearing the cache then sends a
                // change notice for UpdateAtOnView, so a bound view reads it again and gets the
                // new date text.
                SetProperty(ref _updateAt, value);
                UpdateAtOnView = null;
            }
        }
        private string _top = "";
        public string Top { get { return _top; } set { SetProperty(ref _top, value); } }
        private string _under = "";
        public string Under { get { return _under; } set { SetProperty(ref _under, value); } }
        private string _waist = "";
        public string Waist { get { return _waist; } set { SetProperty(ref _waist, value); } }
        private string _hip = "";
        public string Hip { get { return _hip; } set { SetProperty(ref _hip, value); } }
        private string _sizeA = "";
        public string SizeA { get { return _sizeA; } set { SetProperty(ref _sizeA, value); } }
        private string _sizeB = "";
        public string SizeB { get { return _sizeB; } set { SetProperty(ref _sizeB, value); } }
        private string _sizeC = "";
        public string SizeC { get { return _sizeC; } set { SetProperty(ref _sizeC, value); } }
        private string _sizeD = "";
        public string SizeD { get { return _sizeD; } set { SetProperty(ref _sizeD, value); } }
        private string _memo = "";
        public string Memo { get { return _memo; } set { SetProperty(ref _memo, value); } }

        /// <summary>
        /// Built from UpdateAt (Japan time) on the first read; setting null rebuilds it.
        /// </summary>
        private string _updateAtOnView;
        [JsonIgnore]
        public string UpdateAtOnView
        {
            get
            {
                if (_updateAtOnView == null)
                {
                    // Nine hours are added before the time is dropped, so a stored 20:00 shows as
                    // the next day's date; with no value the text is "未登録".
                    _updateAtOnView = UpdateAt.HasValue ? (UpdateAt.Value + new TimeSpan(9, 0, 0)).ToString("yyyy年M月d日") : "未登録";
                }
                return _updateAtOnView;
            }
            // Any non-null text set here stays until UpdateAt is next set.
            set { SetProperty(ref _updateAtOnView, value); }
        }

        /// <summary>
        /// A65 〜 I85: { size, top bust, under bust }. The top bust is the under bust plus the cup
        /// (A 10 cm, then 2.5 cm per cup).
        /// </summary>
        [JsonIgnore]
        public List<string[]> SizeListBra
        {
            // The list is built fresh on each read, so a caller can change the returned list
            // without affecting later reads.
            get
            {
                var list = new List<string[]>();
                // Nine cups times five under sizes (65, 70, 75, 80, 85) gives 45 entries, cup A
                // first.
                string cups = "ABCDEFGHI";
                for (int c = 0; c < cups.Length; c++)
                {
                    for (int under = 65; under <= 85; under += 5)
                    {
                        // Cup C (index 2) with under 70 gives 70 + 10 + 5 = 85, so { "C70",
                        // "85cm", "70cm" }; the "0.#" format shows a decimal only when needed, so
                        // D65 gives "82.5cm".
                        double top = under + 10 + 2.5 * c;
                        list.Add(new string[] { cups[c].ToString() + under, top.ToString("0.#") + "cm", under + "cm" });
                    }
                }
                return list;
            }
        }
        // ショーツ: { サイズ, ウエスト, ヒップ }
        [JsonIgnore]
        public List<string[]> SizeListPanties
        {
            get
            {
                // Neighbouring ranges can overlap (M waist up to 70, L from 69), so one
                // measurement may fall in two sizes.
                return new List<string[]>
                {
                    new string[] { "S", "58〜64cm", "82〜90cm" },
                    new string[] { "M", "64〜70cm", "87〜95cm" },
                    new string[] { "L", "69〜77cm", "92〜100cm" },
                    new string[] { "LL", "77〜85cm", "97〜105cm" },
                    new string[] { "3L", "85〜93cm", "102〜110cm" },
                };
            }
        }
        // ガードル: { サイズ, ウエスト, ヒップ }
        [JsonIgnore]
        public List<string[]> SizeListGirdle
        {
            get
            {
                // Each label equals the midpoint of its waist range; for example, 64 for 61〜67.
                return new List<string[]>
                {
                    new string[] { "58", "55〜61cm", "82〜90cm" },
                    new string[] { "64", "61〜67cm", "87〜95cm" },
                    new string[] { "70", "67〜73cm", "92〜100cm" },
                    new string[] { "76", "73〜79cm", "97〜105cm" },
                    new string[] { "82", "79〜85cm", "102〜110cm" },
                };
            }
        }

        public CLorlezoKarte()
        {
        }
    }
}
