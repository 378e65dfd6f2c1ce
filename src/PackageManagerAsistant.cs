/// <summary>
/// Asks the device's package manager whether an app is installed. Outside an Android device there
/// is no package manager, so no app counts as installed.
/// </summary>
public static class PackageManagerAsistant
{
    public static bool IsAppInstalled(string packageId)
    {
        return false;
    }
}
