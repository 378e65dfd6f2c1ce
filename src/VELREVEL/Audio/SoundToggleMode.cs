/*
 * Names the channel a sound button flips; analytics gets its name.
 */
namespace VELREVEL.Audio
{
    public enum SoundToggleMode
    {
        Both,
        SFX,
        Music
    }
}
