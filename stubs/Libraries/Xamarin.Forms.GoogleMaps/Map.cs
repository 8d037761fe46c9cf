// Stands in for Xamarin.Forms.GoogleMaps: Map, Pin, Position, CameraPosition, CameraUpdate(Factory) and
// BitmapDescriptor(Factory), only the members MideVo uses. There is no map renderer: the Map keeps its pins
// and the camera it was moved to, and the host taps it through SendPinClicked / SendMapClicked.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Xamarin.Forms.GoogleMaps
{
    /// <summary>
    /// 緯度・経度
    /// </summary>
    public struct Position
    {
        public Position(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }
        public double Longitude { get; }
    }

    /// <summary>
    /// カメラ位置（中心とズーム）
    /// </summary>
    public sealed class CameraPosition
    {
        public CameraPosition(Position target, double zoom)
        {
            Target = target;
            Zoom = zoom;
        }

        public Position Target { get; }
        public double Zoom { get; }
    }

    /// <summary>
    /// カメラの移動先
    /// </summary>
    public sealed class CameraUpdate
    {
        internal CameraUpdate(CameraPosition cameraPosition)
        {
            CameraPosition = cameraPosition;
        }

        public CameraPosition CameraPosition { get; }
    }

    public static class CameraUpdateFactory
    {
        public static CameraUpdate NewCameraPosition(CameraPosition cameraPosition)
        {
            return new CameraUpdate(cameraPosition);
        }
    }

    /// <summary>
    /// ピンの画像（ビューから作る）
    /// </summary>
    public sealed class BitmapDescriptor
    {
        internal BitmapDescriptor(View view)
        {
            View = view;
        }

        public View View { get; }
    }

    public static class BitmapDescriptorFactory
    {
        public static BitmapDescriptor FromView(View view)
        {
            return new BitmapDescriptor(view);
        }
    }

    /// <summary>
    /// 地図上のピン
    /// </summary>
    public class Pin
    {
        public object Tag { get; set; }
        public string Label { get; set; }
        public Position Position { get; set; }
        public BitmapDescriptor Icon { get; set; }
    }

    public class PinClickedEventArgs : EventArgs
    {
        public PinClickedEventArgs(Pin pin)
        {
            Pin = pin;
        }

        /// <summary>
        /// The library's PinClickedEventArgs also has a Handled flag that lets a handler stop the
        /// default pin behaviour; these args carry only the pin.
        /// </summary>
        public Pin Pin { get; }
    }

    public class MapClickedEventArgs : EventArgs
    {
        public MapClickedEventArgs(Position point)
        {
            Point = point;
        }

        public Position Point { get; }
    }

    /// <summary>
    /// 地図。ピンとカメラ位置を持ち、タップ（ホストから）でイベントを上げる。
    /// </summary>
    public class Map : View
    {
        public IList<Pin> Pins { get; } = new ObservableCollection<Pin>();

        /// <summary>
        /// 最後に移動したカメラ位置（まだ動いていなければ null）
        /// </summary>
        public CameraPosition CameraPosition { get; private set; }

        public event EventHandler<PinClickedEventArgs> PinClicked;
        public event EventHandler<MapClickedEventArgs> MapClicked;

        public void MoveCamera(CameraUpdate cameraUpdate)
        {
            // The stub stores the requested camera position at once and does nothing else; in the
            // library, MoveCamera hands the update to the map renderer, and the camera position
            // follows from that.
            CameraPosition = cameraUpdate.CameraPosition;
        }

        //--- ホスト（端末の代わり）がタップを渡す
        public void SendPinClicked(Pin pin)
        {
            PinClicked?.Invoke(this, new PinClickedEventArgs(pin));
        }

        public void SendMapClicked(Position point)
        {
            MapClicked?.Invoke(this, new MapClickedEventArgs(point));
        }
    }
}
