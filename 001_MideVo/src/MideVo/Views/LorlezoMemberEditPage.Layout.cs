/*
 * Builds the member edit form in code, with every entry, picker and button bound by path to the
 * binding context. On iOS, values are chosen with pickers. On Android, a tap opens a selection
 * list that covers the whole page, and OnButtonClickedDone closes it. The activity overlay is
 * added last, so it covers those lists.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using MideVo.Views.Controls;
using IosPage = Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page;

namespace MideVo.Views
{
    public partial class LorlezoMemberEditPage : ContentPage
    {
        /// <summary>
        /// The page itself, under the name the row templates look up ("lorlezoMemberEditPage").
        /// </summary>
        private LorlezoMemberEditPage lorlezoMemberEditPage;

        // Android の選択リスト（性別・年・月）
        private Grid sexSelectionLayout;
        /// <summary>
        /// The selectors read this field through lambdas when tapped, because they are built before
        /// this field is assigned.
        /// </summary>
        private Grid yearSelectionLayout;
        private Grid monthSelectionLayout;

        /// <summary>
        /// Builds the form in code. The name scope is registered first, because the row templates
        /// resolve the page by name when they are created.
        /// </summary>
        private void InitializeComponent()
        {
            lorlezoMemberEditPage = this;
            var nameScope = new NameScope();
            NameScope.SetNameScope(this, nameScope);
            ((INameScope)nameScope).RegisterName("lorlezoMemberEditPage", this);

            SetValue(IosPage.UseSafeAreaProperty, true);
            NavigationPage.SetBackButtonTitle(this, "");
            this.SetBinding(NavigationPage.HasBackButtonProperty, "HasBackButton");
            this.SetBinding(TitleProperty, "Title");
            BackgroundColor = Color.White;

            // Android は自前のナビゲーションバー（1行目）を表示する
            if (Device.RuntimePlatform == Device.Android)
            {
                NavigationPage.SetHasNavigationBar(this, false);
            }
            else
            {
                var closeItem = new ToolbarItem { Text = "Close" };
                closeItem.SetBinding(MenuItem.IconImageSourceProperty, "CloseIconForIosNav");
                closeItem.SetBinding(MenuItem.CommandProperty, "CommandCloseModal");
                ToolbarItems.Add(closeItem);
            }

            var styleTitle = new Style(typeof(Label))
            {
                Setters = {
                    new Setter { Property = Label.TextColorProperty, Value = CColor.TextP00 },
                    new Setter { Property = Label.FontSizeProperty, Value = 14d },
                    new Setter { Property = View.MarginProperty, Value = new Thickness(30, 10, 10, 6) },
                }
            };
            var styleEntry = new Style(typeof(Entry))
            {
                Setters = {
                    new Setter { Property = Entry.TextColorProperty, Value = CColor.TextInputTextP00 },
                    new Setter { Property = VisualElement.BackgroundColorProperty, Value = CColor.TextInputBackgroundP00 },
                    new Setter { Property = VisualElement.HeightRequestProperty, Value = 44d },
                    new Setter { Property = View.MarginProperty, Value = new Thickness(50, 0, 30, 10) },
                }
            };
            var styleAnswer = new Style(typeof(Label))
            {
                Setters = {
                    new Setter { Property = Label.TextColorProperty, Value = CColor.TextP00 },
                    new Setter { Property = Label.FontSizeProperty, Value = 16d },
                    new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold },
                    new Setter { Property = Label.VerticalTextAlignmentProperty, Value = TextAlignment.Center },
                }
            };

            var rootGrid = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
            var navigationRow = new RowDefinition();
            navigationRow.SetBinding(RowDefinition.HeightProperty, "HeightOfNavigationBar");
            rootGrid.RowDefinitions.Add(navigationRow);
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });

            var navigationBar = new NavigationBarNormal();
            navigationBar.SetBinding(NavigationBarNormal.HasBackButtonProperty, "HasBackButton");
            rootGrid.Children.Add(navigationBar, 0, 0);

            var closeGrid = new Grid();
            closeGrid.SetBinding(IsVisibleProperty, "HasCloseButton");
            closeGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            closeGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(48) });
            closeGrid.Children.Add(new Image { Source = "IClose", Margin = new Thickness(12) }, 1, 0);
            var closeButton = new Button { Text = "", BackgroundColor = Color.Transparent };
            closeButton.SetBinding(Button.CommandProperty, "CommandCloseModal");
            closeGrid.Children.Add(closeButton, 1, 0);
            rootGrid.Children.Add(closeGrid, 0, 0);

            var form = new StackLayout { Spacing = 0 };

            BoxView CreateLine()
            {
                return new BoxView { HeightRequest = 1, BackgroundColor = CColor.LineP00 };
            }

            Label CreateTitle(string path)
            {
                var title = new Label { Style = styleTitle };
                title.SetBinding(Label.TextProperty, path);
                return title;
            }

            Entry CreateEntry(string path, string placeholder, Keyboard keyboard)
            {
                var entry = new Entry { Style = styleEntry, Placeholder = placeholder, Keyboard = keyboard };
                entry.SetBinding(Entry.TextProperty, new Binding(path, BindingMode.TwoWay));
                return entry;
            }

            // iOS はピッカー、Android はタップで選択リストを開く（unit は値の右に出す「年」「月」）
            View CreateSelector(string listPath, string selectedPath, string unit, Func<Grid> selectionLayout)
            {
                var selector = new Grid { HeightRequest = 44, Margin = new Thickness(50, 0, 30, 10), BackgroundColor = CColor.TextInputBackgroundP00 };

                var picker = new Picker { TextColor = CColor.TextInputTextP00, Margin = new Thickness(0, 0, 60, 0) };
                picker.SetBinding(Picker.ItemsSourceProperty, listPath);
                picker.SetBinding(Picker.SelectedItemProperty, new Binding(selectedPath, BindingMode.TwoWay));
                picker.SetBinding(IsVisibleProperty, "IsIOS");
                selector.Children.Add(picker);

                var answer = new Label { Style = styleAnswer, Margin = new Thickness(10, 0, 0, 0) };
                answer.SetBinding(Label.TextProperty, selectedPath);
                answer.SetBinding(IsVisibleProperty, "IsAndroid");
                selector.Children.Add(answer);
                selector.Children.Add(new Label { Text = unit, Style = styleAnswer, HorizontalOptions = LayoutOptions.End, Margin = new Thickness(0, 0, 36, 0) });

                var arrow = new Image { Source = "INext0.png", HeightRequest = 16, WidthRequest = 16, HorizontalOptions = LayoutOptions.End, Margin = new Thickness(0, 0, 10, 0) };
                arrow.SetBinding(IsVisibleProperty, "IsAndroid");
                selector.Children.Add(arrow);
                var openButton = new Button { Text = "", BackgroundColor = Color.Transparent };
                openButton.SetBinding(IsVisibleProperty, "IsAndroid");
                openButton.Clicked += (sender, e) => selectionLayout().IsVisible = true;
                selector.Children.Add(openButton);

                return selector;
            }

            Grid CreateCheckRow(string imagePath, string text, string commandPath, string parameter)
            {
                var row = new Grid { ColumnSpacing = 0, Margin = new Thickness(40, 0, 30, 0) };
                row.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(44) });
                row.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                var checkMark = new Image { WidthRequest = 24, HeightRequest = 24, Margin = new Thickness(10) };
                checkMark.SetBinding(Image.SourceProperty, imagePath);
                row.Children.Add(checkMark, 0, 0);
                row.Children.Add(new Label { Text = text, Style = styleAnswer }, 1, 0);
                var checkButton = new Button { Text = "", BackgroundColor = Color.Transparent, CommandParameter = parameter };
                checkButton.SetBinding(Button.CommandProperty, commandPath);
                Grid.SetColumnSpan(checkButton, 2);
                row.Children.Add(checkButton);
                return row;
            }

            // 名前・フリガナ
            form.Children.Add(CreateTitle("Schemas[1].FieldTitle"));
            var nameGrid = new Grid { RowSpacing = 0, ColumnSpacing = 0, Margin = new Thickness(0, 0, 20, 0) };
            nameGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            nameGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            nameGrid.Children.Add(CreateEntry("Schemas[1].AnswerText0", "姓", Keyboard.Text), 0, 0);
            nameGrid.Children.Add(CreateEntry("Schemas[1].AnswerText1", "名", Keyboard.Text), 1, 0);
            nameGrid.Children.Add(CreateEntry("Schemas[1].AnswerText2", "セイ", Keyboard.Text), 0, 1);
            nameGrid.Children.Add(CreateEntry("Schemas[1].AnswerText3", "メイ", Keyboard.Text), 1, 1);
            form.Children.Add(nameGrid);
            form.Children.Add(CreateLine());

            // メールアドレス
            form.Children.Add(CreateTitle("Schemas[8].FieldTitle"));
            form.Children.Add(CreateEntry("Schemas[8].AnswerText0", "メールアドレス", Keyboard.Email));
            form.Children.Add(CreateLine());

            // 誕生月（未登録の場合のみ）
            var birthLayout = new StackLayout { Spacing = 0 };
            birthLayout.SetBinding(IsVisibleProperty, "IsVisibleBirthForm");
            birthLayout.Children.Add(new Label { Text = "誕生月", Style = styleTitle });
            var birthGrid = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
            birthGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            birthGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            birthGrid.Children.Add(CreateSelector("YearList", "SelectedYear", "年", () => yearSelectionLayout), 0, 0);
            birthGrid.Children.Add(CreateSelector("MonthList", "SelectedMonth", "月", () => monthSelectionLayout), 1, 0);
            birthLayout.Children.Add(birthGrid);
            birthLayout.Children.Add(CreateLine());
            form.Children.Add(birthLayout);

            // 性別
            form.Children.Add(CreateTitle("Schemas[2].FieldTitle"));
            form.Children.Add(CreateSelector("SexList", "SelectedSex", "", () => sexSelectionLayout));
            form.Children.Add(CreateLine());

            // 郵便番号
            form.Children.Add(CreateTitle("Schemas[9].FieldTitle"));
            form.Children.Add(CreateEntry("Schemas[9].AnswerText0", "郵便番号（7桁）", Keyboard.Numeric));
            form.Children.Add(CreateLine());

            // メールマガジン
            form.Children.Add(CreateTitle("Schemas[19].FieldTitle"));
            form.Children.Add(CreateCheckRow("CheckMarkImageSourceA1", "受け取る", "CommandTapSelectionMailMagazine0", "0"));
            form.Children.Add(CreateCheckRow("CheckMarkImageSourceA2", "受け取らない", "CommandTapSelectionMailMagazine0", "1"));
            form.Children.Add(CreateLine());
            form.Children.Add(CreateTitle("Schemas[20].FieldTitle"));
            form.Children.Add(CreateCheckRow("CheckMarkImageSourceB1", "受け取る", "CommandTapSelectionMailMagazine1", "0"));
            form.Children.Add(CreateCheckRow("CheckMarkImageSourceB2", "受け取らない", "CommandTapSelectionMailMagazine1", "1"));
            form.Children.Add(CreateLine());

            // パスワード
            form.Children.Add(new Label { Text = "パスワード", Style = styleTitle });
            var passwordNote = new Label { Text = "変更する場合のみ入力してください。", FontSize = 12, TextColor = CColor.TextP01, Margin = new Thickness(50, 0, 30, 6) };
            passwordNote.SetBinding(IsVisibleProperty, "IsRegisteredMember");
            form.Children.Add(passwordNote);
            var passwordEntry = CreateEntry("Password", "パスワード", Keyboard.Default);
            passwordEntry.SetBinding(Entry.IsPasswordProperty, "IsPasswordInvisible");
            form.Children.Add(passwordEntry);
            var passwordEntry2 = CreateEntry("Password2", "パスワード（再入力）", Keyboard.Default);
            passwordEntry2.SetBinding(Entry.IsPasswordProperty, "IsPasswordInvisible2");
            form.Children.Add(passwordEntry2);
            var toggleGrid = new Grid { HeightRequest = 30, Margin = new Thickness(0, 0, 30, 10) };
            toggleGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            toggleGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(24) });
            toggleGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            toggleGrid.Children.Add(new Image { Source = "IEye.png", Aspect = Aspect.AspectFit }, 1, 0);
            toggleGrid.Children.Add(new Label { Text = "パスワードを表示する", FontSize = 13, TextColor = CColor.TextP00, VerticalTextAlignment = TextAlignment.Center }, 2, 0);
            var toggleButton = new Button { Text = "", BackgroundColor = Color.Transparent };
            toggleButton.SetBinding(Button.CommandProperty, "CommandTogglePasswordInvisible");
            toggleGrid.Children.Add(toggleButton, 1, 3, 0, 1);
            form.Children.Add(toggleGrid);
            form.Children.Add(CreateLine());

            var confirmButton = new Button
            {
                Text = "確認画面へ",
                FontSize = 16,
                TextColor = CColor.ButtonTextP02,
                BackgroundColor = CColor.ButtonBackgroundP02,
                BorderColor = CColor.ButtonBorderP02,
                BorderWidth = 1,
                Margin = new Thickness(20, 20, 20, 30),
            };
            confirmButton.SetBinding(Button.CommandProperty, "CommandMoveToLorlezoMemberEditConfirmPage");
            form.Children.Add(confirmButton);

            rootGrid.Children.Add(new ScrollView { VerticalScrollBarVisibility = ScrollBarVisibility.Never, Content = form }, 0, 1);
            rootGrid.Children.Add(new BoxView { BackgroundColor = CColor.LineP00 }, 0, 2);

            // 選択リスト（Android）：行をタップすると OnButtonClickedDone で閉じる
            Grid CreateSelectionLayout(string listPath, DataTemplate itemTemplate)
            {
                var layout = new Grid { IsVisible = false };
                var backButton = new Button { Text = "", BackgroundColor = Color.Black, Opacity = 0.3 };
                backButton.Clicked += OnButtonClickedDone;
                layout.Children.Add(backButton);
                var list = new ListView
                {
                    ItemTemplate = itemTemplate,
                    BackgroundColor = Color.White,
                    SeparatorColor = CColor.LineP00,
                    Margin = new Thickness(40, 60, 40, 60),
                };
                list.SetBinding(ListView.ItemsSourceProperty, listPath);
                layout.Children.Add(list);
                Grid.SetRow(layout, 0);
                Grid.SetRowSpan(layout, 3);
                rootGrid.Children.Add(layout);
                return layout;
            }

            sexSelectionLayout = CreateSelectionLayout("SexList", CreateSexItemTemplate());
            yearSelectionLayout = CreateSelectionLayout("YearList", CreateYearItemTemplate());
            monthSelectionLayout = CreateSelectionLayout("MonthList", CreateMonthItemTemplate());

            // 通信中
            var indicatorLayout = new Grid();
            indicatorLayout.SetBinding(IsVisibleProperty, "IsActivityIndicator");
            indicatorLayout.Children.Add(new BoxView { BackgroundColor = Color.Transparent });
            indicatorLayout.Children.Add(new BoxView { BackgroundColor = Color.Black, Opacity = 0.3, HeightRequest = 100, WidthRequest = 100, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center });
            var indicator = new ActivityIndicator { Color = Color.White, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center };
            indicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsActivityIndicator");
            indicatorLayout.Children.Add(indicator);
            Grid.SetRowSpan(indicatorLayout, 3);
            rootGrid.Children.Add(indicatorLayout);

            Content = rootGrid;
        }

        /// <summary>
        /// 選択リストの行（または背景）がタップされたら、開いている選択リストを閉じる。
        /// </summary>
        void OnButtonClickedDone(object sender, EventArgs e)
        {
            sexSelectionLayout.IsVisible = false;
            yearSelectionLayout.IsVisible = false;
            monthSelectionLayout.IsVisible = false;
        }
    }
}
