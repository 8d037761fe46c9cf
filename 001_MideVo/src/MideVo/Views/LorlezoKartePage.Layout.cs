/*
 * Builds the page in code: styles, a close bar, and a scrolling measurement form bound to
 * BindingContext.
 */
using Xamarin.Forms;
using MideVo;
using MideVo.Views.Controls;

namespace MideVo.Views
{
    public partial class LorlezoKartePage : ContentPage
    {
        /// <summary>
        /// Scroll rows alternate between fields and one-pixel separators, so row arguments must
        /// match these definitions.
        /// </summary>
        private void InitializeComponent()
        {
            this.SetValue(Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);
            this.SetValue(Xamarin.Forms.NavigationPage.HasBackButtonProperty, true);
            this.SetValue(Xamarin.Forms.NavigationPage.BackButtonTitleProperty, "");
            this.SetBinding(Xamarin.Forms.Page.TitleProperty, "Title");
            this.BackgroundColor = new Color(1, 1, 1, 1);

            var styleLabelName = new Style(typeof(Label))
            {
                Setters = {
                    new Setter { Property = Label.TextColorProperty, Value = CColor.TextP01 },
                    new Setter { Property = Label.FontSizeProperty, Value = 15d },
                    new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold },
                    new Setter { Property = View.MarginProperty, Value = new Thickness(0, 15, 0, 10) },
                }
            };
            Resources.Add("style_label_name", styleLabelName);

            var styleLabelTitle = new Style(typeof(Label))
            {
                Setters = {
                    new Setter { Property = Label.TextColorProperty, Value = CColor.TextP01 },
                    new Setter { Property = Label.FontSizeProperty, Value = 13d },
                    new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold },
                    new Setter { Property = View.MarginProperty, Value = new Thickness(20, 10, 0, 4) },
                }
            };
            Resources.Add("style_label_title", styleLabelTitle);

            var styleEntryAnswer = new Style(typeof(Label))
            {
                Setters = {
                    new Setter { Property = Label.TextColorProperty, Value = CColor.TextInputTextP00 },
                    new Setter { Property = VisualElement.BackgroundColorProperty, Value = CColor.TextInputBackgroundP00 },
                    new Setter { Property = Label.FontSizeProperty, Value = 15d },
                    new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold },
                    new Setter { Property = VisualElement.HeightRequestProperty, Value = 40d },
                    new Setter { Property = View.MarginProperty, Value = new Thickness(30, 0, 0, 0) },
                }
            };
            Resources.Add("style_entry_answer", styleEntryAnswer);

            var styleEditorAnswer = new Style(typeof(Label))
            {
                Setters = {
                    new Setter { Property = Label.TextColorProperty, Value = CColor.TextInputTextP00 },
                    new Setter { Property = VisualElement.BackgroundColorProperty, Value = CColor.TextInputBackgroundP00 },
                    new Setter { Property = Label.FontSizeProperty, Value = 15d },
                    new Setter { Property = View.MarginProperty, Value = new Thickness(20, 0, 20, 0) },
                }
            };
            Resources.Add("style_editor_answer", styleEditorAnswer);

            var styleLabelAnswer = new Style(typeof(Label))
            {
                Setters = {
                    new Setter { Property = Label.TextColorProperty, Value = CColor.TextP01 },
                    new Setter { Property = Label.FontSizeProperty, Value = 15d },
                    new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold },
                    new Setter { Property = Label.VerticalTextAlignmentProperty, Value = TextAlignment.Center },
                    new Setter { Property = View.MarginProperty, Value = new Thickness(30, 0, 0, 0) },
                }
            };
            Resources.Add("style_label_answer", styleLabelAnswer);

            var ToolbarItemCancel = new ToolbarItem { Text = "Close", Icon = "ICloseForIosNav.png" };
            ToolbarItemCancel.SetBinding(MenuItem.CommandProperty, "CommandCloseModal");
            this.ToolbarItems.Add(ToolbarItemCancel);

            Grid MainGrid = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
            var NavigationBarRow = new RowDefinition();
            NavigationBarRow.SetBinding(RowDefinition.HeightProperty, "HeightOfNavigationBar");
            MainGrid.RowDefinitions.Add(NavigationBarRow);
            MainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            MainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });

            Grid NavigationBarLayout = new Grid();
            Grid.SetRow(NavigationBarLayout, 0);
            var NavigationBar = new NavigationBarNormal();
            NavigationBar.SetValue(NavigationBarNormal.HasBackButtonProperty, false);
            NavigationBarLayout.Children.Add(NavigationBar);
            MainGrid.Children.Add(NavigationBarLayout);

            Grid LayoutGrid = new Grid();
            Grid.SetRow(LayoutGrid, 0);
            LayoutGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            LayoutGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(48) });
            LayoutGrid.Children.Add(new Image { Source = "IClose", Margin = new Thickness(12) }, 1, 0);
            var CloseButton = new Button { Text = "", BackgroundColor = Color.Transparent };
            CloseButton.SetBinding(Button.CommandProperty, "CommandCloseModal");
            LayoutGrid.Children.Add(CloseButton, 1, 0);
            MainGrid.Children.Add(LayoutGrid);

            Grid MainLayout = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
            Grid.SetRow(MainLayout, 1);
            MainLayout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            MainLayout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
            MainLayout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            MainLayout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
            MainLayout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            MainLayout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            StackLayout NameLayout = new StackLayout();
            Grid.SetRow(NameLayout, 0);
            Grid NameLabelAccessory = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
            NameLabelAccessory.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            NameLabelAccessory.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            NameLabelAccessory.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            NameLabelAccessory.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            NameLabelAccessory.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            NameLabelAccessory.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            var MemberNameLabel = new Label { Style = styleLabelName };
            MemberNameLabel.SetBinding(Label.TextProperty, "DataManager.SelectedService.Member.MemberName");
            NameLabelAccessory.Children.Add(MemberNameLabel, 1, 0);
            NameLabelAccessory.Children.Add(new Label { Style = styleLabelName, Text = "（" }, 2, 0);
            var MemberNameKanaLabel = new Label { Style = styleLabelName };
            MemberNameKanaLabel.SetBinding(Label.TextProperty, "DataManager.SelectedService.Member.MemberNameKana");
            NameLabelAccessory.Children.Add(MemberNameKanaLabel, 3, 0);
            NameLabelAccessory.Children.Add(new Label { Style = styleLabelName, Text = "）様" }, 4, 0);
            NameLayout.Children.Add(NameLabelAccessory);
            NameLayout.Children.Add(new Label { Text = "サイズを記録して、正しく商品を選びましょう。", FontSize = 14, TextColor = CColor.TextP01, Margin = new Thickness(10, 0, 0, 10), VerticalTextAlignment = TextAlignment.Center });
            MainLayout.Children.Add(NameLayout);

            var NoticeLabel = new Label { Text = "このカルテの記載内容は、スマートフォン内に記録します。機種変更の際には改めて転記をお願い致します。", FontSize = 13, TextColor = CColor.TextP01, Margin = new Thickness(10, 8, 10, 6) };
            Grid.SetRow(NoticeLabel, 4);
            MainLayout.Children.Add(NoticeLabel);

            MainLayout.Children.Add(new BoxView { BackgroundColor = CColor.LineP00 }, 0, 1);
            MainLayout.Children.Add(new BoxView { BackgroundColor = CColor.LineP00 }, 0, 3);

            ScrollView MainScrollView = new ScrollView { VerticalScrollBarVisibility = ScrollBarVisibility.Never };
            Grid.SetRow(MainScrollView, 2);
            Grid ScrollLayout = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
            ScrollLayout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            ScrollLayout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
            ScrollLayout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            ScrollLayout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
            ScrollLayout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            ScrollLayout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
            ScrollLayout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            ScrollLayout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
            ScrollLayout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            ScrollLayout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
            ScrollLayout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            ScrollLayout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            ScrollLayout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
            ScrollLayout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            ScrollLayout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
            ScrollLayout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            ScrollLayout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
            ScrollLayout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            ScrollLayout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
            ScrollLayout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            ScrollLayout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });

            Grid CreateAnswerGrid()
            {
                Grid answerGrid = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
                answerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });
                answerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(10) });
                answerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10) });
                answerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                answerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10) });
                answerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                return answerGrid;
            }

            void AddInputLayout(int row, string title, string path)
            {
                StackLayout inputLayout = new StackLayout();
                Grid.SetRow(inputLayout, row);
                inputLayout.Children.Add(new Label { Text = title, Style = styleLabelTitle });
                Grid inputGrid = CreateAnswerGrid();
                var entry = new Entry { Style = styleEntryAnswer, Keyboard = Keyboard.Numeric };
                entry.SetBinding(Entry.TextProperty, path);
                inputGrid.Children.Add(entry, 1, 0);
                inputGrid.Children.Add(new Label { Text = "cm", FontSize = 13, VerticalTextAlignment = TextAlignment.End, HorizontalTextAlignment = TextAlignment.Start, Margin = new Thickness(0, 0, 0, 8) }, 3, 0);
                inputLayout.Children.Add(inputGrid);
                ScrollLayout.Children.Add(inputLayout);
            }

            void AddSelectLayout(int row, string title, string path, string parameter)
            {
                StackLayout selectLayout = new StackLayout();
                Grid.SetRow(selectLayout, row);
                selectLayout.Children.Add(new Label { Text = title, Style = styleLabelTitle });
                Grid selectGrid = CreateAnswerGrid();
                var answerLabel = new Label { Style = styleLabelAnswer };
                answerLabel.SetBinding(Label.TextProperty, path);
                selectGrid.Children.Add(answerLabel, 1, 0);
                selectLayout.Children.Add(selectGrid);
                ScrollLayout.Children.Add(selectLayout);

                var nextImage = new Image { Source = "INext0.png", HeightRequest = 16, WidthRequest = 16, VerticalOptions = LayoutOptions.End, HorizontalOptions = LayoutOptions.End, Margin = new Thickness(0, 0, 20, 26) };
                Grid.SetRow(nextImage, row);
                ScrollLayout.Children.Add(nextImage);

                var selectButton = new Button { CommandParameter = parameter, BackgroundColor = Color.Transparent, Margin = new Thickness(0, 30, 0, 0) };
                selectButton.SetBinding(Button.CommandProperty, "CommandMoveToLorlezoKarteSelectPage");
                Grid.SetRow(selectButton, row);
                ScrollLayout.Children.Add(selectButton);
            }

            void AddLine(int row)
            {
                ScrollLayout.Children.Add(new BoxView { BackgroundColor = CColor.LineP00 }, 0, row);
            }

            // 更新時間
            StackLayout UpdateTimeLayout = new StackLayout();
            Grid.SetRow(UpdateTimeLayout, 0);
            Label UpdateTimeLabel = new Label { TextColor = CColor.TextP01, FontSize = 13, HorizontalTextAlignment = TextAlignment.End, Margin = new Thickness(0, 5, 10, 5) };
            UpdateTimeLabel.SetBinding(Label.TextProperty, "DataManager.TemporaryKarte.UpdateAtOnView");
            UpdateTimeLayout.Children.Add(UpdateTimeLabel);
            ScrollLayout.Children.Add(UpdateTimeLayout);

            AddLine(1);
            AddInputLayout(2, "トップバスト", "DataManager.TemporaryKarte.Top");
            AddLine(3);
            AddInputLayout(4, "アンダーバスト", "DataManager.TemporaryKarte.Under");
            AddLine(5);
            AddInputLayout(6, "ウエスト", "DataManager.TemporaryKarte.Waist");
            AddLine(7);
            AddInputLayout(8, "ヒップ", "DataManager.TemporaryKarte.Hip");
            AddLine(9);
            AddSelectLayout(10, "採寸サイズ（A65 〜 I85）", "DataManager.TemporaryKarte.SizeA", "sizeA");

            var MeasurementNoteLabel = new Label { FontSize = 13, TextColor = CColor.TextP01, Margin = new Thickness(30, 0, 20, 10), Text = "＊採寸サイズと実際のカップサイズは異なる場合がございます。購入の際にはご試着がおすすめです" };
            Grid.SetRow(MeasurementNoteLabel, 11);
            ScrollLayout.Children.Add(MeasurementNoteLabel);

            AddLine(12);
            AddSelectLayout(13, "試着サイズ（A65 〜 I85）", "DataManager.TemporaryKarte.SizeB", "sizeB");
            AddLine(14);
            AddSelectLayout(15, "ショーツサイズ（S / M / L / LL / 3L）", "DataManager.TemporaryKarte.SizeC", "sizeC");
            AddLine(16);
            AddSelectLayout(17, "ガードルサイズ（58 〜 82）", "DataManager.TemporaryKarte.SizeD", "sizeD");
            AddLine(18);

            StackLayout FreeInputMemoLayout = new StackLayout();
            Grid.SetRow(FreeInputMemoLayout, 19);
            FreeInputMemoLayout.Children.Add(new Label { Style = styleLabelTitle, Text = "フリー入力" });

            Grid FreeInputMemoAccessory = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
            FreeInputMemoAccessory.RowDefinitions.Add(new RowDefinition { Height = new GridLength(160) });
            FreeInputMemoAccessory.RowDefinitions.Add(new RowDefinition { Height = new GridLength(10) });
            FreeInputMemoAccessory.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10) });
            FreeInputMemoAccessory.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            FreeInputMemoAccessory.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10) });
            var MemoEditor = new Editor { Style = styleEditorAnswer };
            MemoEditor.SetBinding(Editor.TextProperty, "DataManager.TemporaryKarte.Memo");
            FreeInputMemoAccessory.Children.Add(MemoEditor, 1, 0);
            FreeInputMemoLayout.Children.Add(FreeInputMemoAccessory);

            ScrollLayout.Children.Add(FreeInputMemoLayout);

            MainScrollView.Content = ScrollLayout;
            MainLayout.Children.Add(MainScrollView);

            MainGrid.Children.Add(MainLayout);

            this.SetValue(ContentPage.ContentProperty, MainGrid);
        }
    }
}
