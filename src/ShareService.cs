using System.IO;
using UnityEngine;

/// <summary>
/// Captures the screen into a PNG in persistentDataPath; sharing, a frame later, hands that file
/// to the device's share sheet.
/// </summary>
public static class ShareService
{
    private static string path
    {
        get { return Path.Combine(Application.persistentDataPath, "screenshot.png"); }
    }

    public static void CaptureScreenshot()
    {
        Texture2D shot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        shot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        File.WriteAllBytes(path, shot.EncodeToPNG());
    }

    public static void ShareScreenshot()
    {
        Android.Device.Share(path);
    }
}
