/*
 * Sets up the dependency-injection context for the gameplay UI. It registers two shared
 * singletons, pairs each UI view type with the mediator that drives it, and chooses the mediators
 * for the level-stepping buttons from the application language. Once the bindings exist, it
 * injects into a controller that already lives in the scene.
 */
using strange.extensions.context.api;
using strange.extensions.command.impl;
using strange.extensions.context.impl;
using strange.extensions.mediation.api;
using strange.extensions.injector.api;
using BI.Strange;

public class GameplayUIContext : BIContext
{
	public GameplayUIContext(ContextView view) : base(view)
	{
		
	}

	protected override void mapBindings()
	{
        // A single LevelOrientationDataContainer instance is shared by every class in this context
        // that injects it, so its fields work as common state.
        injectionBinder.Bind<LevelOrientationDataContainer>().ToSingleton();
        injectionBinder.Bind<ShowHideLogoSignal>().ToSingleton();

        // When a view of a bound type registers in the scene, the context creates the paired
        // mediator for it.
        mediationBinder.Bind<LevelNumberView>().To<LevelNumberMediator>();
        mediationBinder.Bind<InvertedLevelNumberView>().To<InvertedLevelNumberMediator>();
        mediationBinder.Bind<ShowLeaderboardsButtonView>().To<ShowLeaderboardsButtonMediator>();
        mediationBinder.Bind<GPSButtonView>().To<GPSButtonMediator>();
        mediationBinder.Bind<ShareButton>().To<ShareButtonMediator>();
        mediationBinder.Bind<UIButtonView>().To<UIButtonMediator>();  
        mediationBinder.Bind<TouchPanelView>().To<TouchPanelMediator>();      
        mediationBinder.Bind<MenuButtonView>().To<MenuButtonMediator>();       
        mediationBinder.Bind<BottomPanelAnimatedButtonView>().To<BottomPanelAnimatedButtonMediator>();
        mediationBinder.Bind<TopPanelView>().To<TopPanelMediator>();  
        mediationBinder.Bind<SoundButtonView>().To<SoundButtonMediator>();  
        mediationBinder.Bind<RemoveAdsButton>().To<RemoveAdsButtonMediator>();
        mediationBinder.Bind<GiftIconView>().To<GiftIconMediator>();
        mediationBinder.Bind<LogoView>().To<LogoMediator>();
        mediationBinder.Bind<UIButtonSound>().To<UIButtonSoundMediator>();
        mediationBinder.Bind<RewardedLevelIconView>().To<RewardedLevelIconMediator>();
        mediationBinder.Bind<RewardedLevelButtonView>().To<RewardedLevelButtonMediator>();
        mediationBinder.Bind<FacebookButton>().To<FacebookButtonMediator>();
        mediationBinder.Bind<MenuCrossPromoMiniView>().To<MenuCrossPromoMiniMediator>();

        BindOrietnationButtons();
    }

    private void BindOrietnationButtons()
    {
        // When the language code is "ar", the mediators are crossed: the previous-button view gets
        // the next-level mediator, and the next-button view gets the previous-level mediator.
        if (VELREVEL.Localization.LocalizationService.GetApplicationLanguage() == "ar")
        {
            mediationBinder.Bind<PreviousLevelButtonView>().To<NextLevelButtonMediator>();
            mediationBinder.Bind<NextLevelButtonView>().To<PreviousLevelButtonMediator>();
        }
        else
        {
            mediationBinder.Bind<PreviousLevelButtonView>().To<PreviousLevelButtonMediator>();
            mediationBinder.Bind<NextLevelButtonView>().To<NextLevelButtonMediator>();
        }
        mediationBinder.Bind<RestartButton>().To<RestartButtonMediator>();
    }

    protected override void postBindings()
    {
        base.postBindings();
        // This runs after the base post-binding step, so every mapping exists before a scene
        // object that the context never created receives its injections.
        injectionBinder.injector.Inject(UnityEngine.Object.FindObjectOfType<MenuNativeButtonController>());
    }
}
