using strange.extensions.context.impl;

namespace BI.Strange
{
    /// <summary>
    /// Base of the game's contexts; subclasses override mapBindings/postBindings.
    /// </summary>
    public class BIContext : MVCSContext
    {
        public BIContext(ContextView view) : base(view)
        {
        }
    }
}
