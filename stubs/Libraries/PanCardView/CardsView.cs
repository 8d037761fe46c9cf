// Stands in for CardsView (assembly PanCardView): CardsView / CarouselView, only the members MideVo's XAML
// uses. There is no swiping or slide show without a renderer: the view shows the item at SelectedIndex
// (made from ItemTemplate) and raises ItemAppearing / ItemAppearingCommand each time an item is shown.
using System.Collections;
using System.Windows.Input;
using PanCardView.EventArgs;
using Xamarin.Forms;

namespace PanCardView.EventArgs
{
    public class ItemAppearingEventArgs : System.EventArgs
    {
        public ItemAppearingEventArgs(int index, object item)
        {
            Index = index;
            Item = item;
        }

        public int Index { get; }
        public object Item { get; }
    }
}

namespace PanCardView
{
    public delegate void CardsViewItemAppearingHandler(CardsView view, ItemAppearingEventArgs args);

    /// <summary>
    /// ItemsSource[SelectedIndex] を ItemTemplate で表示するビュー
    /// </summary>
    public class CardsView : ContentView
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(
            nameof(ItemsSource), typeof(IList), typeof(CardsView), null,
            propertyChanged: (bindable, oldValue, newValue) => ((CardsView)bindable).ShowItem());

        public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create(
            nameof(SelectedIndex), typeof(int), typeof(CardsView), 0, BindingMode.TwoWay,
            propertyChanged: (bindable, oldValue, newValue) => ((CardsView)bindable).ShowItem());

        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(
            nameof(ItemTemplate), typeof(DataTemplate), typeof(CardsView), null,
            propertyChanged: (bindable, oldValue, newValue) => ((CardsView)bindable).MakeContent());

        public static readonly BindableProperty SlideShowDurationProperty = BindableProperty.Create(
            nameof(SlideShowDuration), typeof(int), typeof(CardsView), 0);

        public static readonly BindableProperty ItemAppearingCommandProperty = BindableProperty.Create(
            nameof(ItemAppearingCommand), typeof(ICommand), typeof(CardsView), null);

        /// <summary>
        /// This value is stored but has no effect here, since this view has no navigation animation
        /// to turn off.
        /// </summary>
        public static readonly BindableProperty IsAutoNavigatingAnimationEnabledProperty = BindableProperty.Create(
            nameof(IsAutoNavigatingAnimationEnabled), typeof(bool), typeof(CardsView), true);

        public IList ItemsSource
        {
            get => (IList)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public int SelectedIndex
        {
            get => (int)GetValue(SelectedIndexProperty);
            set => SetValue(SelectedIndexProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        /// <summary>
        /// スライドショーの間隔[ms]（レンダラーがないので持つだけ）
        /// </summary>
        public int SlideShowDuration
        {
            get => (int)GetValue(SlideShowDurationProperty);
            set => SetValue(SlideShowDurationProperty, value);
        }

        public ICommand ItemAppearingCommand
        {
            get => (ICommand)GetValue(ItemAppearingCommandProperty);
            set => SetValue(ItemAppearingCommandProperty, value);
        }

        public bool IsAutoNavigatingAnimationEnabled
        {
            get => (bool)GetValue(IsAutoNavigatingAnimationEnabledProperty);
            set => SetValue(IsAutoNavigatingAnimationEnabledProperty, value);
        }

        public event CardsViewItemAppearingHandler ItemAppearing;

        private object CurrentItem
        {
            get
            {
                var items = ItemsSource;
                var index = SelectedIndex;
                return items != null && index >= 0 && index < items.Count ? items[index] : null;
            }
        }

        /// <summary>
        /// 表示中の項目のビューを作り直す
        /// </summary>
        private void MakeContent()
        {
            var item = CurrentItem;
            if (item == null || ItemTemplate == null)
            {
                Content = null;
                return;
            }
            var view = (View)ItemTemplate.CreateContent();
            view.BindingContext = item;
            Content = view;
        }

        /// <summary>
        /// SelectedIndex の項目を表示し、表示されたことを知らせる
        /// </summary>
        private void ShowItem()
        {
            // There is no swipe or pan gesture, so SelectedIndex changes only from code or a
            // binding. Each change rebuilds the content and raises the appearing notifications at
            // once, with none of the transition animation the real view plays.
            MakeContent();
            var item = CurrentItem;
            if (item == null)
            {
                return;
            }
            var args = new ItemAppearingEventArgs(SelectedIndex, item);
            ItemAppearing?.Invoke(this, args);
            if (ItemAppearingCommand != null && ItemAppearingCommand.CanExecute(args))
            {
                ItemAppearingCommand.Execute(args);
            }
        }
    }

    public class CarouselView : CardsView
    {
    }
}

namespace PanCardView.Extensions
{
    /// <summary>
    /// MideVo uses nothing from it; it is here so that `using PanCardView.Extensions;` resolves.
    /// </summary>
    public static class CardViewExtensions
    {
    }
}
