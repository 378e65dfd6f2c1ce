using strange.extensions.mediation.impl;

/// <summary>
/// Parent of the current level's map view.
/// </summary>
public class MapContainerView : View
{
    public MapView mapView { get; private set; }

    public void SetMapView(MapView newMapView)
    {
        if (mapView != null)
        {
            Destroy(mapView.gameObject);
        }

        mapView = newMapView;
    }
}
