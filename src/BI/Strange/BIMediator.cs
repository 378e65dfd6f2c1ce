/*
 * Mediator base that gets its view injected, typed as T.
 */
using strange.extensions.mediation.impl;

namespace BI.Strange
{
    public abstract class BIMediator<T> : Mediator where T : View
    {
        [Inject]
        public T view { get; set; }
    }
}
