// Stand-in for Google Play services Maps: a map fragment whose map keeps the circles and markers added to it and where its camera went;
// the device lists the markers and taps one.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.Gms.Maps.Model;
using Android.OS;
using Android.Runtime;

namespace Android.Gms.Maps
{
    public interface IOnMapReadyCallback
    {
        void OnMapReady(GoogleMap googleMap);
    }

    [Register("com.google.android.gms.maps.MapFragment")]
    public class MapFragment : Android.App.Fragment, Android.Device.IShownItems
    {
        readonly GoogleMap map = new GoogleMap();

        /// <summary>Each marker: its title, position and icon.</summary>
        public IReadOnlyList<string> Items => map.Markers.Select(m => string.Format(CultureInfo.InvariantCulture, "{0} ({1}, {2}) {3}",
            m.Title, m.Position.Latitude, m.Position.Longitude, Android.Content.Res.ResourceTable.NameOf("Drawable", m.Icon?.ResourceId ?? 0))).ToList();

        public void Tap(int n) => map.Click(map.Markers[n]);

        /// <summary>The map is handed over on a later turn of the UI thread, not during the call.</summary>
        public void GetMapAsync(IOnMapReadyCallback callback)
        {
            new Handler(Looper.MainLooper).Post(() => callback.OnMapReady(map));
        }
    }

    public class GoogleMap
    {
        public class MarkerClickEventArgs : EventArgs
        {
            public MarkerClickEventArgs(Marker marker) { Marker = marker; }
            public Marker Marker { get; }
            public bool Handled { get; set; }
        }

        public readonly List<Circle> Circles = new List<Circle>();
        public readonly List<Marker> Markers = new List<Marker>();
        public CameraUpdate Camera { get; private set; }
        public event EventHandler<MarkerClickEventArgs> MarkerClick;
        int markerCount;

        /// <summary>
        /// Handled is never read here, while on a real map a click left unhandled also centres the
        /// camera on the marker and opens its info window.
        /// </summary>
        internal void Click(Marker marker) => MarkerClick?.Invoke(this, new MarkerClickEventArgs(marker));

        public void Clear()
        {
            Circles.Clear();
            Markers.Clear();
        }

        public Circle AddCircle(CircleOptions options)
        {
            var circle = new Circle(this, options);
            Circles.Add(circle);
            return circle;
        }

        public Marker AddMarker(MarkerOptions options)
        {
            var marker = new Marker(this, options.Position) { Id = "m" + markerCount++, Title = options.Title, Icon = options.Icon };
            Markers.Add(marker);
            return marker;
        }

        public void AnimateCamera(CameraUpdate update)
        {
            // The camera takes the update at once, while the real map moves there over an
            // animation.
            Camera = update;
        }
    }

    public class CameraUpdate
    {
        public LatLng Target { get; internal set; }
        public float Zoom { get; internal set; }
    }

    public static class CameraUpdateFactory
    {
        public static CameraUpdate NewLatLngZoom(LatLng latLng, float zoom) => new CameraUpdate { Target = latLng, Zoom = zoom };
    }
}

namespace Android.Gms.Maps.Model
{
    public class LatLng
    {
        /// <summary>
        /// Values are kept as given, while the real LatLng clamps latitude to -90..90 and wraps
        /// longitude into -180..180.
        /// </summary>
        public LatLng(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }
        public double Longitude { get; }
    }

    public class CircleOptions
    {
        public LatLng Center { get; private set; }
        public double Radius { get; private set; }
        public int FillColor { get; private set; }
        public CircleOptions InvokeCenter(LatLng center) { Center = center; return this; }
        public CircleOptions InvokeRadius(double radius) { Radius = radius; return this; }
        public CircleOptions InvokeFillColor(int color) { FillColor = color; return this; }
    }

    public class Circle
    {
        readonly GoogleMap map;

        internal Circle(GoogleMap map, CircleOptions options)
        {
            this.map = map;
            Center = options.Center;
            Radius = options.Radius;
            FillColor = options.FillColor;
        }

        public LatLng Center { get; }
        public double Radius { get; set; }
        public int FillColor { get; }
        public void Remove() => map.Circles.Remove(this);
    }

    public class MarkerOptions
    {
        public LatLng Position { get; private set; }
        public string Title { get; private set; }
        public BitmapDescriptor Icon { get; private set; }
        public MarkerOptions SetPosition(LatLng position) { Position = position; return this; }
        public MarkerOptions SetTitle(string title) { Title = title; return this; }
        public MarkerOptions SetIcon(BitmapDescriptor icon) { Icon = icon; return this; }
    }

    /// <summary>An image for a marker: here the drawable's resource id.</summary>
    public class BitmapDescriptor
    {
        public int ResourceId { get; internal set; }
    }

    public static class BitmapDescriptorFactory
    {
        public static BitmapDescriptor FromResource(int resourceId) => new BitmapDescriptor { ResourceId = resourceId };
    }

    public class Marker
    {
        readonly GoogleMap map;

        internal Marker(GoogleMap map, LatLng position)
        {
            this.map = map;
            Position = position;
        }

        public LatLng Position { get; }
        public string Id { get; internal set; }
        public string Title { get; internal set; }
        public BitmapDescriptor Icon { get; internal set; }
        public void Remove() => map.Markers.Remove(this);
    }
}

namespace Android.Gms.Gcm
{
    // Only named by a using; the namespace needs a type to exist.
    internal static class GcmNamespace { }
}
