using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps.Bindings;
using GoogleMap = Xamarin.Forms.GoogleMaps.Map;
using IosPage = Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page;

namespace MideVo.Views
{
    public partial class MainPageOnlyShops : ContentPage
    {
        /// <summary>
        /// Builds the page in code: header, the two menu bars (shop list / one shop) and their
        /// panels. Which panel shows follows the view model's Is*Visible flags.
        /// </summary>
        private void InitializeComponent()
        {
            SetValue(IosPage.UseSafeAreaProperty, true);
            NavigationPage.SetHasBackButton(this, false);
            NavigationPage.SetBackButtonTitle(this, "");
            // 閉じるボタン付きのヘッダーを自前で表示する
            NavigationPage.SetHasNavigationBar(this, false);
            this.SetBinding(TitleProperty, "Title");
            BackgroundColor = Color.White;

            var rootGrid = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(44) });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(44) });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });

            //--- ヘッダー
            var header = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
            header.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(48) });
            header.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            header.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            var logo = new Image { Margin = new Thickness(10, 5, 0, 5) };
            logo.SetBinding(Image.SourceProperty, "DataManager.TemporaryService.LogoImageSource");
            header.Children.Add(logo, 1, 0);
            var serviceName = new Label { FontSize = 12, FontAttributes = FontAttributes.Bold, VerticalTextAlignment = TextAlignment.Center, Margin = new Thickness(10, 0, 0, 0) };
            serviceName.SetBinding(Label.TextProperty, "DataManager.TemporaryService.ServiceName");
            header.Children.Add(serviceName, 2, 0);
            header.Children.Add(new Image { Source = "IClose", Margin = new Thickness(12) }, 0, 0);
            var closeButton = new Button { Text = "", BackgroundColor = Color.Transparent };
            closeButton.SetBinding(Button.CommandProperty, "CommandCloseModal");
            header.Children.Add(closeButton, 0, 0);
            rootGrid.Children.Add(header, 0, 0);
            rootGrid.Children.Add(new BoxView { BackgroundColor = CColor.LineP00 }, 0, 1);
            rootGrid.Children.Add(new BoxView { BackgroundColor = CColor.LineP00 }, 0, 3);
            rootGrid.Children.Add(new BoxView { BackgroundColor = CColor.LineP00 }, 0, 5);

            //--- メニュー
            void AddMenuItem(Grid bar, int column, string text, string markPath, string parameter)
            {
                var mark = new BoxView { HeightRequest = 3, VerticalOptions = LayoutOptions.End, BackgroundColor = Color.Red };
                mark.SetBinding(IsVisibleProperty, markPath);
                bar.Children.Add(mark, column, 0);
                bar.Children.Add(new Label { Text = text, TextColor = CColor.TextP00, FontSize = 14, FontAttributes = FontAttributes.Bold, VerticalTextAlignment = TextAlignment.Center, HorizontalTextAlignment = TextAlignment.Center }, column, 0);
                var menuButton = new Button { Text = "", BackgroundColor = Color.Transparent, CommandParameter = parameter };
                menuButton.SetBinding(Button.CommandProperty, "CommandTapMenu");
                bar.Children.Add(menuButton, column, 0);
            }

            var shopsMenu = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
            shopsMenu.SetBinding(IsVisibleProperty, "IsVisibleShops");
            shopsMenu.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            shopsMenu.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            AddMenuItem(shopsMenu, 0, "店舗一覧", "IsShopsListVisible", "shopslist");
            AddMenuItem(shopsMenu, 1, "マップ", "IsShopsMapVisible", "shopsmap");
            rootGrid.Children.Add(shopsMenu, 0, 2);

            var shopMenu = new Grid { RowSpacing = 0, ColumnSpacing = 0, IsClippedToBounds = true };
            shopMenu.SetBinding(IsVisibleProperty, "IsVisibleShop");
            var listMenuColumn = new ColumnDefinition();
            // 一店舗だけの場合は「店舗一覧」の幅が 0 になる
            listMenuColumn.SetBinding(ColumnDefinition.WidthProperty, "WidthOfShopsListMenu");
            shopMenu.ColumnDefinitions.Add(listMenuColumn);
            shopMenu.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            shopMenu.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            shopMenu.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            AddMenuItem(shopMenu, 0, "店舗一覧", "IsShopsListVisible", "shopslist");
            AddMenuItem(shopMenu, 1, "基本情報", "IsShopInfoVisible", "shopinfo");
            AddMenuItem(shopMenu, 2, "写真", "IsShopPhotoListVisible", "shopphoto");
            AddMenuItem(shopMenu, 3, "マップ", "IsShopMapVisible", "shopmap");
            rootGrid.Children.Add(shopMenu, 0, 2);

            GoogleMap CreateMap()
            {
                var map = new GoogleMap();
                var pinsBehavior = new BindingPinsBehavior();
                pinsBehavior.SetBinding(BindingPinsBehavior.ValueProperty, "Pins");
                map.Behaviors.Add(pinsBehavior);
                var cameraBehavior = new MoveCameraBehavior();
                cameraBehavior.SetBinding(MoveCameraBehavior.RequestProperty, "MoveCameraRequest");
                map.Behaviors.Add(cameraBehavior);
                return map;
            }

            Label CreateShopLabel(string path, string styleKey, Thickness margin)
            {
                var label = new Label { Margin = margin };
                label.SetDynamicResource(StyleProperty, styleKey);
                label.SetBinding(Label.TextProperty, path);
                return label;
            }

            //--- 店舗一覧（一覧・マップ）
            var shopsLayout = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
            shopsLayout.SetBinding(IsVisibleProperty, "IsVisibleShops");

            var shopsList = new ListView { IsGroupingEnabled = true, HasUnevenRows = true, SeparatorVisibility = SeparatorVisibility.None };
            shopsList.SetBinding(IsVisibleProperty, "IsShopsListVisible");
            shopsList.SetBinding(ListView.ItemsSourceProperty, "DataManager.TemporaryService.ServiceDetail.ShopGroups");
            shopsList.GroupDisplayBinding = new Binding("GroupName");
            shopsList.ItemTemplate = LoadDataTemplate();
            shopsList.GroupHeaderTemplate = new DataTemplate(new ShopGroupHeaderTemplate { root = this, parentValues = new object[] { shopsList, this } }.LoadDataTemplate);
            shopsLayout.Children.Add(shopsList);

            var shopsMapLayout = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
            shopsMapLayout.SetBinding(IsVisibleProperty, "IsShopsMapVisible");
            shopsMapLayout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            shopsMapLayout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            var shopsMap = CreateMap();
            var mapClickedBehavior = new MapClickedToCommandBehavior();
            mapClickedBehavior.SetBinding(MapClickedToCommandBehavior.CommandProperty, "MapClickedCommand");
            shopsMap.Behaviors.Add(mapClickedBehavior);
            var pinClickedBehavior = new PinClickedToCommandBehavior();
            pinClickedBehavior.SetBinding(PinClickedToCommandBehavior.CommandProperty, "CommandTapMapPin");
            shopsMap.Behaviors.Add(pinClickedBehavior);
            shopsMapLayout.Children.Add(shopsMap, 0, 0);

            // 選択した店舗
            var selectedShop = new Grid { RowSpacing = 0, ColumnSpacing = 0, BackgroundColor = Color.White };
            selectedShop.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(120) });
            selectedShop.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            var selectedShopImage = new Image { HeightRequest = 80, Margin = new Thickness(6, 4, 0, 6) };
            selectedShopImage.SetBinding(Image.SourceProperty, "SelectedShop.ShopImageSource");
            selectedShop.Children.Add(selectedShopImage, 0, 0);
            var selectedShopInfo = new StackLayout { Spacing = 0 };
            selectedShopInfo.Children.Add(CreateShopLabel("SelectedShop.ShopName", "style_shop_shopname", new Thickness(10, 3, 0, 4)));
            selectedShopInfo.Children.Add(CreateShopLabel("SelectedShop.Access", "style_shop_otherinfo", new Thickness(10, 0, 0, 2)));
            selectedShopInfo.Children.Add(CreateShopLabel("SelectedShop.BusinessHours", "style_shop_otherinfo", new Thickness(10, 0, 0, 2)));
            selectedShopInfo.Children.Add(CreateShopLabel("SelectedShop.Holiday", "style_shop_otherinfo", new Thickness(10, 0, 0, 2)));
            selectedShop.Children.Add(selectedShopInfo, 1, 0);
            var selectShopButton = new Button { Text = "", BackgroundColor = Color.Transparent };
            selectShopButton.SetBinding(Button.CommandProperty, "CommandTapToSelectShop");
            selectShopButton.SetBinding(Button.CommandParameterProperty, "SelectedShop");
            Grid.SetColumnSpan(selectShopButton, 2);
            selectedShop.Children.Add(selectShopButton);
            shopsMapLayout.Children.Add(selectedShop, 0, 1);
            shopsLayout.Children.Add(shopsMapLayout);

            rootGrid.Children.Add(shopsLayout, 0, 4);

            //--- 店舗（基本情報・写真・マップ）
            var shopLayout = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
            shopLayout.SetBinding(IsVisibleProperty, "IsVisibleShop");

            var infoGrid = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
            infoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(80) });
            infoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1) });
            infoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            var shopImage = new Image();
            shopImage.SetBinding(Image.SourceProperty, "SelectedShop.ShopImageSource");
            shopImage.SetBinding(VisualElement.HeightRequestProperty, "SelectedShop.ImageHeightOnView");
            infoGrid.Children.Add(shopImage, 0, 3, 0, 1);
            int infoRow = 1;

            // 項目名 | 値（command があれば右端にボタン）
            void AddInfoRow(string caption, string path, string icon, string commandPath, string parameterPath, string parameter)
            {
                infoGrid.Children.Add(new BoxView { BackgroundColor = CColor.LineP00, HeightRequest = 1 }, 0, 3, infoRow, infoRow + 1);
                infoRow++;
                infoGrid.Children.Add(new Label { Text = caption, FontSize = 12, TextColor = Color.FromHex("#626262"), VerticalTextAlignment = TextAlignment.Center, HorizontalTextAlignment = TextAlignment.Center, Margin = new Thickness(0, 12, 0, 12) }, 0, infoRow);
                infoGrid.Children.Add(new BoxView { BackgroundColor = CColor.LineP00 }, 1, infoRow);
                var value = new Label { FontSize = 13, TextColor = Color.FromHex("#7E7E7E"), VerticalTextAlignment = TextAlignment.Center, Margin = new Thickness(12, 12, commandPath == null ? 10 : 50, 12) };
                value.SetBinding(Label.TextProperty, path);
                infoGrid.Children.Add(value, 2, infoRow);
                if (commandPath != null)
                {
                    infoGrid.Children.Add(new Image { Source = icon, WidthRequest = 60, HeightRequest = 30, HorizontalOptions = LayoutOptions.End, VerticalOptions = LayoutOptions.Center }, 2, infoRow);
                    var actionButton = new Button { Text = "", BackgroundColor = Color.Transparent, WidthRequest = 60, HeightRequest = 30, HorizontalOptions = LayoutOptions.End, VerticalOptions = LayoutOptions.Center, CommandParameter = parameter };
                    actionButton.SetBinding(Button.CommandProperty, commandPath);
                    if (parameterPath != null)
                    {
                        actionButton.SetBinding(Button.CommandParameterProperty, parameterPath);
                    }
                    infoGrid.Children.Add(actionButton, 2, infoRow);
                }
                infoRow++;
            }

            AddInfoRow("店名", "SelectedShop.ShopName", null, null, null, null);
            AddInfoRow("電話", "SelectedShop.Tel", "ITel.png", "CommandTapCallTel", "SelectedShop.Tel", null);
            AddInfoRow("アクセス", "SelectedShop.Access", "IMap.png", "CommandTapMenu", null, "shopmap");
            AddInfoRow("営業時間", "SelectedShop.BusinessHours", null, null, null, null);
            AddInfoRow("定休日", "SelectedShop.Holiday", null, null, null, null);
            AddInfoRow("住所", "SelectedShop.Address", "IMap.png", "CommandTapMenu", null, "shopmap");
            AddInfoRow("備考欄", "SelectedShop.ShopMessage", null, null, null, null);
            infoGrid.Children.Add(new BoxView { BackgroundColor = CColor.LineP00, HeightRequest = 1 }, 0, 3, infoRow, infoRow + 1);

            var infoScroll = new ScrollView { VerticalScrollBarVisibility = ScrollBarVisibility.Never, Content = infoGrid };
            infoScroll.SetBinding(IsVisibleProperty, "IsShopInfoVisible");
            shopLayout.Children.Add(infoScroll);

            var photoList = new ListView { HasUnevenRows = true, SeparatorVisibility = SeparatorVisibility.None };
            photoList.SetBinding(IsVisibleProperty, "IsShopPhotoListVisible");
            photoList.SetBinding(ListView.ItemsSourceProperty, "SelectedShop.ShopThumbsnailPhotos");
            photoList.ItemTemplate = new DataTemplate(new ShopPhotoRowTemplate { root = this, parentValues = new object[] { photoList, this } }.LoadDataTemplate);
            shopLayout.Children.Add(photoList);

            // 写真の表示（サムネイルのタップで開く）
            var photoViewer = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
            photoViewer.SetBinding(IsVisibleProperty, "ContentManager.IsShopPhotoViewerVisible");
            var carousel = new PanCardView.CarouselView { ItemTemplate = CreateShopPhotoTemplate(), IsAutoNavigatingAnimationEnabled = false };
            carousel.SetBinding(PanCardView.CardsView.ItemsSourceProperty, "SelectedShop.ShopImages");
            carousel.SetBinding(PanCardView.CardsView.SelectedIndexProperty, "SelectedPhotoIndex");
            carousel.SetBinding(PanCardView.CardsView.ItemAppearingCommandProperty, "CommandChangeShopPhoto");
            photoViewer.Children.Add(carousel);
            photoViewer.Children.Add(new BoxView { WidthRequest = 100, HeightRequest = 34, BackgroundColor = Color.Black, Opacity = 0.5, HorizontalOptions = LayoutOptions.End, VerticalOptions = LayoutOptions.Start, Margin = new Thickness(0, 10, 5, 0) });
            var pageNumber = new Label { TextColor = Color.White, FontSize = 13, WidthRequest = 100, HeightRequest = 34, HorizontalOptions = LayoutOptions.End, VerticalOptions = LayoutOptions.Start, VerticalTextAlignment = TextAlignment.Center, HorizontalTextAlignment = TextAlignment.Center, Margin = new Thickness(0, 10, 5, 0) };
            pageNumber.SetBinding(Label.TextProperty, "ContentManager.ShopPhotoPageNumber");
            photoViewer.Children.Add(pageNumber);
            shopLayout.Children.Add(photoViewer);

            var shopMap = CreateMap();
            shopMap.SetBinding(IsVisibleProperty, "IsShopMapVisible");
            shopLayout.Children.Add(shopMap);

            rootGrid.Children.Add(shopLayout, 0, 4);

            Content = rootGrid;
        }
    }
}
