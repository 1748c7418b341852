using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Serializable list of the texts one dialog owner holds, for the localization tool: one
/// DialogActorLocalizationHolder per dialog line (or per text group for the quiz, demo, epilogue,
/// gossip and save booth owners). From tags the kind of owner the texts came from. Placeholder
/// dialogs that were never written ("Ola ke ase papa", "Test Line 1") are left out.
/// </summary>
[System.Serializable]
public class DialogActorLocalizationHolderListBuilder {

    /// <summary>
    /// One value per dialog-owning class; the text tool also searches text for these names.
    /// </summary>
    public enum ComesFrom {
        DialogScript, NpcConversationScript, AngryMobManager, ArenaCageManager, ArenaFirstScript, BachaqueroManagerScr,
        BoosFirstEncounterDialog, BroBlowieManagerScr, ChilliNpcScr, DrinksBlowieScript, ElTerrybleSalseroScr,
        EndsHallwayIntroManagerScr, FactoryBigDoorCutsceneScr, FactoryLightsFailScr, FifthTutorialManagerScr,
        FirstTutorialManagerScr, FloodedTreeTalkPromptScr, FourthTutorialManagerScr, GraveyardRaceManagerScr,
        GrayKidFightManager, HandyMirrorCutSceneManager, HeroesDropManagerScr, IceStoneCutsceneManagerScr,
        KitchenDrinksMixScript, LosTerryblesBossScr, MainLabFirstSceneManager, MainLabSecondSceneManager,
        MrStitchesFightManagerScr, NeddleRoOmIntroManager, NightCutscenemanagerScr, NightFightManagerScr,
        PlayerDialogHolder, PuzzleFightManagerScr, PuzzlemamPuzzle1Script, SalsaMinigameDialogScr,
        SalserissimoManagerScr, SalseroFinalSceneManager, SalseroPuzzlemanScr, SecondTutorialManagerScr,
        ShieldIntroManagerScr, ShieldRaceManagerScr, ShieldSceneGangCutsceneManagerScr,
        ShieldSceneIntroCutsceneManagerScr, SideChilliNpcSCr, SixthTutorialManagerScr,
        SlingSceneCutsceneManagerScr, StitchesFinalFightManager, StitchesRoomManagerScr, TBurFightManager,
        TheChattersBossScr, TheEndsFightManagerScr, TheGlitchedTransitionScr, ThirdTutorialManagerScr,
        TimsReturningManagerScr, TreeHubEndCutsceneManager, TreeHubSceneManagerScr, TreeSwitchesEventManagerScr,
        VolcanoBillboardCutsceneScr, VonGregFightManager, YanijoNpcScr, QuizzScript, DemoProgScr, SpeechTalkingScr,
        EpilogueTextManagerScr, RandomGossipScript, SaveBoothDialogScript
    }

    [SerializeField]
    public ComesFrom From;
    [SerializeField]
    public List<DialogActorLocalizationHolder> Dialogs = new List<DialogActorLocalizationHolder>();

    public DialogActorLocalizationHolderListBuilder() {
        From = ComesFrom.DialogScript;
        Dialogs = new List<DialogActorLocalizationHolder>();
    }

    /// <summary>
    /// Built from a chunk of a text file: the owner kind is the longest ComesFrom name found in the
    /// chunk (DialogScript when none is), and the chunk makes one holder named after the object.
    /// </summary>
    public DialogActorLocalizationHolderListBuilder(string ObjectName, string TextChunk) {
        From = ComesFrom.DialogScript;
        int Longest = 0;
        foreach (ComesFrom Candidate in Enum.GetValues(typeof(ComesFrom))) {
            string CandidateName = Candidate.ToString();
            if (CandidateName.Length > Longest && TextChunk.Contains(CandidateName)) {
                From = Candidate;
                Longest = CandidateName.Length;
            }
        }

        Dialogs = new List<DialogActorLocalizationHolder>();
        DialogActorLocalizationHolder Holder = new DialogActorLocalizationHolder(TextChunk, From);
        Holder.Name = ObjectName;
        Dialogs.Add(Holder);
    }

    public DialogActorLocalizationHolderListBuilder(DialogScript Dialogger) {
        From = ComesFrom.DialogScript;
        Dialogs = new List<DialogActorLocalizationHolder>();
        AddDialogBuildersM(Dialogger.Dialogs);
    }

    public DialogActorLocalizationHolderListBuilder(NpcConversationScript Talker) {
        From = ComesFrom.NpcConversationScript;
        Dialogs = new List<DialogActorLocalizationHolder>();
        AddPrefChoosersM(Talker.DialogsArray);
    }

    public DialogActorLocalizationHolderListBuilder(ComesFrom FromScr, List<DialogPrefChooserScript> Choosers) {
        From = FromScr;
        Dialogs = new List<DialogActorLocalizationHolder>();
        AddPrefChoosersM(Choosers);
    }

    public DialogActorLocalizationHolderListBuilder(ComesFrom FromScr, List<DialogBuilder> Dialoggers) {
        From = FromScr;
        Dialogs = new List<DialogActorLocalizationHolder>();
        AddDialogBuildersM(Dialoggers);
    }

    public DialogActorLocalizationHolderListBuilder(GameObject FromObjt, QuizzManagerScr InputDialog) {
        From = ComesFrom.QuizzScript;
        Dialogs = new List<DialogActorLocalizationHolder>();
        Dialogs.Add(new DialogActorLocalizationHolder(FromObjt, InputDialog));
    }

    public DialogActorLocalizationHolderListBuilder(GameObject FromObjt, DemoProgScr InputDialog) {
        From = ComesFrom.DemoProgScr;
        Dialogs = new List<DialogActorLocalizationHolder>();
        Dialogs.Add(new DialogActorLocalizationHolder(FromObjt, InputDialog));
    }

    public DialogActorLocalizationHolderListBuilder(GameObject FromObjt, RandomGossipScript InputDialog) {
        From = ComesFrom.RandomGossipScript;
        Dialogs = new List<DialogActorLocalizationHolder>();
        Dialogs.Add(new DialogActorLocalizationHolder(FromObjt, InputDialog));
    }

    /// <summary>
    /// One holder per line group of every epilogue entry, in order.
    /// </summary>
    public DialogActorLocalizationHolderListBuilder(GameObject FromObjt, EpilogueTextManagerScr InputDialog) {
        From = ComesFrom.EpilogueTextManagerScr;
        Dialogs = new List<DialogActorLocalizationHolder>();
        for (int i = 0; i < InputDialog.TextBuilder.Count; i++) {
            for (int j = 0; j < InputDialog.TextBuilder[i].Liners.Count; j++) {
                Dialogs.Add(new DialogActorLocalizationHolder(FromObjt, InputDialog.TextBuilder[i].Liners[j]));
            }
        }
    }

    /// <summary>
    /// One holder per line pair of the booth: paying, successful, failed and regretted (types 0 to
    /// 3). A pair still holding the base billboard text is built empty by the holder.
    /// </summary>
    public DialogActorLocalizationHolderListBuilder(GameObject FromObjt, SaveBoothDialogManager InputDialog) {
        From = ComesFrom.SaveBoothDialogScript;
        Dialogs = new List<DialogActorLocalizationHolder>();
        for (int Type = 0; Type < 4; Type++) {
            Dialogs.Add(new DialogActorLocalizationHolder(FromObjt, InputDialog, Type));
        }
    }

    /// <summary>
    /// True when the list holds a placeholder dialog, that is a line still reading "Ola ke ase
    /// papa" or "Test Line 1"; such a list is a base dialog and is not for translation.
    /// </summary>
    public bool CheckIfNotBaseDialogM(List<DialogBuilder> Dialoggers) {
        bool Returner = false;
        for (int i = 0; i < Dialoggers.Count; i++) {
            if (IsBaseLineM(Dialoggers[i].Line1) || IsBaseLineM(Dialoggers[i].Line2) || IsBaseLineM(Dialoggers[i].Line3)) {
                Returner = true;
                break;
            }
        }
        return Returner;
    }

    private bool IsBaseLineM(string Line) {
        return Line != null && (Line.Contains("Ola ke ase papa") || Line.Contains("Test Line 1"));
    }

    private void AddPrefChoosersM(List<DialogPrefChooserScript> Choosers) {
        for (int i = 0; i < Choosers.Count; i++) {
            AddDialogBuildersM(Choosers[i].Dialogs);
        }
    }

    private void AddDialogBuildersM(List<DialogBuilder> Dialoggers) {
        if (Dialoggers.Count > 0 && !CheckIfNotBaseDialogM(Dialoggers)) {
            for (int i = 0; i < Dialoggers.Count; i++) {
                Dialogs.Add(new DialogActorLocalizationHolder(Dialoggers[i]));
            }
        }
    }
}
