/*
 * Runs the first battle tutorial as a step machine driven by named GUI events passed to
 * OnGUIEvent. _textState records which panel is shown and so decides what each event does.
 * OnStarted rigs the match: AI and battle timer off, cards hidden, and a forced opponent, crate
 * reward and starting hand. Cleanup undoes all of this on completion or reset. Dismissing the
 * tutorial character walks through intro, towers, stars and card selection. Placing a unit then
 * pauses the simulation for the CP bar explanation. Delayed steps are queued with
 * ScheduleTriggerCallback under event names this same switch handles. The end-of-battle event
 * completes the tutorial on a win or sets up a retry on a loss.
 */
using UnityEngine;
using System.Collections.Generic;


public class Tutorial_Battle1 : TutorialDefinition
{
    /// <summary>
    /// Each value's ToString() is passed as the name of the panel to display, so renaming a value
    /// changes which panel is looked up.
    /// </summary>
    private enum TextState
    {
        Battle1_Intro,
        Battle1_DestroyEnemyTowers,
        Battle1_EarnStars,
        Battle1_IfTimeRunsOut,
        Battle1_SelectLightTank,
        Battle1_DeployLightTank,
        Battle1_CPBarExplanation,
        Battle1_FinishTheFight,
        Battle1_EndOfBattle,
        IntroComplete,
        EndOfBattleDefeat
    }

    /// <summary>
    /// Most GUI event cases act only when this holds the expected step, so an event arriving at the
    /// wrong step is ignored instead of skipping ahead.
    /// </summary>
    private TextState _textState;

    /// <summary>
    /// Set once a unit is placed during the deploy step, so a later CardDeselected can no longer
    /// send the player back to the select step. Each battle of the tutorial starts it again.
    /// </summary>
    private bool LightTankSpawned = false;

    public Tutorial_Battle1() : base("Battle1") 
    { 
    }

    public override bool CanBeStarted()
    {
        return true;
    }

    /// <summary>
    /// Every global setting changed here is restored in Cleanup, so a new setting added here needs
    /// a matching reset there.
    /// </summary>
    protected override void OnStarted()
    {
        _textState = TextState.Battle1_Intro;

        LocalAI.Enabled = false;

        BattleState.BattleTimerDisabled = true;
        
        GUIBattleState.HidePlayerCards = true;
        GUIBattleState.HideEnemyCards = true;

        CrateManager.ForcedCrateReward = "Tutorial1";

        // The opponent is looked up by the same "Tutorial1" key used for the crate reward.
        LocalAI.ForcedAI = GameData<GameData_LocalAI>.Instance.GetOpponent("Tutorial1");

        // Fixes which deck cards are dealt first; see GetStartingCardOrder for the slot layout.
        BattleRoom.LocalPlayerCardIndices = GetStartingCardOrder();

        GUIHelper.SetUIVisible("TutorialIntroduction", true);
    }

    public override void OnGUIEvent(string guiEvent)
    {
        switch (guiEvent)
        {
            // Entry from the introduction screen: switches to the matchmaking state and joins a
            // single-player ranked game.
            case "FirstBattle":
                GameState.Switch <GameState_MatchMaking>();
                SetGUIObjectState("HomeStateController", "MatchmakingBattle");
                Singleton<MatchMakingManager>.Instance.JoinGame(null, BattleRoom.GameType.SinglePlayerRanked);
                DeltaDNASystem.TutorialEvent.Send(this, "1.0");
                break;

            // Runs when the battle screen appears. It resets the step to the intro and clears
            // LightTankSpawned, so a retried battle replays the whole sequence.
            case "BattleUIVisible":
                GUIHelper.SetUIVisible("TutorialCharacterOverlay", false);
                BattleRoom room = Singleton<BattleManager>.Instance.CurrentGame;
                // Grants the local player 10 points through LocalPlayerCommandPoints at the start
                // of the match.
                room.LocalPlayerCommandPoints.AddPoints(10);
				
                ClearWorldArrows();

				SetGUIObjectState("BattleUI/BattleUI", "EnemyCardsNotVisible");

                // HideHUDText stays on until the stars step, and HideCPBarFullFlash until the
                // "DisableLaneArrows" trigger.
                GUITutorialHighlight.EnableHighlight(GUITutorialHighlight.States.HideHUDText);
                GUITutorialHighlight.EnableHighlight(GUITutorialHighlight.States.HideCPBarFullFlash);

                // The AI stays off until the "AIEnable" trigger, queued after the CP bar
                // explanation is dismissed.
                LocalAI.Enabled = false;

                _textState = TextState.Battle1_Intro;
                DisplayTutorialPanel(_textState.ToString());
                LightTankSpawned = false;

                DeltaDNASystem.TutorialEvent.Send(this, "1.01");
                break;

            case "BeginBattle":
                _textState = TextState.Battle1_Intro;
                DisplayTutorialPanel(_textState.ToString());
                break;

            // Only a placement during the deploy step advances the tutorial; placements at any
            // other step fall through with no effect.
            case "UnitPlaced":
                if (_textState == TextState.Battle1_DeployLightTank)
                {
                    DeltaDNASystem.TutorialEvent.Send(this, "1.07");

                    ClearWorldArrows();
                    HighlightTowers(false);

                    LightTankSpawned = true;

                    GUIHelper.SetUIVisible("TutorialCharacterOverlay", false);

                    ClearCardHighlights();
                    // Delivers "DisplayCPBarExplanation" back to this switch after a 0.75 delay
                    // instead of switching panels at once.
                    ScheduleTriggerCallback(0.75f, "DisplayCPBarExplanation");
                }
                break;

            case "CardSelected":
                if (_textState == TextState.Battle1_SelectLightTank)
                {
                    _textState = TextState.Battle1_DeployLightTank;
                    DisplayTutorialOverlayPanel(_textState.ToString());

                    // An arrow is spawned only for the two orientations checked; any other
                    // orientation still gets the new panel but no arrow.
                    if (GUIRootScaler.Instance.orientation == GUIRootScaler.Orientation.LandscapeAutoRotate)
                    {
                        SpawnWorldArrow2d("UI/TutorialArrow", new Vector3(3.0f, -4.0f, 0.0f));
                    }
                    if (GUIRootScaler.Instance.orientation == GUIRootScaler.Orientation.Portrait)
                    {
                        SpawnWorldArrow2d("UI/TutorialArrow", new Vector3(5.0f, 0.0f, -6.5f));
                    }

                    DeltaDNASystem.TutorialEvent.Send(this, "1.06");
                }
                break;

            // Deselecting before placing returns to the select step and removes the arrow. Once
            // LightTankSpawned is set, this no longer happens, even though the state stays
            // DeployLightTank until the delayed explanation arrives.
            case "CardDeselected":
                if (_textState == TextState.Battle1_DeployLightTank && LightTankSpawned == false)
                {
                    _textState = TextState.Battle1_SelectLightTank;
                    ClearWorldArrows();
                    DisplayTutorialOverlayPanel(_textState.ToString());
                }
                break;

            case "AIEnable":
                LocalAI.Enabled = true;
                break;

            // Each dismissal of the tutorial character advances one step, chosen by _textState.
            // Steps with no branch here, such as DeployLightTank or FinishTheFight, make a
            // dismissal do nothing.
            case "TutorialCharacterHidden":
                GUITutorialHighlight.DisableHighlight(GUITutorialHighlight.States.ControlBannerNext1);

                if (_textState == TextState.Battle1_Intro)
                {
                    _textState = TextState.Battle1_DestroyEnemyTowers;
                    DisplayTutorialPanel(_textState.ToString());

                    // Three world highlights at fixed world positions; they stay until
                    // ClearWorldArrows runs in the next step.
                    SpawnWorldArrow3d("UI/TutorialWorldHighlight", new Vector3(-10.5f, 0.0f, 6.5f));
                    SpawnWorldArrow3d("UI/TutorialWorldHighlight", new Vector3(-10.5f, 0.0f, -6.5f));
                    SpawnWorldArrow3d("UI/TutorialWorldHighlight", new Vector3(-16.5f, 0.1f, -0.1f));

                    HighlightTowers(true);

                    DeltaDNASystem.TutorialEvent.Send(this, "1.02");
                }
                else if (_textState == TextState.Battle1_DestroyEnemyTowers)
                {
                    _textState = TextState.Battle1_EarnStars;
                    DisplayTutorialPanel(_textState.ToString());
                    HighlightTowers(false);
                    ClearWorldArrows();
                    GUITutorialHighlight.DisableHighlight(GUITutorialHighlight.States.HideHUDText);
                    
                    DeltaDNASystem.TutorialEvent.Send(this, "1.03");
                }
                else if (_textState == TextState.Battle1_EarnStars)
                {
                    // Player cards become visible only now, and just the LightTank card is
                    // highlighted, so the CardSelected case can take over.
                    _textState = TextState.Battle1_SelectLightTank;
                    DisplayTutorialOverlayPanel(_textState.ToString());

                    GUIBattleState.HidePlayerCards = false;
                    GUIBattleState.HideEnemyCards = true;

                    ClearWorldArrows();

                    SetGUIObjectState("BattleUI/BattleUI", "EnemyCardsVisible");

                    SetupCardHighlight("LightTank");

                    DeltaDNASystem.TutorialEvent.Send(this, "1.04");
                    DeltaDNASystem.TutorialEvent.Send(this, "1.05");
                }
                else if (_textState == TextState.Battle1_CPBarExplanation)
                {
                    // On leaving the CP bar explanation, lane arrows appear and time resumes at
                    // multiplier 1. Three triggers are queued: "AIEnable" after 5, "CloseOverlay"
                    // after 6 and "DisableLaneArrows" after 10, all handled in this switch.
                    GUITutorialHighlight.DisableHighlight(GUITutorialHighlight.States.CPBarHighlight);
                    GUITutorialHighlight.EnableHighlight(GUITutorialHighlight.States.LaneArrows);

                    ScheduleTriggerCallback(5, "AIEnable");

                    GameSimulation.Instance.SetTimeMultiplier(1f);
                    _textState = TextState.Battle1_FinishTheFight;
                    DisplayTutorialOverlayPanel(_textState.ToString());

                    ScheduleTriggerCallback(6, "CloseOverlay");

                    DeltaDNASystem.TutorialEvent.Send(this, "1.08"); 

                    ScheduleTriggerCallback(10, "DisableLaneArrows");
                }
                else if (_textState == TextState.EndOfBattleDefeat)
                {
                    // After a loss, dismissing the character starts a new match through
                    // matchmaking without completing or resetting this tutorial, so
                    // "BattleUIVisible" restarts the steps.
                    GameState.Switch<GameState_MatchMaking>();
                    LocalAI.Enabled = false;
                    SetGUIObjectState("HomeStateController", "MatchmakingTraining");
                    Singleton<MatchMakingManager>.Instance.JoinGame(null, BattleRoom.GameType.SinglePlayerRanked);
                }
                
                break;

            case "DelayEndOfBattleUIOpen":
            // Any GUI state other than "LocalPlayerWins" is treated as a defeat. TryAgain is
            // cleared first so an earlier defeat's prompt does not stay on.
            string battleState = GetGUIState("BattleState", "BattleState");
            GUITutorialHighlight.DisableHighlight(GUITutorialHighlight.States.TryAgain);

                if (battleState == "LocalPlayerWins")
                {
                    // Completion is reached only through a win; a defeat leaves the tutorial
                    // running for the retry.
                    Complete();

                    if (GUIRootScaler.Instance.orientation == GUIRootScaler.Orientation.Portrait)
                    {
                        GUITutorialHighlight.EnableHighlight(GUITutorialHighlight.States.TutorialOverlayCharacter);
                    }

                    ClearWorldArrows();

                    _textState = TextState.Battle1_EndOfBattle;
                    DisplayTutorialOverlayPanel(_textState.ToString());

                    GUITutorialHighlight.EnableHighlight(GUITutorialHighlight.States.ControlBannerHome);
                    DeltaDNASystem.TutorialEvent.Send(this, "1.09");
                }
                else
                {
                    // Also sets the battle result screen to its "TryAgain" state; the next
                    // dismissal of the character is then handled by the EndOfBattleDefeat branch
                    // above.
                    _textState = TextState.EndOfBattleDefeat;
                    DisplayTutorialOverlayPanel(_textState.ToString());
                    GUITutorialHighlight.EnableHighlight(GUITutorialHighlight.States.TryAgain);
                    SetGUIObjectState("BattleResult/TutorialState", "TryAgain");
                    DeltaDNASystem.TutorialEvent.Send(this, "1.081");
                }
                break;

            case "CloseOverlay":
                GUIHelper.SetUIVisible("TutorialCharacterOverlay", false);
                break;

            case "DisplayCPBarExplanation":
                // A time multiplier of 0 pauses the simulation during the explanation; it is set
                // back to 1 only when the character is dismissed in the CPBarExplanation step.
                GameSimulation.Instance.SetTimeMultiplier(0f);
                _textState = TextState.Battle1_CPBarExplanation;
                DisplayTutorialPanel(_textState.ToString());
                if (GUIRootScaler.Instance.orientation == GUIRootScaler.Orientation.Portrait)
                {
                    GUITutorialHighlight.EnableHighlight(GUITutorialHighlight.States.TutorialCharacterRaisedBubble);
                }
                GUITutorialHighlight.EnableHighlight(GUITutorialHighlight.States.CPBarHighlight);

                DeltaDNASystem.TutorialEvent.Send(this, "1.07");
                break;

            // Reached 10 after the explanation ends; it also lifts HideCPBarFullFlash, which has
            // been on since the battle UI appeared.
            case "DisableLaneArrows":
                GUITutorialHighlight.DisableHighlight(GUITutorialHighlight.States.LaneArrows);
                GUITutorialHighlight.DisableHighlight(GUITutorialHighlight.States.HideCPBarFullFlash);
                break;
        }
    }

    protected override void OnComplete()
    {
        Cleanup();
    }

    protected override void OnReset()
    {
        Cleanup();
    }

    /// <summary>
    /// Shared by completion and reset. It restores every global setting OnStarted changes and
    /// switches off each highlight state this tutorial turns on.
    /// </summary>
    private void Cleanup()
    {
        GUIHelper.SetUIVisible("TutorialIntroduction", false);
        GUIHelper.SetUIVisible("TutorialCharacter", false);
        GUIHelper.SetUIVisible("TutorialCharacterOverlay", false);
        HighlightTowers(false);

        BattleRoom.LocalPlayerCardIndices = null;
        // Re-enabled unconditionally, since OnStarted and the "BattleUIVisible" case both turn the
        // AI off.
        LocalAI.Enabled = true;
        LocalAI.ForcedAI = null;
        BattleState.BattleTimerDisabled = false;

        GUIBattleState.HidePlayerCards = false;
        GUIBattleState.HideEnemyCards = false;

        CrateManager.ForcedCrateReward = null;

        ClearWorldArrows();

        GUITutorialHighlight.DisableHighlight(GUITutorialHighlight.States.LaneArrows);
        GUITutorialHighlight.DisableHighlight(GUITutorialHighlight.States.HideCPBarFullFlash);
        GUITutorialHighlight.DisableHighlight(GUITutorialHighlight.States.HideHUDText);

        GUITutorialHighlight.DisableHighlight(GUITutorialHighlight.States.TryAgain);
        GUITutorialHighlight.DisableHighlight(GUITutorialHighlight.States.ControlBannerHome);
        GUITutorialHighlight.DisableHighlight(GUITutorialHighlight.States.CPBarHighlight);

        GUITutorialHighlight.DisableHighlight(GUITutorialHighlight.States.TutorialOverlayCharacter);
        GUITutorialHighlight.DisableHighlight(GUITutorialHighlight.States.HideEndOfBattleContinuePrompt);
        GUITutorialHighlight.DisableHighlight(GUITutorialHighlight.States.TutorialCharacterRaisedBubble);
    }

    /// <summary>
    /// Toggles the tutorial highlight on every entity GetEnemies returns for the local side. It
    /// does nothing when there is no current game or world, so Cleanup can call it outside a
    /// battle.
    /// </summary>
    private void HighlightTowers(bool highlighted)
    {
        BattleRoom room = Singleton<BattleManager>.Instance.CurrentGame;

        if (room != null && room.World != null)
        {
            List<Entity> enemyEnts = room.World.GetEnemies(room.LocalPlayerSide);

            for (int i = 0; i < enemyEnts.Count; ++i)
            {
                enemyEnts[i].Model.AnimationState.SetTutorialHighlight(highlighted);
            }
        }
    }

    /// <summary>
    /// Maps hand slots to deck indices: slot 0 Riflemen, 1 LightTank, 2 Rocket, 3 MachinegunNest. A
    /// deck of Rocket, Riflemen, MachinegunNest, LightTank yields {1, 3, 0, 2}. An id missing from
    /// the deck leaves its slot at 0, the first deck card, and a duplicate id keeps the last index
    /// found.
    /// </summary>
    private int[] GetStartingCardOrder()
    {
        int[] startingHand = new int[4];

        Card[] cards = Singleton<PlayerManager>.Instance.DefaultPlayer.CurrentDeck.GetCards();
        for (int index = 0; index < cards.Length; ++index)
        {
            if (cards[index].Id == "Riflemen") startingHand[0] = index;
            else if (cards[index].Id == "LightTank") startingHand[1] = index;
            else if (cards[index].Id == "Rocket") startingHand[2] = index;
            else if (cards[index].Id == "MachinegunNest") startingHand[3] = index;
        }

        return startingHand;
    }
}
