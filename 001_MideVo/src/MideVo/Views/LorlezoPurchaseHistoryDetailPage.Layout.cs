/*
 * Builds the purchase detail page in code with two layouts, one for shop purchases and one for
 * online orders. Both share the middle row, and each is shown by its own visibility binding. Each
 * total row follows a HasValue flag, except the last amount.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using MideVo.Views.Controls;
using IosPage = Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page;

namespace MideVo.Views
{
    public partial class LorlezoPurchaseHistoryDetailPage : ContentPage
    {
        // 行テンプレートがスタイルとページを探す親要素（一覧、ページの順）
        private sealed partial class ShopPurchaseItemTemplate
        {
            /// <summary>
            /// Set once, to { shopList, this }, when the list's template is created.
            /// </summary>
            internal object[] parentValues;
        }

        private sealed partial class PurchaseItemTemplate
        {
            internal object[] parentValues;
        }

        /// <summary>
        /// Builds the page in code. The page is registered in its own name scope as
        /// "lorlezoPurchaseHistoryDetailPage", which the row templates use to reach the commands.
        /// </summary>
        private void InitializeComponent()
        {
            var nameScope = new NameScope();
            NameScope.SetNameScope(this, nameScope);
            ((INameScope)nameScope).RegisterName("lorlezoPurchaseHistoryDetailPage", this);

            SetValue(IosPage.UseSafeAreaProperty, true);
            NavigationPage.SetHasBackButton(this, true);
            NavigationPage.SetBackButtonTitle(this, "");
            this.SetBinding(TitleProperty, "Title");
            BackgroundColor = Color.White;

            var rootGrid = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
            var navigationRow = new RowDefinition();
            navigationRow.SetBinding(RowDefinition.HeightProperty, "HeightOfNavigationBar");
            rootGrid.RowDefinitions.Add(navigationRow);
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
            rootGrid.Children.Add(new NavigationBarNormal { HasBackButton = true }, 0, 0);
            rootGrid.Children.Add(new BoxView { BackgroundColor = CColor.LineP00 }, 0, 2);

            // スタイル style_font_13 / style_font_14_B は App のリソース
            Label CreateStyledLabel(string styleKey, Thickness margin)
            {
                var label = new Label { Margin = margin };
                label.SetDynamicResource(StyleProperty, styleKey);
                return label;
            }

            Label CreateLabel(string path, string styleKey, Thickness margin)
            {
                var label = CreateStyledLabel(styleKey, margin);
                label.SetBinding(Label.TextProperty, path);
                return label;
            }

            // 合計欄の1行（hasValuePath が null の行は常に表示）
            Grid CreateTotalRow(string caption, string path, string format, string hasValuePath)
            {
                var row = new Grid { ColumnSpacing = 0, Margin = new Thickness(20, 4, 20, 4) };
                row.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                row.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                var captionLabel = CreateStyledLabel("style_font_13", new Thickness(0));
                captionLabel.Text = caption;
                row.Children.Add(captionLabel, 0, 0);
                var value = CreateStyledLabel("style_font_14_B", new Thickness(0));
                value.HorizontalTextAlignment = TextAlignment.End;
                value.SetBinding(Label.TextProperty, new Binding(path, stringFormat: format));
                row.Children.Add(value, 1, 0);
                if (hasValuePath != null)
                {
                    row.SetBinding(IsVisibleProperty, hasValuePath);
                }
                return row;
            }

            // 取消（返品）のレシートは見出しを赤くする
            Label CreateTitle(string path)
            {
                var title = CreateLabel(path, "style_font_14_B", new Thickness(20, 15, 20, 5));
                var cancelled = new DataTrigger(typeof(Label)) { Binding = new Binding("IsHistoryNormal"), Value = false };
                cancelled.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Color.Red });
                title.Triggers.Add(cancelled);
                return title;
            }

            Grid CreateHistoryLayout(string visiblePath, View header, ListView list, View totals)
            {
                var layout = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
                layout.SetBinding(IsVisibleProperty, visiblePath);
                layout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                layout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
                layout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
                layout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
                layout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                layout.Children.Add(header, 0, 0);
                layout.Children.Add(new BoxView { BackgroundColor = CColor.LineP00 }, 0, 1);
                layout.Children.Add(list, 0, 2);
                layout.Children.Add(new BoxView { BackgroundColor = CColor.LineP00 }, 0, 3);
                layout.Children.Add(totals, 0, 4);
                Grid.SetRow(layout, 1);
                rootGrid.Children.Add(layout);
                return layout;
            }

            //--- 店舗での購入
            var shopHeader = new StackLayout { Spacing = 0, Margin = new Thickness(0, 0, 0, 10) };
            shopHeader.Children.Add(CreateTitle("ShopHistoryInfos.HistoryTitleOnDetailView"));
            shopHeader.Children.Add(CreateLabel("ShopHistoryInfos.DateOnDetailView", "style_font_13", new Thickness(30, 2, 20, 0)));
            shopHeader.Children.Add(CreateLabel("ShopHistoryInfos.ShopNameOnDetailView", "style_font_13", new Thickness(30, 2, 20, 0)));
            var receiptLabel = CreateStyledLabel("style_font_13", new Thickness(30, 2, 20, 0));
            receiptLabel.SetBinding(Label.TextProperty, new Binding("ShopHistoryInfos.Receipt", stringFormat: "レシート番号 : {0}"));
            shopHeader.Children.Add(receiptLabel);

            var shopList = new ListView { HasUnevenRows = true, SeparatorVisibility = SeparatorVisibility.None };
            shopList.SetBinding(ListView.ItemsSourceProperty, "ShopHistoryInfos.PurchaseDetails");
            shopList.ItemTemplate = new DataTemplate(new ShopPurchaseItemTemplate { parentValues = new object[] { shopList, this } }.LoadDataTemplate);

            var shopTotals = new StackLayout { Spacing = 0, Margin = new Thickness(0, 6, 0, 10) };
            shopTotals.Children.Add(CreateTotalRow("商品点数", "ShopHistoryInfos.ItemTotal", "{0:#,0}点", "ShopHistoryInfos.HasValueItemTotal"));
            shopTotals.Children.Add(CreateTotalRow("値引込合計", "ShopHistoryInfos.Reduction", "{0:#,0}円", "ShopHistoryInfos.HasValueReduction"));
            shopTotals.Children.Add(CreateTotalRow("税抜金額", "ShopHistoryInfos.AmountWotax", "{0:#,0}円", "ShopHistoryInfos.HasValueAmountWotax"));
            shopTotals.Children.Add(CreateTotalRow("税込金額", "ShopHistoryInfos.AmountIntax", "{0:#,0}円", "ShopHistoryInfos.HasValueAmountIntax"));
            shopTotals.Children.Add(CreateTotalRow("使用ポイント", "ShopHistoryInfos.UsePoint", "{0:#,0}", "ShopHistoryInfos.HasValueUsePoint"));
            shopTotals.Children.Add(CreateTotalRow("ご請求金額", "ShopHistoryInfos.AmountPay", "{0:#,0}円", null));

            CreateHistoryLayout("IsVisibleShop", shopHeader, shopList, shopTotals);

            //--- オンラインショップでの購入
            var ecHeader = new StackLayout { Spacing = 0, Margin = new Thickness(0, 0, 0, 10) };
            ecHeader.Children.Add(CreateTitle("EcHistoryInfos.HistoryTitleOnDetailView"));
            ecHeader.Children.Add(CreateLabel("EcHistoryInfos.OrderIdOnDetailView", "style_font_13", new Thickness(30, 2, 20, 0)));
            ecHeader.Children.Add(CreateLabel("EcHistoryInfos.OrderDateOnDetailView", "style_font_13", new Thickness(30, 2, 20, 0)));
            ecHeader.Children.Add(CreateLabel("EcHistoryInfos.ShipDateOnDetailView", "style_font_13", new Thickness(30, 2, 20, 0)));

            var ecList = new ListView { HasUnevenRows = true, SeparatorVisibility = SeparatorVisibility.None };
            ecList.SetBinding(ListView.ItemsSourceProperty, "EcHistoryInfos.PurchaseDetails");
            ecList.ItemTemplate = new DataTemplate(new PurchaseItemTemplate { parentValues = new object[] { ecList, this } }.LoadDataTemplate);

            var ecTotals = new StackLayout { Spacing = 0, Margin = new Thickness(0, 6, 0, 10) };
            ecTotals.Children.Add(CreateTotalRow("小計", "EcHistoryInfos.Subtotal", "{0:#,0}円", "EcHistoryInfos.HasValueSubtotal"));
            ecTotals.Children.Add(CreateTotalRow("送料", "EcHistoryInfos.Postage", "{0:#,0}円", "EcHistoryInfos.HasValuePostage"));
            ecTotals.Children.Add(CreateTotalRow("手数料", "EcHistoryInfos.Charge", "{0:#,0}円", "EcHistoryInfos.HasValueCharge"));
            ecTotals.Children.Add(CreateTotalRow("クーポン利用額", "EcHistoryInfos.CouponDiscount", "{0:#,0}円", "EcHistoryInfos.HasValueCouponDiscount"));
            ecTotals.Children.Add(CreateTotalRow("特別割引", "EcHistoryInfos.PromotionDiscount", "{0:#,0}円", "EcHistoryInfos.HasValuePromotionDiscount"));
            ecTotals.Children.Add(CreateTotalRow("ポイント利用額", "EcHistoryInfos.PointOut", "{0:#,0}円", "EcHistoryInfos.HasValuePointOut"));
            ecTotals.Children.Add(CreateTotalRow("合計", "EcHistoryInfos.Total", "{0:#,0}円", null));

            CreateHistoryLayout("IsVisibleEc", ecHeader, ecList, ecTotals);

            Content = rootGrid;
        }
    }
}
