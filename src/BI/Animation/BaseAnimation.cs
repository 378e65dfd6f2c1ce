namespace BI.Animation
{
    public abstract class BaseAnimation<T> : IAnimation
    {
        /// <summary>
        /// Starts the animation and returns its duration in seconds.
        /// </summary>
        protected abstract float Execute(T target);

        float IAnimation.Execute(object target)
        {
            return Execute((T)target);
        }
    }
}
