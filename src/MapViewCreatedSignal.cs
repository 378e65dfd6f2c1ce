using strange.extensions.signal.impl;

/// <summary>
/// Dispatched when map view initialization completed to notify the orientation methods for the cascade animation
/// </summary>
public class MapViewCreatedSignal : Signal<MapView>
{

}
