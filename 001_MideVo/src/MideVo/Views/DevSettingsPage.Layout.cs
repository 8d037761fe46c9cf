/*
 * Builds the page's whole view tree in code: shared styles, close controls and a scrolling grid of
 * sections whose buttons, entries and labels bind by path to the binding context. The helpers
 * below read the style fields, so InitializeComponent sets those before calling any helper.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MideVo.Views.Controls;
using IosPage = Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page;

namespace MideVo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DevSettingsPage : ContentPage
    {
        /// <summary>
        /// Assigned in InitializeComponent; a helper called before that would get a null Style.
        /// </summary>
        private Style normalLabelStyle;
        private Style normalButtonStyle;

        private void InitializeComponent()
        {
            SetValue(IosPage.UseSafeAreaProperty, true);
            NavigationPage.SetHasBackButton(this, true);
            NavigationPage.SetBackButtonTitle(this, "");
            this.SetBinding(TitleProperty, "Title");
            BackgroundColor = new Color(1d, 1d, 1d, 1d);

            normalLabelStyle = new Style(typeof(Label));
            normalLabelStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = CColor.TextP01 });
            normalLabelStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 13d });
            normalLabelStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(5d, 0d, 0d, 0d) });
            Resources.Add("normalL", normalLabelStyle);

            normalButtonStyle = new Style(typeof(Button));
            normalButtonStyle.Setters.Add(new Setter { Property = Button.FontSizeProperty, Value = 12d });
            normalButtonStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(30d, 0d, 0d, 0d) });
            normalButtonStyle.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = 40d });
            normalButtonStyle.Setters.Add(new Setter { Property = VisualElement.WidthRequestProperty, Value = 340d });
            normalButtonStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Start });
            Resources.Add("normalB", normalButtonStyle);

            var closeItem = new ToolbarItem { Text = "Close" };
            closeItem.SetValue(MenuItem.IconProperty, (FileImageSource)"ICloseForIosNav.png");
            closeItem.SetBinding(MenuItem.CommandProperty, "CommandCloseModal");
            ToolbarItems.Add(closeItem);

            var rootGrid = new Grid { RowSpacing = 0d, ColumnSpacing = 0d };
            var navigationRow = new RowDefinition();
            navigationRow.SetBinding(RowDefinition.HeightProperty, "HeightOfNavigationBar");
            rootGrid.RowDefinitions.Add(navigationRow);
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1d) });

            var navigationGrid = new Grid();
            Grid.SetRow(navigationGrid, 0);
            var navigationBar = new NavigationBarNormal();
            navigationBar.SetValue(NavigationBarNormal.HasBackButtonProperty, false);
            navigationGrid.Children.Add(navigationBar);
            rootGrid.Children.Add(navigationGrid);

            var closeGrid = new Grid();
            Grid.SetRow(closeGrid, 0);
            closeGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            closeGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(48d) });
            var closeImage = new Image { Source = "IClose", Margin = new Thickness(12d) };
            Grid.SetRow(closeImage, 0);
            Grid.SetColumn(closeImage, 1);
            closeGrid.Children.Add(closeImage);
            var closeButton = new Button();
            Grid.SetRow(closeButton, 0);
            Grid.SetColumn(closeButton, 1);
            closeButton.SetBinding(Button.CommandProperty, "CommandCloseModal");
            closeButton.Text = "";
            closeButton.BackgroundColor = Color.Transparent;
            closeGrid.Children.Add(closeButton);
            rootGrid.Children.Add(closeGrid);

            var scrollView = new ScrollView();
            Grid.SetRow(scrollView, 1);

            var contentGrid = new Grid { RowSpacing = 0d, ColumnSpacing = 0d };
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20d) });
            for (int i = 0; i < 9; i++)
            {
                contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            }
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50d) });

            var shopHeader = CreateLabel("=== オカダヤ専用アプリ ===");
            Grid.SetRow(shopHeader, 0);
            contentGrid.Children.Add(shopHeader);

            var shopStack = new StackLayout { Spacing = 0d };
            Grid.SetRow(shopStack, 1);
            shopStack.Children.Add(CreateLabel("・判定期間警告ポップアップ：前回判定日の変更(UTC)"));

            var checkDateGrid = new Grid { RowSpacing = 0d, ColumnSpacing = 0d };
            checkDateGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1d, GridUnitType.Star) });
            checkDateGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1d, GridUnitType.Star) });
            var checkDateButton = CreateButton("Command000", "1970-01-01 12:00 ＜ ");
            Grid.SetColumn(checkDateButton, 0);
            checkDateButton.HorizontalOptions = LayoutOptions.End;
            checkDateButton.WidthRequest = 150d;
            checkDateGrid.Children.Add(checkDateButton);
            var checkDateLabel = new Label { Style = normalLabelStyle, VerticalTextAlignment = TextAlignment.Center };
            Grid.SetColumn(checkDateLabel, 1);
            checkDateLabel.SetBinding(Label.TextProperty, new Binding("DataManager.BalanceInfo.LatestDiscExprireCheckDate", stringFormat: "{0:yyyy-MM-dd HH:mm}"));
            checkDateGrid.Children.Add(checkDateLabel);
            shopStack.Children.Add(checkDateGrid);

            var expireGrid = new Grid { RowSpacing = 0d, ColumnSpacing = 0d };
            expireGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1d, GridUnitType.Star) });
            expireGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1d, GridUnitType.Star) });
            var expireCaption = new Label { Style = normalLabelStyle, HorizontalTextAlignment = TextAlignment.End, Text = "期限日 UTC：" };
            Grid.SetColumn(expireCaption, 0);
            expireGrid.Children.Add(expireCaption);
            var expireLabel = new Label { Style = normalLabelStyle, VerticalTextAlignment = TextAlignment.Center };
            Grid.SetColumn(expireLabel, 1);
            expireLabel.SetBinding(Label.TextProperty, new Binding("DataManager.BalanceInfo.DiscExpire", stringFormat: "{0:yyyy-MM-dd HH:mm}"));
            expireGrid.Children.Add(expireLabel);
            shopStack.Children.Add(expireGrid);
            contentGrid.Children.Add(shopStack);

            var commonHeader = CreateLabel("=== アプリ共通 ===");
            Grid.SetRow(commonHeader, 3);
            contentGrid.Children.Add(commonHeader);

            var commonStack = new StackLayout { Spacing = 0d };
            Grid.SetRow(commonStack, 4);
            commonStack.Children.Add(CreateLabel("・ポップアップ：最後に表示されたポップアップ記事"));
            commonStack.Children.Add(CreateButton("Command001", "最後に表示された日時を前日に変更"));
            commonStack.Children.Add(CreateButton("Command002", "全ポップアップの表示済み回数を0にリセット"));
            commonStack.Children.Add(CreateButton("Command003", "全ポップアップの表示済み回数をMaxにセット"));
            commonStack.Children.Add(CreateLabel("・最後に表示したクーポン一覧の使用状況"));
            commonStack.Children.Add(CreateButton("Command004", "一覧の全クーポンの受付日時をクリア"));
            commonStack.Children.Add(CreateButton("Command005", "一覧の全クーポンの使用済み関連フラグにfalseをセット"));
            commonStack.Children.Add(CreateLabel("・強制ログアウト"));
            commonStack.Children.Add(CreateButton("Command006", "アプリ内データの全クリ（実行後、アプリのプロセス断）"));
            commonStack.Children.Add(CreateLabel("・V1ログイン中（＊強制ログアウトと同時利用すること）"));
            var cardKeyEntry = new Entry();
            cardKeyEntry.SetBinding(Entry.TextProperty, new Binding("CardKey", BindingMode.TwoWay));
            cardKeyEntry.Placeholder = "カードキーを指定（数値！！！）";
            commonStack.Children.Add(cardKeyEntry);
            var cardSecretEntry = new Entry();
            cardSecretEntry.SetBinding(Entry.TextProperty, new Binding("CardSecret", BindingMode.TwoWay));
            cardSecretEntry.Placeholder = "カードキーを指定";
            commonStack.Children.Add(cardSecretEntry);
            commonStack.Children.Add(CreateButton("Command007", "強制的にV1使用中状態（V1オカダヤ会員番号なし）"));
            commonStack.Children.Add(CreateButton("Command008", "強制的にV1使用中状態（V1オカダヤ会員番号あり）"));
            commonStack.Children.Add(CreateButton("Command009", "強制的にV1ログアウト"));
            commonStack.Children.Add(CreateButton("Command010", "ログイン情報の連携済みフラグ オフ"));
            commonStack.Children.Add(CreateButton("Command011", "ログイン情報の連携済みフラグ オン"));
            commonStack.Children.Add(CreateButton("Command012", "デバッグログのクリア"));
            contentGrid.Children.Add(commonStack);

            var infoHeader = CreateLabel("=== 情報 ===");
            Grid.SetRow(infoHeader, 5);
            contentGrid.Children.Add(infoHeader);

            var infoGrid = new Grid();
            Grid.SetRow(infoGrid, 6);
            for (int i = 0; i < 13; i++)
            {
                infoGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            }
            infoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1d, GridUnitType.Star) });
            infoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2d, GridUnitType.Star) });
            AddInfoRow(infoGrid, 0, "AccessToken : ", "DataManager.User.AccessToken");
            AddInfoRow(infoGrid, 1, "DeviceToken : ", "DataManager.User.DeviceToken");
            AddInfoRow(infoGrid, 2, "OS : ", "PlatformService.OsVersion");
            AddInfoRow(infoGrid, 3, "端末 : ", "PlatformService.DeviceModel");
            AddInfoRow(infoGrid, 4, "W : ", "PlatformService.DisplayWidth");
            AddInfoRow(infoGrid, 5, "H : ", "PlatformService.DisplayHeight");
            AddInfoRow(infoGrid, 6, "W(Real) : ", "PlatformService.DisplayRealWidth");
            AddInfoRow(infoGrid, 7, "H(Real) : ", "PlatformService.DisplayRealHeight");
            AddInfoRow(infoGrid, 8, "UUID : ", "PlatformService.Uuid");
            AddInfoRow(infoGrid, 9, "設定言語 : ", "PlatformService.Locale");
            AddInfoRow(infoGrid, 10, "V1 CardKey     : ", "V1UserInfoService.CardKey");
            AddInfoRow(infoGrid, 11, "V1 CardSecret   : ", "V1UserInfoService.CardSecret");
            AddInfoRow(infoGrid, 12, "V1 MemberNumber : ", "V1UserInfoService.MemberNumber");
            contentGrid.Children.Add(infoGrid);

            var logGrid = new Grid();
            Grid.SetRow(logGrid, 7);
            var logLabel = new Label { Style = normalLabelStyle };
            logLabel.SetBinding(Label.TextProperty, "LogText");
            logGrid.Children.Add(logLabel);
            contentGrid.Children.Add(logGrid);

            scrollView.Content = contentGrid;
            rootGrid.Children.Add(scrollView);
            Content = rootGrid;
        }

        private Label CreateLabel(string text)
        {
            return new Label { Style = normalLabelStyle, Text = text };
        }

        /// <summary>
        /// The command is resolved by path on the binding context, such as "Command003".
        /// </summary>
        private Button CreateButton(string commandPath, string text)
        {
            var button = new Button { Style = normalButtonStyle };
            button.SetBinding(Button.CommandProperty, commandPath);
            button.Text = text;
            return button;
        }

        /// <summary>
        /// The caller must have defined the row; infoGrid defines 13, for rows 0 to 12.
        /// </summary>
        private void AddInfoRow(Grid grid, int row, string caption, string valuePath)
        {
            var captionLabel = new Label { Style = normalLabelStyle, HorizontalTextAlignment = TextAlignment.End, Text = caption };
            Grid.SetRow(captionLabel, row);
            Grid.SetColumn(captionLabel, 0);
            grid.Children.Add(captionLabel);

            var valueLabel = new Label { Style = normalLabelStyle };
            Grid.SetRow(valueLabel, row);
            Grid.SetColumn(valueLabel, 1);
            valueLabel.SetBinding(Label.TextProperty, valuePath);
            grid.Children.Add(valueLabel);
        }
    }
}
