using Prism.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Prism.Services;

using MideVo.ViewModels;
using MideVo.Views.Controls;



namespace MideVo.Views
{
    ///<summary>
    /// [OK]_クーポン画面(Lorlezo専用)
    ///</summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LorlezoCouponDetailPage : ContentPage
    {

        ///<summary>
        /// 画面レイアウトの構築
        ///</summary>
        private void InitializeComponent()
        {
            // ページ設定
            this.SetValue(Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);
            NavigationPage.SetHasBackButton(this, false);
            NavigationPage.SetBackButtonTitle(this, "");
            this.SetBinding(Page.TitleProperty, "Title");
            this.BackgroundColor = Color.White;

            // ラベルスタイル
            var styleLabelF14 = new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = Label.TextColorProperty, Value = CColor.TextP01 },
                    new Setter { Property = Label.FontSizeProperty, Value = 14d },
                    new Setter { Property = View.MarginProperty, Value = new Thickness(0, 0, 0, 0) },
                },
            };
            this.Resources.Add("style_label_f14", styleLabelF14);

            var styleLabelF15 = new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = Label.TextColorProperty, Value = CColor.TextP01 },
                    new Setter { Property = Label.FontSizeProperty, Value = 15d },
                    new Setter { Property = View.MarginProperty, Value = new Thickness(0, 0, 0, 0) },
                },
            };
            this.Resources.Add("style_label_f15", styleLabelF15);

            var styleLabelF16Bold = new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = Label.TextColorProperty, Value = CColor.TextP01 },
                    new Setter { Property = Label.FontSizeProperty, Value = 16d },
                    new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold },
                    new Setter { Property = View.MarginProperty, Value = new Thickness(3, 0, 0, 0) },
                },
            };
            this.Resources.Add("style_label_f16_b", styleLabelF16Bold);

            var styleLabelF18Bold = new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = Label.TextColorProperty, Value = CColor.TextP01 },
                    new Setter { Property = Label.FontSizeProperty, Value = 18d },
                    new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold },
                    new Setter { Property = View.MarginProperty, Value = new Thickness(3, 0, 0, 0) },
                },
            };
            this.Resources.Add("style_label_f18_b", styleLabelF18Bold);

            // ツールバー
            var closeToolbarItem = new ToolbarItem { Text = "Close", Icon = "ICloseForIosNav.png" };
            closeToolbarItem.SetBinding(MenuItem.CommandProperty, "CommandCloseButton");
            this.ToolbarItems.Add(closeToolbarItem);

            // ルート
            var rootGrid = new Grid { RowSpacing = 0, ColumnSpacing = 0 };

            var mainGrid = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
            Grid.SetRow(mainGrid, 0);
            mainGrid.SetBinding(VisualElement.IsVisibleProperty, "DataManager.AppConfig.IsServiceLorlezo");
            var navigationBarRow = new RowDefinition();
            navigationBarRow.SetBinding(RowDefinition.HeightProperty, "HeightOfNavigationBar");
            mainGrid.RowDefinitions.Add(navigationBarRow);
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
            var couponButtonRow = new RowDefinition();
            couponButtonRow.SetBinding(RowDefinition.HeightProperty, "HeightOfCouponButton");
            mainGrid.RowDefinitions.Add(couponButtonRow);

            // ナビゲーションバー
            var navigationGrid = new Grid();
            Grid.SetRow(navigationGrid, 0);
            var navigationBar = new NavigationBarNormal();
            navigationBar.SetValue(NavigationBarNormal.HasBackButtonProperty, false);
            navigationGrid.Children.Add(navigationBar);
            mainGrid.Children.Add(navigationGrid);

            // 閉じるボタン
            var closeGrid = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = new GridLength(48) },
                },
            };
            Grid.SetRow(closeGrid, 0);
            var closeImage = new Image { Source = "IClose", Margin = new Thickness(12) };
            Grid.SetRow(closeImage, 0);
            Grid.SetColumn(closeImage, 1);
            closeGrid.Children.Add(closeImage);
            var closeButton = new Button { Text = "", BackgroundColor = Color.Transparent };
            Grid.SetRow(closeButton, 0);
            Grid.SetColumn(closeButton, 1);
            closeButton.SetBinding(Button.CommandProperty, "CommandCloseButton");
            closeGrid.Children.Add(closeButton);
            mainGrid.Children.Add(closeGrid);

            // スクロール領域
            var scrollView = new ScrollView { VerticalScrollBarVisibility = ScrollBarVisibility.Never };
            Grid.SetRow(scrollView, 1);
            var contentGrid = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = new GridLength(1) },
                    new RowDefinition { Height = GridLength.Auto },
                },
            };

            // 記事ヘッダー
            var headerGrid = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = new GridLength(6) },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = new GridLength(8) },
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(15) },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = new GridLength(15) },
                },
            };
            Grid.SetRow(headerGrid, 0);

            var eyeCatchImage = new Image { Aspect = Aspect.AspectFill };
            Grid.SetRow(eyeCatchImage, 0);
            Grid.SetColumnSpan(eyeCatchImage, 3);
            eyeCatchImage.SetBinding(Image.SourceProperty, "Article.EyeCatchImageSource");
            eyeCatchImage.SetBinding(VisualElement.HeightRequestProperty, "Article.ImageViewHeight");
            headerGrid.Children.Add(eyeCatchImage);

            // 使用済みマスク
            var usedMaskGrid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Star },
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = new GridLength(230) },
                    new ColumnDefinition { Width = GridLength.Star },
                },
            };
            Grid.SetRow(usedMaskGrid, 0);
            Grid.SetColumnSpan(usedMaskGrid, 3);
            usedMaskGrid.SetBinding(VisualElement.IsVisibleProperty, "Article.IsCouponAlreadyUsed2");
            var usedMaskBackground = new Image { Source = "BackgroundForMask.png", Aspect = Aspect.Fill, Margin = new Thickness(0, 0, 0, 0) };
            Grid.SetRow(usedMaskBackground, 0);
            Grid.SetColumn(usedMaskBackground, 0);
            Grid.SetRowSpan(usedMaskBackground, 4);
            Grid.SetColumnSpan(usedMaskBackground, 3);
            usedMaskGrid.Children.Add(usedMaskBackground);
            var usedMaskMessage = new Image { Source = "BackgroundForMaskMessage.png", Aspect = Aspect.AspectFit, Margin = new Thickness(0, 0, 0, 0) };
            Grid.SetRow(usedMaskMessage, 1);
            Grid.SetColumn(usedMaskMessage, 1);
            Grid.SetRowSpan(usedMaskMessage, 2);
            usedMaskGrid.Children.Add(usedMaskMessage);
            var usedLabel = new Label
            {
                Text = "使用済み",
                TextColor = CColor.TextP01,
                FontSize = 24,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0, 35, 0, 0),
            };
            Grid.SetRow(usedLabel, 1);
            Grid.SetColumn(usedLabel, 1);
            usedMaskGrid.Children.Add(usedLabel);
            var usedTimeLabel = new Label
            {
                TextColor = CColor.TextP01,
                FontSize = 13,
                HorizontalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0, 0, 0, 35),
            };
            Grid.SetRow(usedTimeLabel, 2);
            Grid.SetColumn(usedTimeLabel, 1);
            usedTimeLabel.SetBinding(Label.TextProperty, "Article.ExpiredCouponTimeText");
            usedMaskGrid.Children.Add(usedTimeLabel);
            headerGrid.Children.Add(usedMaskGrid);

            // 期限切れマスク
            var expiredMaskGrid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Star },
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = new GridLength(180) },
                    new ColumnDefinition { Width = GridLength.Star },
                },
            };
            Grid.SetRow(expiredMaskGrid, 0);
            Grid.SetColumnSpan(expiredMaskGrid, 3);
            expiredMaskGrid.SetBinding(VisualElement.IsVisibleProperty, "Article.IsCouponAlreadyExpired");
            var expiredMaskBackground = new Image { Source = "BackgroundForMask.png", Aspect = Aspect.Fill, Margin = new Thickness(0, 0, 0, 0) };
            Grid.SetRow(expiredMaskBackground, 0);
            Grid.SetColumn(expiredMaskBackground, 0);
            Grid.SetRowSpan(expiredMaskBackground, 3);
            Grid.SetColumnSpan(expiredMaskBackground, 3);
            expiredMaskGrid.Children.Add(expiredMaskBackground);
            var expiredMaskMessage = new Image { Source = "BackgroundForMaskMessage.png", Aspect = Aspect.AspectFit, Margin = new Thickness(0, 0, 0, 0) };
            Grid.SetRow(expiredMaskMessage, 1);
            Grid.SetColumn(expiredMaskMessage, 1);
            expiredMaskGrid.Children.Add(expiredMaskMessage);
            var expiredLabel = new Label
            {
                Text = "期限切れ",
                TextColor = CColor.TextP01,
                FontSize = 24,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0, 35, 0, 35),
            };
            Grid.SetRow(expiredLabel, 1);
            Grid.SetColumn(expiredLabel, 1);
            expiredMaskGrid.Children.Add(expiredLabel);
            headerGrid.Children.Add(expiredMaskGrid);

            // 記事テキスト
            var articleTextStack = new StackLayout { Spacing = 2 };
            Grid.SetRow(articleTextStack, 2);
            Grid.SetColumn(articleTextStack, 1);
            var usageShopLabel = new Label { Style = styleLabelF14 };
            usageShopLabel.SetBinding(Label.TextProperty, "Article.CouponUsageShopText");
            articleTextStack.Children.Add(usageShopLabel);
            var expireTextLabel = new Label { Style = styleLabelF14 };
            expireTextLabel.SetBinding(Label.TextProperty, "Article.ExpireTextTypeB");
            articleTextStack.Children.Add(expireTextLabel);
            articleTextStack.Children.Add(new BoxView { HeightRequest = 10 });
            var conditionLabel = new Label { Style = styleLabelF14 };
            conditionLabel.SetBinding(Label.TextProperty, "Article.CouponbCond");
            articleTextStack.Children.Add(conditionLabel);
            headerGrid.Children.Add(articleTextStack);
            contentGrid.Children.Add(headerGrid);

            // 未ログイン時
            var notLoginGrid = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
            Grid.SetRow(notLoginGrid, 2);
            notLoginGrid.SetBinding(VisualElement.IsVisibleProperty, "DataManager.IsNotLogin");
            var notLoginStack = new StackLayout();
            var notLoginSpacerLabel = new Label
            {
                Text = "\u3000",
                FontSize = 14,
                TextColor = Color.Transparent,
                HorizontalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0, 20, 0, 0),
            };
            notLoginSpacerLabel.SetBinding(VisualElement.IsVisibleProperty, "Article.IsCouponBeforeAvailabileDate");
            notLoginStack.Children.Add(notLoginSpacerLabel);
            var notLoginLabel = new Label
            {
                Text = "クーポンのご利用は会員登録が必要です。\r\n会員の方はログインしてください。",
                FontSize = 14,
                TextColor = Color.FromHex("#888888"),
                HorizontalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0, 20, 0, 20),
            };
            notLoginStack.Children.Add(notLoginLabel);
            notLoginGrid.Children.Add(notLoginStack);
            contentGrid.Children.Add(notLoginGrid);

            // 利用可能期間前
            var beforeAvailableGrid = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
            Grid.SetRow(beforeAvailableGrid, 2);
            beforeAvailableGrid.SetBinding(VisualElement.IsVisibleProperty, "Article.IsCouponBeforeAvailabileDate");
            var beforeAvailableLabel = new Label
            {
                Text = "利用可能期間が始まっていません。",
                FontSize = 14,
                TextColor = Color.FromHex("#888888"),
                VerticalTextAlignment = TextAlignment.Start,
                HorizontalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0, 20, 0, 20),
            };
            beforeAvailableGrid.Children.Add(beforeAvailableLabel);
            contentGrid.Children.Add(beforeAvailableGrid);

            // クーポン利用可能時
            var couponGrid = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(16) },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = new GridLength(10) },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = new GridLength(1) },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = new GridLength(1) },
                    new RowDefinition { Height = new GridLength(16) },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = new GridLength(16) },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = new GridLength(20) },
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(15) },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = new GridLength(15) },
                },
            };
            Grid.SetRow(couponGrid, 2);
            couponGrid.SetBinding(VisualElement.IsVisibleProperty, "Article.IsAcceptUseCoupon");

            var posTopLine = new BoxView
            {
                HeightRequest = 1,
                VerticalOptions = LayoutOptions.Start,
                BackgroundColor = CColor.LineP00,
            };
            Grid.SetRow(posTopLine, 0);
            Grid.SetColumnSpan(posTopLine, 3);
            posTopLine.SetBinding(VisualElement.IsVisibleProperty, "Article.IsVisiblePosCouponInfo");
            couponGrid.Children.Add(posTopLine);

            // クーポン番号
            var posCodeGrid = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = new GridLength(110) },
                    new ColumnDefinition { Width = new GridLength(200) },
                    new ColumnDefinition { Width = GridLength.Star },
                },
            };
            Grid.SetRow(posCodeGrid, 1);
            Grid.SetColumn(posCodeGrid, 1);
            posCodeGrid.SetBinding(VisualElement.IsVisibleProperty, "Article.IsVisiblePosCouponInfo");
            var posCodeBorder = new BoxView { BackgroundColor = CColor.LineP00 };
            Grid.SetColumn(posCodeBorder, 1);
            Grid.SetColumnSpan(posCodeBorder, 2);
            posCodeGrid.Children.Add(posCodeBorder);
            var posCodeBackground = new BoxView { Margin = new Thickness(1, 1, 1, 1), BackgroundColor = Color.White };
            Grid.SetColumn(posCodeBackground, 1);
            Grid.SetColumnSpan(posCodeBackground, 2);
            posCodeGrid.Children.Add(posCodeBackground);
            var posCodeTitleLabel = new Label
            {
                Text = "クーポン番号",
                Style = styleLabelF15,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                Margin = new Thickness(20, 0, 0, 0),
            };
            Grid.SetColumn(posCodeTitleLabel, 1);
            posCodeGrid.Children.Add(posCodeTitleLabel);
            var posCodeLabel = new Label
            {
                Style = styleLabelF18Bold,
                TextColor = CColor.TextP11,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.End,
                Margin = new Thickness(0, 0, 30, 0),
            };
            Grid.SetColumn(posCodeLabel, 2);
            posCodeLabel.SetBinding(Label.TextProperty, "Article.CouponbPosCode");
            posCodeGrid.Children.Add(posCodeLabel);
            couponGrid.Children.Add(posCodeGrid);

            // レジ提示案内
            var posGuideStack = new StackLayout { Spacing = 2 };
            Grid.SetRow(posGuideStack, 3);
            Grid.SetColumn(posGuideStack, 1);
            posGuideStack.SetBinding(VisualElement.IsVisibleProperty, "Article.IsVisiblePosCouponInfo");
            var posGuideLabel = new Label
            {
                Style = styleLabelF14,
                Text = "レジでこの画面をご提示ください。\r\nこのバーコードは会員証としてもご利用いただけます。",
            };
            posGuideStack.Children.Add(posGuideLabel);
            var nowTextLabel = new Label
            {
                Style = styleLabelF14,
                HorizontalTextAlignment = TextAlignment.End,
                Margin = new Thickness(0, 6, 26, 0),
            };
            nowTextLabel.SetBinding(Label.TextProperty, "Article.NowJpnText");
            posGuideStack.Children.Add(nowTextLabel);
            couponGrid.Children.Add(posGuideStack);

            // バーコード
            var barcodeGrid = new Grid { RowSpacing = 1, ColumnSpacing = 1 };
            Grid.SetRow(barcodeGrid, 4);
            Grid.SetColumn(barcodeGrid, 0);
            Grid.SetColumnSpan(barcodeGrid, 3);
            barcodeGrid.SetBinding(VisualElement.IsVisibleProperty, "Article.IsVisiblePosCouponInfo");
            barcodeGrid.Children.Add(new MemberBarcodeView());
            couponGrid.Children.Add(barcodeGrid);

            var usedBarcodeGrid = new Grid { BackgroundColor = Color.White };
            Grid.SetRow(usedBarcodeGrid, 4);
            Grid.SetColumn(usedBarcodeGrid, 0);
            Grid.SetColumnSpan(usedBarcodeGrid, 3);
            usedBarcodeGrid.SetBinding(VisualElement.IsVisibleProperty, "Article.IsCouponAlreadyUsed");
            usedBarcodeGrid.Children.Add(new CouponBarcodeEmptyView());
            couponGrid.Children.Add(usedBarcodeGrid);

            var expiredBarcodeGrid = new Grid { BackgroundColor = Color.White };
            Grid.SetRow(expiredBarcodeGrid, 4);
            Grid.SetColumn(expiredBarcodeGrid, 0);
            Grid.SetColumnSpan(expiredBarcodeGrid, 3);
            expiredBarcodeGrid.SetBinding(VisualElement.IsVisibleProperty, "Article.IsCouponAlreadyExpired");
            expiredBarcodeGrid.Children.Add(new CouponBarcodeEmptyView());
            couponGrid.Children.Add(expiredBarcodeGrid);

            var timerTopLine = new BoxView { BackgroundColor = CColor.LineP00 };
            Grid.SetRow(timerTopLine, 5);
            Grid.SetColumn(timerTopLine, 0);
            Grid.SetColumnSpan(timerTopLine, 3);
            timerTopLine.SetBinding(VisualElement.IsVisibleProperty, "Article.IsVisibleSaleCouponTimerB");
            couponGrid.Children.Add(timerTopLine);

            // タイマー(A)
            var timerAGrid = new Grid
            {
                ColumnSpacing = 0,
                RowSpacing = 0,
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(20) },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = new GridLength(20) },
                },
            };
            Grid.SetRow(timerAGrid, 6);
            Grid.SetColumn(timerAGrid, 1);
            timerAGrid.SetBinding(VisualElement.IsVisibleProperty, "Article.IsVisibleSaleCouponTimerA");
            var timerALabel = new Label { Style = styleLabelF14, HorizontalTextAlignment = TextAlignment.Center };
            Grid.SetRow(timerALabel, 1);
            timerALabel.SetBinding(Label.TextProperty, "Article.CouponTimerDisplayText");
            timerAGrid.Children.Add(timerALabel);
            couponGrid.Children.Add(timerAGrid);

            // タイマー(B)
            var timerBGrid = new Grid
            {
                ColumnSpacing = 0,
                RowSpacing = 0,
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(10) },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = new GridLength(6) },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = new GridLength(16) },
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(100) },
                    new ColumnDefinition { Width = GridLength.Star },
                },
            };
            Grid.SetRow(timerBGrid, 6);
            Grid.SetColumn(timerBGrid, 1);
            timerBGrid.SetBinding(VisualElement.IsVisibleProperty, "Article.IsVisibleSaleCouponTimerB");
            var timerBLabel = new Label { Style = styleLabelF14, HorizontalTextAlignment = TextAlignment.Center };
            Grid.SetRow(timerBLabel, 1);
            Grid.SetColumnSpan(timerBLabel, 2);
            timerBLabel.SetBinding(Label.TextProperty, "Article.CouponTimerDisplayText");
            timerBGrid.Children.Add(timerBLabel);
            var startTitleLabel = new Label { Style = styleLabelF18Bold, Text = "開始\u3000", HorizontalTextAlignment = TextAlignment.End };
            Grid.SetRow(startTitleLabel, 3);
            Grid.SetColumn(startTitleLabel, 0);
            timerBGrid.Children.Add(startTitleLabel);
            var startTimeLabel = new Label { Style = styleLabelF18Bold, HorizontalTextAlignment = TextAlignment.Start };
            Grid.SetRow(startTimeLabel, 3);
            Grid.SetColumn(startTimeLabel, 1);
            startTimeLabel.SetBinding(Label.TextProperty, "Article.AcceptCouponTimeText");
            timerBGrid.Children.Add(startTimeLabel);
            var endTitleLabel = new Label { Style = styleLabelF18Bold, Text = "終了\u3000", HorizontalTextAlignment = TextAlignment.End };
            Grid.SetRow(endTitleLabel, 4);
            Grid.SetColumn(endTitleLabel, 0);
            timerBGrid.Children.Add(endTitleLabel);
            var endTimeLabel = new Label { Style = styleLabelF18Bold, HorizontalTextAlignment = TextAlignment.Start };
            Grid.SetRow(endTimeLabel, 4);
            Grid.SetColumn(endTimeLabel, 1);
            endTimeLabel.SetBinding(Label.TextProperty, "Article.ExpiredCouponTimeText");
            timerBGrid.Children.Add(endTimeLabel);
            couponGrid.Children.Add(timerBGrid);

            // オンラインショップ
            var ecTopLine = new BoxView { BackgroundColor = CColor.LineP00 };
            Grid.SetRow(ecTopLine, 7);
            Grid.SetColumn(ecTopLine, 0);
            Grid.SetColumnSpan(ecTopLine, 3);
            ecTopLine.SetBinding(VisualElement.IsVisibleProperty, "Article.IsVisibleEcCouponInfo");
            couponGrid.Children.Add(ecTopLine);

            var ecGuideStack = new StackLayout { Spacing = 2 };
            Grid.SetRow(ecGuideStack, 9);
            Grid.SetColumn(ecGuideStack, 1);
            ecGuideStack.SetBinding(VisualElement.IsVisibleProperty, "Article.IsVisibleEcCouponInfo");
            var ecGuideLabel = new Label { Style = styleLabelF14, Text = "このクーポンはオンラインショップでご利用頂けます。" };
            ecGuideStack.Children.Add(ecGuideLabel);
            couponGrid.Children.Add(ecGuideStack);

            var ecCodeGrid = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(28) },
                    new RowDefinition { Height = new GridLength(28) },
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = new GridLength(110) },
                    new ColumnDefinition { Width = new GridLength(200) },
                    new ColumnDefinition { Width = GridLength.Star },
                },
            };
            Grid.SetRow(ecCodeGrid, 11);
            Grid.SetColumn(ecCodeGrid, 1);
            ecCodeGrid.SetBinding(VisualElement.IsVisibleProperty, "Article.IsVisibleEcCouponInfo");
            var ecCodeBorder = new BoxView { BackgroundColor = CColor.LineP00 };
            Grid.SetRow(ecCodeBorder, 0);
            Grid.SetColumn(ecCodeBorder, 1);
            Grid.SetRowSpan(ecCodeBorder, 2);
            Grid.SetColumnSpan(ecCodeBorder, 2);
            ecCodeGrid.Children.Add(ecCodeBorder);
            var ecCodeBackground = new BoxView { Margin = new Thickness(1, 1, 1, 1), BackgroundColor = Color.White };
            Grid.SetRow(ecCodeBackground, 0);
            Grid.SetColumn(ecCodeBackground, 1);
            Grid.SetRowSpan(ecCodeBackground, 2);
            Grid.SetColumnSpan(ecCodeBackground, 2);
            ecCodeGrid.Children.Add(ecCodeBackground);
            var ecCodeTitleLabel = new Label
            {
                Style = styleLabelF15,
                Text = "オンラインショップ用クーポンコード",
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                Margin = new Thickness(20, 0, 0, 0),
            };
            Grid.SetRow(ecCodeTitleLabel, 0);
            Grid.SetColumn(ecCodeTitleLabel, 1);
            Grid.SetColumnSpan(ecCodeTitleLabel, 2);
            ecCodeGrid.Children.Add(ecCodeTitleLabel);
            var ecCodeLabel = new Label
            {
                Style = styleLabelF18Bold,
                TextColor = CColor.TextP11,
                VerticalTextAlignment = TextAlignment.Start,
                HorizontalTextAlignment = TextAlignment.End,
                Margin = new Thickness(0, 0, 30, 0),
            };
            Grid.SetRow(ecCodeLabel, 1);
            Grid.SetColumn(ecCodeLabel, 1);
            Grid.SetColumnSpan(ecCodeLabel, 2);
            ecCodeLabel.SetBinding(Label.TextProperty, "Article.CouponbEcCode");
            ecCodeGrid.Children.Add(ecCodeLabel);
            couponGrid.Children.Add(ecCodeGrid);

            contentGrid.Children.Add(couponGrid);
            scrollView.Content = contentGrid;
            mainGrid.Children.Add(scrollView);

            // 区切り線
            var bottomLine = new BoxView { BackgroundColor = CColor.LineP00 };
            Grid.SetRow(bottomLine, 2);
            mainGrid.Children.Add(bottomLine);

            // クーポンボタン
            var couponButtonStack = new StackLayout();
            Grid.SetRow(couponButtonStack, 3);
            var attentionLabel = new Label
            {
                FontSize = 11,
                TextColor = CColor.TextP11,
                HorizontalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(5, 10, 5, 0),
            };
            attentionLabel.SetBinding(Label.TextProperty, "Article.CouponUseAttentionText");
            couponButtonStack.Children.Add(attentionLabel);
            var useCouponButton = new Button
            {
                Text = "このクーポンを使う",
                FontSize = 14,
                TextColor = Color.FromHex("#888888"),
                BackgroundColor = Color.Transparent,
                BorderColor = Color.FromHex("#AAAAAA"),
                BorderWidth = 1,
                Margin = new Thickness(30, 5, 30, 10),
            };
            useCouponButton.SetBinding(Button.CommandProperty, "TapCouponButton");
            couponButtonStack.Children.Add(useCouponButton);
            mainGrid.Children.Add(couponButtonStack);

            // 処理中表示
            var indicatorBackground = new BoxView
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.White,
            };
            Grid.SetRow(indicatorBackground, 1);
            Grid.SetRowSpan(indicatorBackground, 3);
            indicatorBackground.SetBinding(VisualElement.IsVisibleProperty, "IsActivityIndicator");
            mainGrid.Children.Add(indicatorBackground);

            var indicatorFrame = new Button
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                HeightRequest = 100,
                WidthRequest = 100,
                BackgroundColor = Color.Black,
                Opacity = 0.3,
            };
            Grid.SetRow(indicatorFrame, 1);
            Grid.SetRowSpan(indicatorFrame, 3);
            indicatorFrame.SetBinding(VisualElement.IsVisibleProperty, "IsActivityIndicator");
            mainGrid.Children.Add(indicatorFrame);

            var indicatorStack = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
            };
            Grid.SetRow(indicatorStack, 1);
            Grid.SetRowSpan(indicatorStack, 3);
            var activityIndicator = new ActivityIndicator
            {
                BackgroundColor = Color.Transparent,
                Color = Color.White,
            };
            activityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsActivityIndicator");
            indicatorStack.Children.Add(activityIndicator);
            mainGrid.Children.Add(indicatorStack);

            rootGrid.Children.Add(mainGrid);
            this.Content = rootGrid;
        }


    }



}
