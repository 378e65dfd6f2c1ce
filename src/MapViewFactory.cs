using System;
using UnityEngine;

/// <summary>
/// Builds a level's map view from a prefab and scales its tile container to fit the camera.
/// </summary>
public class MapViewFactory : MonoBehaviour
{
    [SerializeField]
    private MapView mapViewPrefab;

    // Share of the camera's width and height the map may fill; the rest is left to the UI.
    [SerializeField]
    private float screenFill = 0.8f;

    public MapView CreateMapView(MapModel mapModel, Transform parent)
    {
        MapView mapView = Instantiate(mapViewPrefab, parent);

        Camera camera = Camera.main;
        Vector2 extent = TileViewFactory.GetMapExtent(mapModel);
        float scale = screenFill * Math.Min(2 * camera.orthographicSize * camera.aspect / extent.x, 2 * camera.orthographicSize / extent.y);
        mapView.tileViewContainer.localScale = new Vector3(scale, scale, 1);

        return mapView;
    }
}
