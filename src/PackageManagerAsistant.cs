/// <summary>
/// Asks the device's package manager whether an app is installed.
/// </summary>
public static class PackageManagerAsistant
{
    public static bool IsAppInstalled(string packageId)
    {
        return Android.Device.installedPackages.Contains(packageId);
    }
}
