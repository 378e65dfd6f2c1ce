namespace BI.Animation
{
    /// <summary>
    /// What a sequence runs: starts the animation on target and returns the seconds to wait.
    /// </summary>
    public interface IAnimation
    {
        float Execute(object target);
    }
}
