using strange.extensions.context.api;
using strange.extensions.context.impl;
using UnityEngine;
using BI.Strange;



/// <summary>
/// Context that manaages the gameplay, without dealing with the UI, IAP etc. (wich are handled by the GameContext)
/// </summary>
public class GameplayContext : BIContext
{
    public GameplayContext(ContextView view) : base(view)
    {
    }

    protected override void mapBindings()
    {
        injectionBinder.Bind<HandlePlayerInputSignal>().ToSingleton();
        injectionBinder.Bind<TileAnimationFactory>().ToSingleton();
        // These scene objects are found once, while bindings are made. If one is not in the loaded
        // scene yet, null is bound.
        injectionBinder.Bind<TileViewFactory>().ToValue(GameObject.FindObjectOfType<TileViewFactory>());
        injectionBinder.Bind<BI.Animation.AnimationSequencer>().ToValue(GameObject.FindObjectOfType<BI.Animation.AnimationSequencer>());
        injectionBinder.Bind<GameplayAnimationsCompletedSignal>().ToSingleton();
        injectionBinder.Bind<MapViewFactory>().ToValue(GameObject.FindObjectOfType<MapViewFactory>());
        // CrossContext lets other contexts receive the map view once it has been created.
        injectionBinder.Bind<MapViewCreatedSignal>().ToSingleton().CrossContext();


        commandBinder.Bind<HandlePlayerInputSignal>().To<HandlePlayerInputCommand>();
        commandBinder.Bind<GameplayAnimationsCompletedSignal>().To<GameplayAnimationsCompletedCommand>();

        mediationBinder.Bind<MapView>().To<MapMediator>();
        mediationBinder.Bind<TileView>().To<TileMediator>();
        mediationBinder.Bind<BackgroundView>().To<BackgroundMediator>();
        mediationBinder.Bind<MapContainerView>().To<MapContainerMediator>();
        mediationBinder.Bind<AnimationCircleContainerView>().To<AnimationCircleContainerMediator>();


    }

    protected override void postBindings()
    {
        // The handler is a scene object, not built by the binder, so it is injected by hand. This
        // must happen before Initialize.
        AnimationSequencerCallbackHandler animationSequencerCallbackHandler = GameObject.FindObjectOfType<AnimationSequencerCallbackHandler>();
        injectionBinder.injector.Inject(animationSequencerCallbackHandler);
        animationSequencerCallbackHandler.Initialize();

        //trigger cross promo ad, if allowed to be shown (= if the gameplay is being loaded directly without fading, through push notification, promo deeplink etc
        injectionBinder.GetInstance<TryShowCrossPromoSignal>().Dispatch();

        base.postBindings();
    }
}
