/*
 * Each method instantiates one serialized prefab under the canvas transform and returns the new
 * component, setting at most one thing on it first: a hide delay, a localized message, an origin
 * tag or remote promo data. Nothing is cached or reused, so every call yields a separate window.
 */
using BI.Windows;
using UnityEngine;
using VELREVEL.Backend;
using VELREVEL.Localization;

/// <summary>
/// Builds each window from its prefab under the root canvas, so the windows live in the
/// GameContext's hierarchy; callers Show() the window they get.
/// </summary>
public class WindowFactory : MonoBehaviour
{
    /// <summary>
    /// Parent for every window made here; each method needs it and its own prefab assigned in the
    /// inspector.
    /// </summary>
    [SerializeField]
    private Transform canvas;
    [SerializeField]
    private Window loadSaveWindowPrefab;
    [SerializeField]
    private LoaderWindow loaderWindowPrefab;
    [SerializeField]
    private InfoWindow errorWindowPrefab;
    [SerializeField]
    private Window rateMessageWindowPrefab;
    [SerializeField]
    private IAPWindow iapWindowPrefab;
    [SerializeField]
    private Window applicationQuitWindowPrefab;
    [SerializeField]
    private CrossPromoWindow crossPromoWindowPrefab;

    public Window CreateLoadSaveWindow()
    {
        return Instantiate(loadSaveWindowPrefab, canvas);
    }

    public LoaderWindow CreateLoader(float seconds)
    {
        LoaderWindow window = Instantiate(loaderWindowPrefab, canvas);
        // Assigned after Instantiate returns, so any Awake or OnEnable on an active prefab runs
        // before this value is set.
        window.hideAfter = seconds;
        return window;
    }

    /// <summary>
    /// Shows the localized sign-in error.
    /// </summary>
    public InfoWindow CreateErrorWindow()
    {
        InfoWindow window = Instantiate(errorWindowPrefab, canvas);
        // The text is fetched by key when the window is made, not when it is shown.
        window.Initialize(LocalizationService.GetLocalization("error_signin"));
        return window;
    }

    public Window CreateRateMessageWindow()
    {
        return Instantiate(rateMessageWindowPrefab, canvas);
    }

    public IAPWindow CreateIAPWindow(string origin)
    {
        IAPWindow window = Instantiate(iapWindowPrefab, canvas);
        window.origin = origin;
        return window;
    }

    public Window CreateApplicationQuitWindow()
    {
        return Instantiate(applicationQuitWindowPrefab, canvas);
    }

    public CrossPromoWindow CreateCrossPromoWindow(RemoteSingleCrossPromoData data)
    {
        CrossPromoWindow window = Instantiate(crossPromoWindowPrefab, canvas);
        window.Initialize(data);
        return window;
    }
}
