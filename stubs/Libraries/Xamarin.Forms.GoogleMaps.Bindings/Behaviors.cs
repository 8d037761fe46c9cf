// Stands in for Xamarin.Forms.GoogleMaps.Bindings: MoveCameraRequest, MoveToRegionRequest and the map
// behaviours MideVo's XAML binds (BindingPinsBehavior, MoveCameraBehavior, MoveToRegionBehavior,
// MapClickedToCommandBehavior, PinClickedToCommandBehavior), only the members MideVo uses.
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Xamarin.Forms.GoogleMaps.Bindings
{
    /// <summary>
    /// ビューモデルからカメラを動かす依頼。MoveCameraBehavior が付いた地図（いくつでも）が動く。
    /// </summary>
    public class MoveCameraRequest
    {
        internal event Action<CameraUpdate> CameraMoveRequested;

        public Task MoveCamera(CameraUpdate cameraUpdate)
        {
            CameraMoveRequested?.Invoke(cameraUpdate);
            return Task.CompletedTask;
        }
    }

    /// <summary>
    /// ビューモデルから表示範囲を動かす依頼。MideVo はこれで何も依頼しない。
    /// </summary>
    public class MoveToRegionRequest
    {
    }

    /// <summary>
    /// 付いた地図の BindingContext を受け継ぐ Behavior（Behavior は自分では受け継がない）
    /// </summary>
    public abstract class BehaviorBase<T> : Behavior<T> where T : BindableObject
    {
        public T AssociatedObject { get; private set; }

        protected override void OnAttachedTo(T bindable)
        {
            base.OnAttachedTo(bindable);
            AssociatedObject = bindable;
            BindingContext = bindable.BindingContext;
            bindable.BindingContextChanged += OnBindingContextChanged;
        }

        protected override void OnDetachingFrom(T bindable)
        {
            bindable.BindingContextChanged -= OnBindingContextChanged;
            base.OnDetachingFrom(bindable);
            AssociatedObject = null;
        }

        private void OnBindingContextChanged(object sender, EventArgs e)
        {
            BindingContext = AssociatedObject.BindingContext;
        }
    }

    /// <summary>
    /// Value のピンを地図に載せ、Value の増減に合わせる
    /// </summary>
    public sealed class BindingPinsBehavior : BehaviorBase<Map>
    {
        public static readonly BindableProperty ValueProperty = BindableProperty.Create(
            nameof(Value), typeof(ObservableCollection<Pin>), typeof(BindingPinsBehavior), null,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                var behavior = (BindingPinsBehavior)bindable;
                if (oldValue is INotifyCollectionChanged oldPins)
                {
                    oldPins.CollectionChanged -= behavior.OnPinsChanged;
                }
                if (newValue is INotifyCollectionChanged newPins)
                {
                    newPins.CollectionChanged += behavior.OnPinsChanged;
                }
                behavior.PutPins();
            });

        public ObservableCollection<Pin> Value
        {
            get => (ObservableCollection<Pin>)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        protected override void OnAttachedTo(Map bindable)
        {
            base.OnAttachedTo(bindable);
            PutPins();
        }

        private void OnPinsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            PutPins();
        }

        private void PutPins()
        {
            if (AssociatedObject == null)
            {
                return;
            }
            AssociatedObject.Pins.Clear();
            if (Value != null)
            {
                foreach (var pin in Value)
                {
                    AssociatedObject.Pins.Add(pin);
                }
            }
        }
    }

    /// <summary>
    /// Request.MoveCamera で地図のカメラを動かす
    /// </summary>
    public sealed class MoveCameraBehavior : BehaviorBase<Map>
    {
        public static readonly BindableProperty RequestProperty = BindableProperty.Create(
            nameof(Request), typeof(MoveCameraRequest), typeof(MoveCameraBehavior), null,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                var behavior = (MoveCameraBehavior)bindable;
                if (oldValue is MoveCameraRequest oldRequest)
                {
                    oldRequest.CameraMoveRequested -= behavior.OnCameraMoveRequested;
                }
                if (newValue is MoveCameraRequest newRequest)
                {
                    newRequest.CameraMoveRequested += behavior.OnCameraMoveRequested;
                }
            });

        public MoveCameraRequest Request
        {
            get => (MoveCameraRequest)GetValue(RequestProperty);
            set => SetValue(RequestProperty, value);
        }

        private void OnCameraMoveRequested(CameraUpdate cameraUpdate)
        {
            AssociatedObject?.MoveCamera(cameraUpdate);
        }
    }

    /// <summary>
    /// 表示範囲の依頼を受ける（MideVo は依頼しないので持つだけ）
    /// </summary>
    public sealed class MoveToRegionBehavior : BehaviorBase<Map>
    {
        /// <summary>
        /// Nothing listens to this request, so setting it never moves the map, whereas the
        /// library's MoveToRegionBehavior moves the map's visible region when its request asks.
        /// </summary>
        public static readonly BindableProperty RequestProperty = BindableProperty.Create(
            nameof(Request), typeof(MoveToRegionRequest), typeof(MoveToRegionBehavior), null);

        public MoveToRegionRequest Request
        {
            get => (MoveToRegionRequest)GetValue(RequestProperty);
            set => SetValue(RequestProperty, value);
        }
    }

    /// <summary>
    /// 地図のタップで Command を MapClickedEventArgs とともに実行する
    /// </summary>
    public sealed class MapClickedToCommandBehavior : BehaviorBase<Map>
    {
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(
            nameof(Command), typeof(ICommand), typeof(MapClickedToCommandBehavior), null);

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        protected override void OnAttachedTo(Map bindable)
        {
            base.OnAttachedTo(bindable);
            bindable.MapClicked += OnMapClicked;
        }

        protected override void OnDetachingFrom(Map bindable)
        {
            bindable.MapClicked -= OnMapClicked;
            base.OnDetachingFrom(bindable);
        }

        private void OnMapClicked(object sender, MapClickedEventArgs e)
        {
            if (Command != null && Command.CanExecute(e))
            {
                Command.Execute(e);
            }
        }
    }

    /// <summary>
    /// ピンのタップで Command を PinClickedEventArgs（Pin を持つ）とともに実行する
    /// </summary>
    public sealed class PinClickedToCommandBehavior : BehaviorBase<Map>
    {
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(
            nameof(Command), typeof(ICommand), typeof(PinClickedToCommandBehavior), null);

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        protected override void OnAttachedTo(Map bindable)
        {
            base.OnAttachedTo(bindable);
            bindable.PinClicked += OnPinClicked;
        }

        protected override void OnDetachingFrom(Map bindable)
        {
            bindable.PinClicked -= OnPinClicked;
            base.OnDetachingFrom(bindable);
        }

        private void OnPinClicked(object sender, PinClickedEventArgs e)
        {
            if (Command != null && Command.CanExecute(e))
            {
                Command.Execute(e);
            }
        }
    }
}
