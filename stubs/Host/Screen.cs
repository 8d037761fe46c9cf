// Stands in for Android's Xamarin.Forms renderers and the phone's screen: draws the page on top as plain
// text lines, raises what the renderers raise as things show (page appearing / disappearing, list rows
// appearing, web views navigated), and knows what a touch or typing on the screen reaches.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using ZXing.Net.Mobile.Forms;

namespace MideVo.Host
{
    /// <summary>
    /// 画面上の一つの要素 (描画行と、触れたときの動作)
    /// </summary>
    internal sealed class Item
    {
        public string Line;         // 描画行 (null: 一覧の行の中のもの)
        public string Text;         // tap / type で探す文字列
        public Action Tap;
        public bool Disabled;
        public Element Field;       // type の対象 (Entry, Editor, Picker)
        public ZXingScannerView Scanner;
        public ListView List;       // pull の対象 (引っ張って更新できる一覧)
    }

    internal sealed class Screen
    {
        // 一度だけ起こしたもの (一覧の行, WebView の読み込み)
        readonly ConditionalWeakTable<object, string> raised = new ConditionalWeakTable<object, string>();
        List<Page> shown = new List<Page>();
        List<Item> items;
        bool raise, didRaise;
        string lastLabel;

        /// <summary>
        /// 表示中のページ: モーダルの一番上 (なければ MainPage) から、NavigationPage 等の現在のページまで
        /// </summary>
        public static List<Page> Chain()
        {
            var chain = new List<Page>();
            var root = Application.Current?.MainPage;
            if (root == null)
            {
                return chain;
            }
            var modals = root.Navigation.ModalStack;
            for (var page = modals.Count > 0 ? modals[modals.Count - 1] : root; page != null; )
            {
                chain.Add(page);
                page = page is NavigationPage np ? np.CurrentPage
                    : page is MultiPage<Page> mp ? mp.CurrentPage
                    : page is FlyoutPage fp ? fp.Detail : null;
            }
            return chain;
        }

        /// <summary>
        /// 画面を一周する。raise のときはレンダラーが起こすものを起こす (起こしたら raisedAny)
        /// </summary>
        public List<Item> Walk(bool raise, out bool raisedAny)
        {
            this.raise = raise;
            didRaise = false;
            lastLabel = null;
            items = new List<Item>();
            var chain = Chain();
            if (raise)
            {
                // Pages that left the chain are told first, deepest first, then new ones;
                // comparing with the last raised chain means a page gets Appearing once each time
                // it comes on screen, not on every draw.
                foreach (var p in shown.Where(p => !chain.Contains(p)).Reverse())
                {
                    p.SendDisappearing();
                    didRaise = true;
                }
                foreach (var p in chain.Where(p => !shown.Contains(p)))
                {
                    // Set here because no renderer attaches the page, as one would on a phone.
                    p.IsPlatformEnabled = true;
                    p.SendAppearing();
                    didRaise = true;
                }
                shown = chain;
            }
            if (chain.Count == 0)
            {
                Add("(no page)");
            }
            else
            {
                var page = chain[chain.Count - 1];
                var root = Application.Current.MainPage;
                Add("page: " + page.GetType().Name + (root.Navigation.ModalStack.Contains(chain[0]) ? " (modal)" : ""));
                if (page.Parent is NavigationPage && NavigationPage.GetHasNavigationBar(page))
                {
                    if (!string.IsNullOrEmpty(page.Title))
                    {
                        Add("# " + page.Title);
                    }
                    foreach (var t in page.ToolbarItems)
                    {
                        var tool = t;
                        Add("[tool: " + t.Text + "]", t.Text, () => ((IMenuItemController)tool).Activate(), !t.IsEnabled);
                    }
                }
                Walk(page);
            }
            raisedAny = didRaise;
            return items;
        }

        Item Add(string line, string text = null, Action tap = null, bool disabled = false)
        {
            var item = new Item { Line = line, Text = text, Tap = tap, Disabled = disabled };
            items.Add(item);
            return item;
        }

        internal static string OneLine(string s) => Regex.Replace((s ?? "").Trim(), @"\s*\r?\n\s*", " ⏎ ");

        //--- 見えるか

        static bool Zero(IList<GridLength> sizes, int start, int span)
        {
            bool any = false;
            for (int i = start; i < start + span && i < sizes.Count; i++)
            {
                if (!sizes[i].IsAbsolute || sizes[i].Value != 0)
                {
                    return false;
                }
                any = true;
            }
            return any;
        }

        static bool Hidden(Element e)
        {
            if (!(e is VisualElement v))
            {
                return false;
            }
            // Hidden means invisible, a width or height request of 0, or lying only in Grid rows
            // or columns of absolute size 0; star and auto sizes never hide, and, unlike a phone,
            // nothing counts as clipped or scrolled out of view.
            if (!v.IsVisible || v.HeightRequest == 0 || v.WidthRequest == 0)
            {
                return true;
            }
            return v.Parent is Grid g
                && (Zero(g.RowDefinitions.Select(r => r.Height).ToList(), Grid.GetRow(v), Grid.GetRowSpan(v))
                    || Zero(g.ColumnDefinitions.Select(c => c.Width).ToList(), Grid.GetColumn(v), Grid.GetColumnSpan(v)));
        }

        static IEnumerable<Element> Children(Element e)
        {
            var children = ((IElementController)e).LogicalChildren.ToList();
            // Grid は行・列の順に
            return e is Grid ? children.OrderBy(c => Grid.GetRow(c)).ThenBy(c => Grid.GetColumn(c)) : (IEnumerable<Element>)children;
        }

        //--- 文字

        static string LabelText(Label l) =>
            OneLine(l.FormattedText != null ? string.Concat(l.FormattedText.Spans.Select(s => s.Text)) : l.Text);

        static string SourceText(ImageSource s) =>
            s is FileImageSource f ? f.File : s is UriImageSource u ? u.Uri?.ToString() : s is StreamImageSource ? "stream" : null;

        // 見えているラベル (なければ画像名) の文字
        static void Texts(Element e, List<string> acc, bool images)
        {
            if (Hidden(e))
            {
                return;
            }
            if (e is Label l && LabelText(l) != "")
            {
                acc.Add(LabelText(l));
            }
            else if (images && e is Image i && SourceText(i.Source) != null)
            {
                acc.Add(SourceText(i.Source));
            }
            foreach (var c in Children(e))
            {
                Texts(c, acc, images);
            }
        }

        static string TextsOf(IEnumerable<Element> elements)
        {
            var acc = new List<string>();
            foreach (var e in elements)
            {
                Texts(e, acc, false);
            }
            if (acc.Count == 0)
            {
                foreach (var e in elements)
                {
                    Texts(e, acc, true);
                }
            }
            return string.Join(" ", acc);
        }

        // 文字のないボタンは、Grid で重なっているもの (ラベル・画像) の文字で呼ぶ
        static string ButtonText(Button b)
        {
            if (!string.IsNullOrEmpty(b.Text))
            {
                return OneLine(b.Text);
            }
            // ボタンだけの Grid に入っていれば、その Grid と重なるもので呼ぶ
            for (View v = b; v.Parent is Grid g; v = g)
            {
                int r = Grid.GetRow(v), rs = Grid.GetRowSpan(v), c = Grid.GetColumn(v), cs = Grid.GetColumnSpan(v);
                // Siblings whose row and column ranges overlap the button lend their text: a
                // button at row 0 with span 2 picks up a label at row 1; only when the button is
                // alone in its Grid does the search climb to the parent Grid.
                var over = g.Children.Where(s => s != v && Grid.GetRow(s) < r + rs && r < Grid.GetRow(s) + Grid.GetRowSpan(s)
                    && Grid.GetColumn(s) < c + cs && c < Grid.GetColumn(s) + Grid.GetColumnSpan(s));
                var text = TextsOf(over);
                if (text != "" || g.Children.Count > 1)
                {
                    return text != "" ? text : SourceText(b.ImageSource) ?? "";
                }
            }
            return SourceText(b.ImageSource) ?? "";
        }

        static Action TapOf(View v)
        {
            var g = v.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
            return g == null ? null : (Action)(() => g.SendTapped(v));
        }

        void AddTappable(View v, string text, string line)
        {
            var tap = TapOf(v);
            Add(tap != null ? "[tap: " + text + "]" : line, text, tap);
        }

        //--- 描画

        void Walk(Element e)
        {
            if (Hidden(e))
            {
                return;
            }
            switch (e)
            {
                case Label l:
                    var text = LabelText(l);
                    if (text != "")
                    {
                        lastLabel = text;
                        AddTappable(l, text, "label: " + text);
                    }
                    return;
                case Button b:
                    var bt = ButtonText(b);
                    Add("[button: " + bt + "]" + (b.IsEnabled ? "" : " (disabled)"), bt, b.SendClicked, !b.IsEnabled);
                    return;
                case InputView iv:
                    var name = !string.IsNullOrEmpty(iv.Placeholder) ? iv.Placeholder : !string.IsNullOrEmpty(iv.StyleId) ? iv.StyleId : lastLabel ?? "";
                    // A password shows one dot per character, so its length can still be checked.
                    var value = iv is Entry en && en.IsPassword ? new string('●', (iv.Text ?? "").Length) : OneLine(iv.Text);
                    Add("entry(" + name + "): " + value, name).Field = iv;
                    return;
                case Switch sw:
                    var sn = !string.IsNullOrEmpty(sw.StyleId) ? sw.StyleId : lastLabel ?? "";
                    // A tap flips IsToggled directly, as the switch's own control would.
                    Add("switch(" + sn + "): " + (sw.IsToggled ? "on" : "off"), sn, () => sw.IsToggled = !sw.IsToggled, !sw.IsEnabled);
                    return;
                case Picker p:
                    var pn = !string.IsNullOrEmpty(p.Title) ? p.Title : !string.IsNullOrEmpty(p.StyleId) ? p.StyleId : lastLabel ?? "";
                    Add("picker(" + pn + "): " + (p.SelectedIndex >= 0 && p.SelectedIndex < p.Items.Count ? p.Items[p.SelectedIndex] : ""), pn).Field = p;
                    return;
                case Image i:
                    var src = SourceText(i.Source);
                    if (src != null)
                    {
                        AddTappable(i, src, "image: " + src);
                    }
                    return;
                case WebView w:
                    WalkWeb(w);
                    return;
                case ListView lv:
                    WalkList(lv);
                    return;
                case ZXingScannerView z:
                    Add("scanner: " + (z.IsScanning && z.IsAnalyzing ? "reading" : "off")).Scanner = z;
                    return;
                case Map m:
                    // Pins are listed as text; tapping one calls SendPinClicked directly, with no
                    // map view, camera or info window.
                    Add("map: " + m.Pins.Count + " pins");
                    foreach (var pin in m.Pins.ToList())
                    {
                        Add("[pin: " + pin.Label + "]", pin.Label, () => m.SendPinClicked(pin));
                    }
                    return;
                case PanCardView.CardsView cv:
                    Add("carousel: " + (cv.SelectedIndex + 1) + "/" + (cv.ItemsSource?.Count ?? 0));
                    break;
            }
            if (e is View v && TapOf(v) != null && !(e is PanCardView.CardsView))
            {
                var tt = TextsOf(new[] { e });
                AddTappable(v, tt, null);
                return;
            }
            foreach (var c in Children(e))
            {
                Walk(c);
            }
        }

        void WalkWeb(WebView w)
        {
            string url = null, key = null;
            if (w.Source is UrlWebViewSource u)
            {
                url = key = u.Url;
                Add("web: " + u.Url);
            }
            else if (w.Source is HtmlWebViewSource h)
            {
                url = h.BaseUrl ?? "about:blank";
                key = url + "\n" + h.Html;
                var text = Regex.Replace(Regex.Replace(h.Html ?? "", @"(?s)<(script|style)\b.*?</\1>|<[^>]*>", " "), @"\s+", " ").Trim();
                Add("web: html: " + (text.Length > 200 ? text.Substring(0, 200) + "…" : text));
            }
            else
            {
                Add("web: (empty)");
            }
            // 読み込みが終わったことを知らせる (ソースごとに一度)
            if (raise && key != null && (!raised.TryGetValue(w, out var last) || last != key))
            {
                raised.AddOrUpdate(w, key);
                // Navigated with Success is sent without loading anything, whereas a real WebView
                // fetches the page and can fail; HTML sources are keyed by base URL plus markup,
                // so a new body raises it again.
                w.SendNavigated(new WebNavigatedEventArgs(WebNavigationEvent.NewPage, w.Source, url, WebNavigationResult.Success));
                didRaise = true;
            }
        }

        void WalkList(ListView lv)
        {
            Add("list:").List = lv.IsPullToRefreshEnabled ? lv : null;
            var rows = lv.TemplatedItems;
            for (int g = 0; g < rows.Count; g++)
            {
                if (lv.IsGroupingEnabled)
                {
                    var group = ((ITemplatedItemsList<Cell>)rows).GetGroup(g);
                    Row(lv, group.HeaderContent, g, -1);
                    for (int i = 0; i < group.Count; i++)
                    {
                        Row(lv, group[i], g, i);
                    }
                }
                else
                {
                    Row(lv, rows[g], -1, g);
                }
            }
        }

        // 一覧の一行: 中のものを一行にまとめ、中のボタン等は行より先に探されるように並べる
        void Row(ListView lv, Cell cell, int group, int index)
        {
            var view = (cell as ViewCell)?.View;
            if (cell == null || view != null && Hidden(view))
            {
                return;
            }
            var outer = items;
            var label = lastLabel;
            items = new List<Item>();
            if (view != null)
            {
                Walk(view);
            }
            else if (cell is TextCell tc)
            {
                Add("label: " + OneLine(tc.Text));
                Add("label: " + OneLine(tc.Detail));
            }
            var inner = items;
            items = outer;
            lastLabel = label;
            var parts = inner.Select(x => Short(x.Line)).Where(x => !string.IsNullOrEmpty(x)).ToList();
            var text = string.Join(" | ", parts);
            foreach (var x in inner.Where(x => x.Tap != null || x.Field != null || x.Disabled || x.Scanner != null))
            {
                x.Line = null;
                items.Add(x);
            }
            if (index < 0)
            {
                Add("  group: " + text, text);
                return;
            }
            // 行全体を覆うボタンがあれば、行に触れると一番上のそれが押される (電話と同じく行のタップには届かない)
            var cover = Covering(view);
            Add("  - " + (text == "" ? "(row)" : text), text, cover != null ? (Action)cover.SendClicked : () =>
            {
                if (lv.IsGroupingEnabled)
                {
                    lv.NotifyRowTapped(group, index, cell);
                }
                else
                {
                    lv.NotifyRowTapped(index, cell);
                }
            });
            if (raise && !raised.TryGetValue(cell, out _))
            {
                raised.Add(cell, "");
                // Each cell object gets ItemAppearing once for its whole life, and every row
                // counts as on screen however long the list is, unlike a phone, which raises it as
                // rows scroll into view.
                lv.SendCellAppearing(cell);
                didRaise = true;
            }
        }

        // 親の Grid をすべての行・列にわたって覆う、見えているボタン (後のものほど上)
        static Button Covering(Element e)
        {
            Button top = null;
            if (e is Grid g)
            {
                foreach (var c in ((IElementController)g).LogicalChildren.OfType<View>().Where(c => !Hidden(c)))
                {
                    if (Grid.GetRow(c) == 0 && Grid.GetColumn(c) == 0 && Grid.GetRowSpan(c) >= Math.Max(1, g.RowDefinitions.Count)
                        && Grid.GetColumnSpan(c) >= Math.Max(1, g.ColumnDefinitions.Count))
                    {
                        top = c as Button ?? Covering(c) ?? top;
                    }
                }
            }
            return top;
        }

        static string Short(string line)
        {
            if (line == null || line.StartsWith("image: ") || line.StartsWith("label: ") && line.Length == 7)
            {
                return null;
            }
            if (line.StartsWith("label: "))
            {
                return line.Substring(7);
            }
            var m = Regex.Match(line, @"^\[(button|tap|pin): (.*)\]( \(disabled\))?$");
            return m.Success ? "[" + m.Groups[2].Value + "]" + m.Groups[3].Value : line;
        }
    }
}
