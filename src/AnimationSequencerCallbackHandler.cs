/*
 * Turns the sequencer's all-sequences-complete event into a dispatch of the animations-completed
 * signal. Initialize must be called after injection to subscribe, and OnDisable unsubscribes.
 */
using BI.Animation;
using UnityEngine;

public class AnimationSequencerCallbackHandler : MonoBehaviour
{
    [Inject]
    public AnimationSequencer sequencer { get; set; }

    [Inject]
    public GameplayAnimationsCompletedSignal animationsCompletedSignal { get; set; }

    [Inject]
    public GameplayModelWonSignal gameplayModelWonSignal { get; set; }

    public void Initialize()
    {
        // Each call adds another subscription, so calling Initialize twice dispatches the signal
        // twice.
        sequencer.OnAllSequencesComplete += OnAnimationComplete;
    }

    void OnAnimationComplete()
    {
        animationsCompletedSignal.Dispatch();
    }

    void OnDisable()
    {
        sequencer.OnAllSequencesComplete -= OnAnimationComplete;
    }
}
