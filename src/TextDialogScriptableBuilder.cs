/*
 * Holds the localized dialog for one object in one scene: a language tag, a scene name, a numeric
 * instance number and a list of dialog holder lists, stored as a Unity asset. The list is filled
 * in one of two ways. The text constructors read lines off the front of a caller-owned string
 * passed by ref, so the caller sees the string shrink. They then find the instance number and
 * object name by scanning for digit and operator characters against other text. The GameObject
 * constructor probes the object for each known dialog-bearing component, adds one holder per list
 * found, and finally drops holders that ended up with no dialogs.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.UI;
using Object = System.Object;
using Random = UnityEngine.Random;

/// <summary>
/// CreateAssetMenu adds an entry to the editor's Create menu, so instances can be made as assets
/// with the given default file name.
/// </summary>
[Serializable, CreateAssetMenu(fileName = "Base Text Holder", menuName = "Custom Objects/Localization Text Holder")]
public class TextDialogScriptableBuilder: ScriptableObject
{
    /// <summary>
    /// Language tag copied straight from the constructor argument; none of the code here checks or
    /// normalizes it.
    /// </summary>
    public string Language;

    /// <summary>
    /// Scene name, taken from the caller in the GameObject constructor or from the second line of
    /// the text block in the text constructors.
    /// </summary>
    public string SceneName;

    /// <summary>
    /// Instance number of the object within the scene. The text constructor parses it from the
    /// digits found just before the object name; the GameObject constructor takes it as given.
    /// </summary>
    public int SceneObjectInstance;

    /// <summary>
    /// One entry per dialog source found on the object or counted in the text. The GameObject
    /// constructor removes entries whose Dialogs list is empty before returning.
    /// </summary>
    public List<DialogActorLocalizationHolderListBuilder> InstanceDialogs = new List<DialogActorLocalizationHolderListBuilder>();

    /// <summary>
    /// Consumes the first two lines of the caller's textLot through ref and sends the remaining
    /// text to the log. textLot must contain at least two line breaks, or Substring with IndexOf's
    /// -1 throws ArgumentOutOfRangeException.
    /// </summary>
    public TextDialogScriptableBuilder(string Languager, ref string Scener, ref string textLot, int Add)
    {
        Language = Languager;
        var a = textLot.Substring(0, textLot.IndexOf("\n"));
        
        // Removes the first line together with its line break (IndexOf + 1), so the scene name
        // line now starts at index 0.
        textLot = textLot.Remove(0, textLot.IndexOf("\n")+1);
        // Reads the scene name line and writes it back through the Scener ref, so the caller gets
        // the parsed name as well.
        Scener = textLot.Substring(0, textLot.IndexOf("\n"));
        SceneName = Scener;
        // Removes the scene name line, leaving textLot positioned at the third line for the
        // caller.
        textLot = textLot.Remove(0, textLot.IndexOf("\n")+1);
        Debug.Log(textLot);
    }
    /// <summary>
    /// Parses one object's block from the front of textLot. The block's layout is: a first line,
    /// the scene line, then the instance number and object name. The first two lines are removed
    /// from the caller's string through ref. The instance number and name are located with
    /// IndexGettersM. A dialog count is then taken from the text chunk, and that many holder lists
    /// are added.
    /// </summary>
    public TextDialogScriptableBuilder(string Languager, ref string Scener, ref string textLot)
    {
        Language = Languager;
        var a = textLot.Substring(0, textLot.IndexOf("\n"));
        
        textLot = textLot.Remove(0, textLot.IndexOf("\n") + 1);
        // Scene name is the second line. The ref write hands it back to the caller, just as in the
        // other text constructor.
        Scener = textLot.Substring(0, textLot.IndexOf("\n"));
        SceneName = Scener;
        // Unlike the other text constructor, this cuts the line break plus the three characters
        // after it (IndexOf + 4). Every index computed below is therefore relative to the text
        // starting three characters into the third line.
        textLot = textLot.Remove(0, textLot.IndexOf("\n") + 4);
        // All four indices start at 0 and are filled by IndexGettersM. Any index it never reaches
        // stays 0, and that drives the edge cases below.
        int StartID = 0;
        int EndID = 0;
        int StartFrom = 0;
        int EndFrom = 0;
        
        // Sets StartFrom/EndFrom to the bounds of the first non-numeric line, and StartID/EndID to
        // the bounds of the run of digits and operators just before it.
        IndexGettersM(textLot, ref StartID, ref EndID, ref StartFrom, ref EndFrom);

        // Example: for text "\n\n45\nBob\n", StartID = 1 and EndID = 4, so this takes "\n45". If
        // StartFrom came back 0, both IDs stay 0 and the string is empty.
        string ObjectInstance = textLot.Substring(StartID, EndID - StartID);
        
        // Int32.Parse, with its default style, accepts the leading line break that the ID slice
        // can include, so "\n45" gives 45. An empty or operator-only slice throws FormatException.
        SceneObjectInstance = Int32.Parse(ObjectInstance);
        // Object name runs from the first text character up to the next line break, e.g. "Bob" at
        // indices 5 to 8 in the example above.
        string ObjectName = textLot.Substring(StartFrom, EndFrom - StartFrom);
        int ChunEnderIndex = 0;
        // EndFrom is passed as the start point, so the chunk search begins right after the object
        // name line.
        string TextChunk = RetrieveTextChunkThatBelongsToInstanceM(textLot, EndFrom, ref ChunEnderIndex);
        
        // Replaces the list from the field initializer, so this constructor's result holds only
        // the dialogs added below.
        InstanceDialogs = new List<DialogActorLocalizationHolderListBuilder>();

        PlayerTrackingFunctions DialogAmountPred = new PlayerTrackingFunctions();

        // PlayerTrackingFunctions' counter supplies how many dialogs the chunk holds, using the
        // triple and single line-break separators as arguments. Its exact counting rule lives in
        // that class.
        int DialogAmount = DialogAmountPred.StringIncidencesCounterM(TextChunk, "\n\n\n", "\n", false);

        // Adds one holder list per counted dialog, all built from the same object name and text chunk.
        for (int i = 0; i < DialogAmount; i++)
        {
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(ObjectName, TextChunk));
        }
        
    }

    /// <summary>
    /// Returns the text chunk for the object whose name ends at StartIndexer. ChunEnderIndex is
    /// passed by ref for the chunk's end position.
    /// </summary>
    private string RetrieveTextChunkThatBelongsToInstanceM(string BaseTextBulk, int StartIndexer, ref int ChunEnderIndex)
    {
        PlayerTrackingFunctions CounterTool = new PlayerTrackingFunctions();
        
        StartIndexer++;
        StartIndexer++;
        string TextChunk = "";
        string TextBulkSegment = BaseTextBulk.Substring(StartIndexer);
        int PredCompiler = 0;
        // Loops over indices 0 to 13, which are exactly the cases SpecialCharsGetterM maps,
        // covering the operator signs - + / * and the ten digits. It sums the counter's result for
        // each of them.
        for (int i = 0; i < 14; i++)
        {
            PredCompiler += CounterTool.StringIncidencesCounterM(TextBulkSegment, "\n\n\n", SpecialCharsGetterM(i), true);
        }

        
        
        for (int i = 0; i < PredCompiler; i++)
        {
            
        }
        
        return TextChunk;
    }
    /// <summary>
    /// Locates two spans in CurrentText and returns them through ref. StartFrom/EndFrom bound the
    /// first run of ordinary text up to its line break. StartID/EndID bound the run of digits and
    /// operators that ends just before that text. All four are set only when found, so the callers'
    /// zero defaults remain otherwise.
    /// </summary>
    private void IndexGettersM(string CurrentText, ref int StartID, ref int EndID, ref int StartFrom, ref int EndFrom)
    {
        var varsStart = false;
        // Forward scan for the first character that is neither a digit, an operator sign nor a
        // line break. If none exists, StartFrom stays at its incoming value.
        for (int i = 0; i < CurrentText.Length; i++)
        {

            if (CheckIfTextM(CurrentText.ToCharArray()[i].ToString()))
            {
                
                StartFrom = i;
                break;
            }

            
        }

        // From the start of the name, find the next line break. If the name line has no trailing
        // line break, EndFrom keeps its incoming value, and the name Substring in the constructor
        // can get a negative length.
        for (int i = StartFrom; i < CurrentText.Length; i++)
        {
            if (CurrentText.ToCharArray()[i].ToString() == "\n")
            {
                EndFrom = i;
                break;
            }
        }
        varsStart = false;
        // Walks backwards from StartFrom - 1 down to index 0 in two phases, switched by varsStart.
        // The first phase skips line breaks and other non-numeric characters until it meets a
        // digit or operator, which marks the end of the ID. The second phase keeps going until a
        // non-numeric character or the start of the string. When StartFrom is 0 the loop never
        // runs and both IDs stay 0.
        for (int i = 1; i <= StartFrom; i++)
        {
            bool bas = false;
            
            if (!varsStart)
            {
                if (CheckIfText2M(CurrentText.ToCharArray()[StartFrom - i].ToString()))
                {
                    // EndID is one past the last numeric character found. Example: StartFrom = 5
                    // and a digit at index 3 (i = 2) give EndID = 5 - 1 = 4, an exclusive end for
                    // Substring.
                    EndID = StartFrom - (i - 1);
                    varsStart = true;
                }
            }
            else
            {
                // Reaching index 0 fixes StartID at 0 and ends the loop after this pass. Example:
                // "12\nName" gives StartFrom = 3, EndID = 2, StartID = 0, so the ID slice is "12".
                if (StartFrom - i <= 0)
                {
                    StartID = 0;
                    bas = true;

                }

                // Checked after the index-0 case. If index 0 is itself non-numeric, both branches
                // agree on 0.
                if (!CheckIfText2M(CurrentText.ToCharArray()[StartFrom - i].ToString()))
                {
                    // StartID points at the non-numeric character itself, not one past it, so the
                    // slice includes it. Example: "\n\n45\nBob\n" stops at index 1 and slices
                    // "\n45", which the parser accepts as whitespace plus digits.
                    StartID = StartFrom - i;
                    bas = true;

                }
            }

            // bas is set only in the second phase, so the loop keeps going past the first digit
            // and stops only at the start of the ID run.
            if (bas)
            {
                break;
            }
            
        }
    }

    /// <summary>
    /// True for any one-character string outside the set of operator signs - + / *, the digits 0 to
    /// 9 and the line break. IndexGettersM uses it to find where the object name starts.
    /// </summary>
    private bool CheckIfTextM(string CheckString)
    {
        var StringImpuls = false;
        
        // The line break is part of this exclusion list but not of CheckIfText2M's set. A line
        // break therefore counts as neither text nor numeric, and both scans step over it.
        if (CheckString != "-" && CheckString != "+" && CheckString != "/" &&
            CheckString != "*" && CheckString != "1" && CheckString != "2" &&
            CheckString != "3" && CheckString != "4" && CheckString != "5" &&
            CheckString != "6" && CheckString != "7" && CheckString != "8" &&
            CheckString != "9" && CheckString != "\n" && CheckString != "0")
        {
            StringImpuls = true;

        }

        return StringImpuls;
    }
    /// <summary>
    /// True only for the four operator signs and the ten digits, the same fourteen characters that
    /// SpecialCharsGetterM returns. The backward scan in IndexGettersM uses it to bound the
    /// instance number.
    /// </summary>
    private bool CheckIfText2M(string CheckString)
    {
        var StringImpuls = false;
        
        if (CheckString == "-" || CheckString == "+" || CheckString == "/" ||
            CheckString == "*" || CheckString == "1" || CheckString == "2" ||
            CheckString == "3" || CheckString == "4" || CheckString == "5" ||
            CheckString == "6" || CheckString == "7" || CheckString == "8" ||
            CheckString == "9" || CheckString == "0")
        {
            StringImpuls = true;

        }

        return StringImpuls;
    }

    /// <summary>
    /// Maps an index from 0 to 13 to one of the fourteen numeric or operator characters, in the
    /// order that the loop in RetrieveTextChunkThatBelongsToInstanceM walks them. Any other index
    /// falls through the switch and returns an empty string.
    /// </summary>
    private string SpecialCharsGetterM(int RetrieveIndex)
    {
        string returner = "";
        switch (RetrieveIndex)
        {
           case 0:
               returner = "-";
               break;

           case 1:
               returner = "+";
               break;

           case 2:
               returner = "/";
               break;

           case 3:
               returner = "*";
               break;
            
           case 4:
               returner = "1";
               break;
            
           case 5:
               returner = "2";
               break;
           
           case 6:
               returner = "3";
               break;
           
           case 7:
               returner = "4";
               break;
           
           case 8:
               returner = "5";
               break;
           
           case 9:
               returner = "6";
               break;
           
           case 10:
               returner = "7";
               break;
           
           case 11:
               returner = "8";
               break;
           
           case 12:
               returner = "9";
               break;
           
           case 13:
               returner = "0";
               break;
            
        }

        return returner;
    }

    
    /// <summary>
    /// Parameterless form that leaves every field empty or zero with a fresh list. Unity's own
    /// instance creation and serialization can use it.
    /// </summary>
    public TextDialogScriptableBuilder()
    {
        Language = "";
        SceneName = "";
        SceneObjectInstance = 0;
        InstanceDialogs = new List<DialogActorLocalizationHolderListBuilder>();
        
    }

    /// <summary>
    /// Builds the dialog list by querying BuildFromObjt for each supported component type. Every
    /// check is independent, so an object with several of these components gets one holder per
    /// component, in the order the checks appear. Holders that come back with no dialogs are
    /// removed at the end. BuildFromObjt must be non-null, because every check calls GetComponent
    /// on it.
    /// </summary>
    public TextDialogScriptableBuilder(string BuildLanguage, string CurrentScene, int ObjectInstance, GameObject BuildFromObjt)
    {
        Language = BuildLanguage;
        SceneName = CurrentScene;
        SceneObjectInstance = ObjectInstance;
        InstanceDialogs = new List<DialogActorLocalizationHolderListBuilder>();
        // GetComponent returns null when the component is absent, and Unity's object-to-bool
        // conversion makes that false. So each block runs only when the component is present.
        if (BuildFromObjt.GetComponent<DialogScript>())
        {
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(BuildFromObjt.GetComponent<DialogScript>()));
        }

        // Dialog components and NPC conversation components use their own holder constructor
        // overloads, which take the component directly rather than a source tag and a list.
        if (BuildFromObjt.GetComponent<NpcConversationScript>())
        {
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(BuildFromObjt.GetComponent<NpcConversationScript>()));
        }
        
        // Source tag passed to the list-based holder constructor. Each matching branch overwrites
        // it just before use, so the DialogScript default is never what those branches pass.
        DialogActorLocalizationHolderListBuilder.ComesFrom
                me = DialogActorLocalizationHolderListBuilder.ComesFrom.DialogScript;

        // Reassigned in each branch to the component's own dialog list, then handed to the holder
        // constructor.
        List<DialogPrefChooserScript>
                HoldList = new List<DialogPrefChooserScript>();
        
        if (BuildFromObjt.GetComponent<AngryMobManager>())
        {
            me = DialogActorLocalizationHolderListBuilder.ComesFrom.AngryMobManager;
            HoldList = BuildFromObjt.GetComponent<AngryMobManager>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(me, HoldList));
        }
        if (BuildFromObjt.GetComponent<ArenaCageManager>())
        {
            me = DialogActorLocalizationHolderListBuilder.ComesFrom.ArenaCageManager;
            HoldList = BuildFromObjt.GetComponent<ArenaCageManager>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(me, HoldList));
        }
        if (BuildFromObjt.GetComponent<ArenaFirstScript>())
        {
            me = DialogActorLocalizationHolderListBuilder.ComesFrom.ArenaFirstScript;
            HoldList = BuildFromObjt.GetComponent<ArenaFirstScript>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(me, HoldList));
        }
        if (BuildFromObjt.GetComponent<BachaqueroManagerScr>())
        {
            me = DialogActorLocalizationHolderListBuilder.ComesFrom.BachaqueroManagerScr;
            HoldList = BuildFromObjt.GetComponent<BachaqueroManagerScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(me, HoldList));
        }
        // This component exposes its dialogs under DialogsArray rather than Dialogs, but it still
        // feeds the same list-based overload.
        if (BuildFromObjt.GetComponent<BoosFirstEncounterDialog>())
        {
            me = DialogActorLocalizationHolderListBuilder.ComesFrom.BoosFirstEncounterDialog;
            HoldList = BuildFromObjt.GetComponent<BoosFirstEncounterDialog>().DialogsArray;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(me, HoldList));
        }
        if (BuildFromObjt.GetComponent<BroBlowieManagerScr>())
        {
            me = DialogActorLocalizationHolderListBuilder.ComesFrom.BroBlowieManagerScr;
            HoldList = BuildFromObjt.GetComponent<BroBlowieManagerScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(me, HoldList));
        }
        if (BuildFromObjt.GetComponent<ChilliNpcScr>())
        {
            me = DialogActorLocalizationHolderListBuilder.ComesFrom.ChilliNpcScr;
            HoldList = BuildFromObjt.GetComponent<ChilliNpcScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(me, HoldList));
        }
        if (BuildFromObjt.GetComponent<DrinksBlowieScript>())
        {
            me = DialogActorLocalizationHolderListBuilder.ComesFrom.DrinksBlowieScript;
            HoldList = BuildFromObjt.GetComponent<DrinksBlowieScript>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(me, HoldList));
        }
        if (BuildFromObjt.GetComponent<ElTerrybleSalseroScr>())
        {
            me = DialogActorLocalizationHolderListBuilder.ComesFrom.ElTerrybleSalseroScr;
            HoldList = BuildFromObjt.GetComponent<ElTerrybleSalseroScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(me, HoldList));
        }
        if (BuildFromObjt.GetComponent<EndsHallwayIntroManagerScr>())
        {
            me = DialogActorLocalizationHolderListBuilder.ComesFrom.EndsHallwayIntroManagerScr;
            HoldList = BuildFromObjt.GetComponent<EndsHallwayIntroManagerScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(me, HoldList));
        }
        if (BuildFromObjt.GetComponent<FactoryBigDoorCutsceneScr>())
        {
            me = DialogActorLocalizationHolderListBuilder.ComesFrom.FactoryBigDoorCutsceneScr;
            HoldList = BuildFromObjt.GetComponent<FactoryBigDoorCutsceneScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(me, HoldList));
        }
        if (BuildFromObjt.GetComponent<FactoryFirstDoorCutsceneManager>())
        {
            me = DialogActorLocalizationHolderListBuilder.ComesFrom.FactoryBigDoorCutsceneScr;
            HoldList = BuildFromObjt.GetComponent<FactoryFirstDoorCutsceneManager>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(me, HoldList));
        }
        if (BuildFromObjt.GetComponent<FactoryLightsFailScr>())
        {
            me = DialogActorLocalizationHolderListBuilder.ComesFrom.FactoryLightsFailScr;
            HoldList = BuildFromObjt.GetComponent<FactoryLightsFailScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(me, HoldList));
        }
        if (BuildFromObjt.GetComponent<FifthTutorialManagerScr>())
        {
            me = DialogActorLocalizationHolderListBuilder.ComesFrom.FifthTutorialManagerScr;
            HoldList = BuildFromObjt.GetComponent<FifthTutorialManagerScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(me, HoldList));
        }
        if (BuildFromObjt.GetComponent<FirstTutorialManagerScr>())
        {
            me = DialogActorLocalizationHolderListBuilder.ComesFrom.FirstTutorialManagerScr;
            HoldList = BuildFromObjt.GetComponent<FirstTutorialManagerScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(me, HoldList));
        }
        if (BuildFromObjt.GetComponent<FloodedTreeTalkPromptScr>())
        {
            me = DialogActorLocalizationHolderListBuilder.ComesFrom.FloodedTreeTalkPromptScr;
            HoldList = BuildFromObjt.GetComponent<FloodedTreeTalkPromptScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(me, HoldList));
        }
        if (BuildFromObjt.GetComponent<FourthTutorialManagerScr>())
        {
            me = DialogActorLocalizationHolderListBuilder.ComesFrom.FourthTutorialManagerScr;
            HoldList = BuildFromObjt.GetComponent<FourthTutorialManagerScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(me, HoldList));
        }
        if (BuildFromObjt.GetComponent<GraveyardRaceManagerScr>())
        {
            me = DialogActorLocalizationHolderListBuilder.ComesFrom.GraveyardRaceManagerScr;
            HoldList = BuildFromObjt.GetComponent<GraveyardRaceManagerScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(me, HoldList));
        }
        if (BuildFromObjt.GetComponent<GrayKidFightManager>())
        {
            me = DialogActorLocalizationHolderListBuilder.ComesFrom.GrayKidFightManager;
            HoldList = BuildFromObjt.GetComponent<GrayKidFightManager>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(me, HoldList));
        }
        if (BuildFromObjt.GetComponent<HandyMirrorCutSceneManager>())
        {
            me = DialogActorLocalizationHolderListBuilder.ComesFrom.HandyMirrorCutSceneManager;
            HoldList = BuildFromObjt.GetComponent<HandyMirrorCutSceneManager>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(me, HoldList));
        }
        if (BuildFromObjt.GetComponent<HeroesDropManagerScr>())
        {
            me = DialogActorLocalizationHolderListBuilder.ComesFrom.HeroesDropManagerScr;
            HoldList = BuildFromObjt.GetComponent<HeroesDropManagerScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(me, HoldList));
        }
        if (BuildFromObjt.GetComponent<IceStoneCutsceneManagerScr>())
        {
            me = DialogActorLocalizationHolderListBuilder.ComesFrom.IceStoneCutsceneManagerScr;
            HoldList = BuildFromObjt.GetComponent<IceStoneCutsceneManagerScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(me, HoldList));
        }
        if (BuildFromObjt.GetComponent<KitchenDrinksMixScript>())
        {
            me = DialogActorLocalizationHolderListBuilder.ComesFrom.KitchenDrinksMixScript;
            HoldList = BuildFromObjt.GetComponent<KitchenDrinksMixScript>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(me, HoldList));
        }
        if (BuildFromObjt.GetComponent<LosTerryblesBossScr>())
        {
            me = DialogActorLocalizationHolderListBuilder.ComesFrom.LosTerryblesBossScr;
            HoldList = BuildFromObjt.GetComponent<LosTerryblesBossScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(me, HoldList));
        }
        if (BuildFromObjt.GetComponent<MainLabFirstSceneManager>())
        {
            me = DialogActorLocalizationHolderListBuilder.ComesFrom.MainLabFirstSceneManager;
            HoldList = BuildFromObjt.GetComponent<MainLabFirstSceneManager>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(me, HoldList));
        }
        if (BuildFromObjt.GetComponent<MainLabSecondSceneManager>())
        {
            me = DialogActorLocalizationHolderListBuilder.ComesFrom.MainLabSecondSceneManager;
            HoldList = BuildFromObjt.GetComponent<MainLabSecondSceneManager>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(me, HoldList));
        }
        if (BuildFromObjt.GetComponent<MrStitchesFightManagerScr>())
        {
            me = DialogActorLocalizationHolderListBuilder.ComesFrom.MrStitchesFightManagerScr;
            HoldList = BuildFromObjt.GetComponent<MrStitchesFightManagerScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(me, HoldList));
        }
        // This component yields two holders under the same source tag, one from AminoDialogs and
        // then one from LordDialogs, in that order.
        if (BuildFromObjt.GetComponent<NeddleRoOmIntroManager>())
        {
            me = DialogActorLocalizationHolderListBuilder.ComesFrom.NeddleRoOmIntroManager;
            HoldList = BuildFromObjt.GetComponent<NeddleRoOmIntroManager>().AminoDialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(me, HoldList));
            HoldList = BuildFromObjt.GetComponent<NeddleRoOmIntroManager>().LordDialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(me, HoldList));
        }
        if (BuildFromObjt.GetComponent<NightCutscenemanagerScr>())
        {
            me = DialogActorLocalizationHolderListBuilder.ComesFrom.NightCutscenemanagerScr;
            HoldList = BuildFromObjt.GetComponent<NightCutscenemanagerScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(me, HoldList));
        }
        if (BuildFromObjt.GetComponent<NightFightManagerScr>())
        {
            me = DialogActorLocalizationHolderListBuilder.ComesFrom.NightFightManagerScr;
            HoldList = BuildFromObjt.GetComponent<NightFightManagerScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(me, HoldList));
        }
        // The tag used here is PlayerDialogHolder, not a name matching the component, and the list
        // comes from its Dialoggers field.
        if (BuildFromObjt.GetComponent<PlayerDialogSwitcher>())
        {
            me = DialogActorLocalizationHolderListBuilder.ComesFrom.PlayerDialogHolder;
            HoldList = BuildFromObjt.GetComponent<PlayerDialogSwitcher>().Dialoggers;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(me, HoldList));
        }
        if (BuildFromObjt.GetComponent<PuzzleFightManagerScr>())
        {
            me = DialogActorLocalizationHolderListBuilder.ComesFrom.PuzzleFightManagerScr;
            HoldList = BuildFromObjt.GetComponent<PuzzleFightManagerScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(me, HoldList));
        }
        if (BuildFromObjt.GetComponent<PuzzlemamPuzzle1Script>())
        {
            me = DialogActorLocalizationHolderListBuilder.ComesFrom.PuzzlemamPuzzle1Script;
            HoldList = BuildFromObjt.GetComponent<PuzzlemamPuzzle1Script>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(me, HoldList));
        }
        if (BuildFromObjt.GetComponent<SalsaMinigameDialogScr>())
        {
            // Like the other DialogsArray source above, it goes through the list-based overload.
            me = DialogActorLocalizationHolderListBuilder.ComesFrom.SalsaMinigameDialogScr;
            HoldList = BuildFromObjt.GetComponent<SalsaMinigameDialogScr>().DialogsArray;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(me, HoldList));
        }
        if (BuildFromObjt.GetComponent<SalserissimoManagerScr>())
        {
            me = DialogActorLocalizationHolderListBuilder.ComesFrom.SalserissimoManagerScr;
            HoldList = BuildFromObjt.GetComponent<SalserissimoManagerScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(me, HoldList));
        }
        if (BuildFromObjt.GetComponent<SalseroFinalSceneManager>())
        {
            me = DialogActorLocalizationHolderListBuilder.ComesFrom.SalseroFinalSceneManager;
            HoldList = BuildFromObjt.GetComponent<SalseroFinalSceneManager>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(me, HoldList));
        }
        if (BuildFromObjt.GetComponent<SalseroPuzzlemanScr>())
        {
            me = DialogActorLocalizationHolderListBuilder.ComesFrom.SalseroPuzzlemanScr;
            HoldList = BuildFromObjt.GetComponent<SalseroPuzzlemanScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(me, HoldList));
        }
        if (BuildFromObjt.GetComponent<SecondTutorialManagerScr>())
        {
            me = DialogActorLocalizationHolderListBuilder.ComesFrom.SecondTutorialManagerScr;
            HoldList = BuildFromObjt.GetComponent<SecondTutorialManagerScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(me, HoldList));
        }
        if (BuildFromObjt.GetComponent<ShieldIntroManagerScr>())
        {
            me = DialogActorLocalizationHolderListBuilder.ComesFrom.ShieldIntroManagerScr;
            HoldList = BuildFromObjt.GetComponent<ShieldIntroManagerScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(me, HoldList));
        }
        if (BuildFromObjt.GetComponent<ShieldRaceManagerScr>())
        {
            me = DialogActorLocalizationHolderListBuilder.ComesFrom.ShieldRaceManagerScr;
            HoldList = BuildFromObjt.GetComponent<ShieldRaceManagerScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(me, HoldList));
        }
        if (BuildFromObjt.GetComponent<ShieldSceneGangCutsceneManagerScr>())
        {
            me = DialogActorLocalizationHolderListBuilder.ComesFrom.ShieldSceneGangCutsceneManagerScr;
            HoldList = BuildFromObjt.GetComponent<ShieldSceneGangCutsceneManagerScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(me, HoldList));
        }
        if (BuildFromObjt.GetComponent<ShieldSceneIntroCutsceneManagerScr>())
        {
            me = DialogActorLocalizationHolderListBuilder.ComesFrom.ShieldSceneIntroCutsceneManagerScr;
            HoldList = BuildFromObjt.GetComponent<ShieldSceneIntroCutsceneManagerScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(me, HoldList));
        }
        if (BuildFromObjt.GetComponent<SideChilliNpcSCr>())
        {
            me = DialogActorLocalizationHolderListBuilder.ComesFrom.SideChilliNpcSCr;
            HoldList = BuildFromObjt.GetComponent<SideChilliNpcSCr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(me, HoldList));
        }
        if (BuildFromObjt.GetComponent<SixthTutorialManagerScr>())
        {
            me = DialogActorLocalizationHolderListBuilder.ComesFrom.SixthTutorialManagerScr;
            HoldList = BuildFromObjt.GetComponent<SixthTutorialManagerScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(me, HoldList));
        }
        if (BuildFromObjt.GetComponent<SlingSceneCutsceneManagerScr>())
        {
            me = DialogActorLocalizationHolderListBuilder.ComesFrom.SlingSceneCutsceneManagerScr;
            HoldList = BuildFromObjt.GetComponent<SlingSceneCutsceneManagerScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(me, HoldList));
        }
        if (BuildFromObjt.GetComponent<StitchesFinalFightManager>())
        {
            me = DialogActorLocalizationHolderListBuilder.ComesFrom.StitchesFinalFightManager;
            HoldList = BuildFromObjt.GetComponent<StitchesFinalFightManager>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(me, HoldList));
        }
        if (BuildFromObjt.GetComponent<StitchesRoomManagerScr>())
        {
            me = DialogActorLocalizationHolderListBuilder.ComesFrom.StitchesRoomManagerScr;
            HoldList = BuildFromObjt.GetComponent<StitchesRoomManagerScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(me, HoldList));
        }
        if (BuildFromObjt.GetComponent<TBurFightManager>())
        {
            me = DialogActorLocalizationHolderListBuilder.ComesFrom.TBurFightManager;
            HoldList = BuildFromObjt.GetComponent<TBurFightManager>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(me, HoldList));
        }
        if (BuildFromObjt.GetComponent<TheChattersBossScr>())
        {
            me = DialogActorLocalizationHolderListBuilder.ComesFrom.TheChattersBossScr;
            HoldList = BuildFromObjt.GetComponent<TheChattersBossScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(me, HoldList));
        }
        if (BuildFromObjt.GetComponent<TheEndsFightManagerScr>())
        {
            me = DialogActorLocalizationHolderListBuilder.ComesFrom.TheEndsFightManagerScr;
            HoldList = BuildFromObjt.GetComponent<TheEndsFightManagerScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(me, HoldList));
        }
        if (BuildFromObjt.GetComponent<TheGlitchedTransitionScr>())
        {
            me = DialogActorLocalizationHolderListBuilder.ComesFrom.TheGlitchedTransitionScr;
            HoldList = BuildFromObjt.GetComponent<TheGlitchedTransitionScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(me, HoldList));
        }
        if (BuildFromObjt.GetComponent<ThirdTutorialManagerScr>())
        {
            me = DialogActorLocalizationHolderListBuilder.ComesFrom.ThirdTutorialManagerScr;
            HoldList = BuildFromObjt.GetComponent<ThirdTutorialManagerScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(me, HoldList));
        }
        // This component exposes a single dialog, AfterTimDialog, rather than a list. It is
        // wrapped in a new one-element list so the same list-based overload can be used.
        if (BuildFromObjt.GetComponent<TimsReturningManagerScr>())
        {
            me = DialogActorLocalizationHolderListBuilder.ComesFrom.TimsReturningManagerScr;
            // A new list is created here instead of adding to HoldList, because HoldList may still
            // point at a list from an earlier branch.
            HoldList = new List<DialogPrefChooserScript>();
            HoldList.Add(BuildFromObjt.GetComponent<TimsReturningManagerScr>().AfterTimDialog);
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(me, HoldList));
        }
        if (BuildFromObjt.GetComponent<TreeHubEndCutsceneManager>())
        {
            me = DialogActorLocalizationHolderListBuilder.ComesFrom.TreeHubEndCutsceneManager;
            HoldList = BuildFromObjt.GetComponent<TreeHubEndCutsceneManager>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(me, HoldList));
        }
        if (BuildFromObjt.GetComponent<TreeHubSceneManagerScr>())
        {
            me = DialogActorLocalizationHolderListBuilder.ComesFrom.TreeHubSceneManagerScr;
            HoldList = BuildFromObjt.GetComponent<TreeHubSceneManagerScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(me, HoldList));
        }
        if (BuildFromObjt.GetComponent<TreeSwitchesEventManagerScr>())
        {
            me = DialogActorLocalizationHolderListBuilder.ComesFrom.TreeSwitchesEventManagerScr;
            HoldList = BuildFromObjt.GetComponent<TreeSwitchesEventManagerScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(me, HoldList));
        }
        if (BuildFromObjt.GetComponent<VolcanoBillboardCutsceneScr>())
        {
            me = DialogActorLocalizationHolderListBuilder.ComesFrom.VolcanoBillboardCutsceneScr;
            HoldList = BuildFromObjt.GetComponent<VolcanoBillboardCutsceneScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(me, HoldList));
        }
        if (BuildFromObjt.GetComponent<VonGregFightManager>())
        {
            me = DialogActorLocalizationHolderListBuilder.ComesFrom.VonGregFightManager;
            HoldList = BuildFromObjt.GetComponent<VonGregFightManager>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(me, HoldList));
        }
        if (BuildFromObjt.GetComponent<YanijoNpcScr>())
        {
            me = DialogActorLocalizationHolderListBuilder.ComesFrom.YanijoNpcScr;
            HoldList = BuildFromObjt.GetComponent<YanijoNpcScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(me, HoldList));
        }

        // The quiz, demo, epilogue, gossip and save-booth components use overloads that take both
        // the GameObject and the component, so the holder reads what it needs from them itself.
        if (BuildFromObjt.GetComponent<QuizzManagerScr>())
        {
            me = DialogActorLocalizationHolderListBuilder.ComesFrom.QuizzScript;
            InstanceDialogs.Add(
                new DialogActorLocalizationHolderListBuilder(BuildFromObjt, BuildFromObjt.GetComponent<QuizzManagerScr>()));
        }

        if (BuildFromObjt.GetComponent<DemoProgScr>())
        {
            me = DialogActorLocalizationHolderListBuilder.ComesFrom.DemoProgScr;
            InstanceDialogs.Add(
                new DialogActorLocalizationHolderListBuilder(BuildFromObjt, BuildFromObjt.GetComponent<DemoProgScr>()));
        }

        // SpeechTalkingScr's Speech member is passed to an overload chosen by its type, together
        // with the source tag.
        if (BuildFromObjt.GetComponent<SpeechTalkingScr>())
        {
            me = DialogActorLocalizationHolderListBuilder.ComesFrom.SpeechTalkingScr;
            var StageList = BuildFromObjt.GetComponent<SpeechTalkingScr>().Speech;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(me, StageList));
        }
        // Epilogue text goes through the GameObject-plus-component overload, like the quiz and
        // demo sources above.
        if (BuildFromObjt.GetComponent<EpilogueTextManagerScr>())
        {
            me = DialogActorLocalizationHolderListBuilder.ComesFrom.EpilogueTextManagerScr;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(BuildFromObjt,BuildFromObjt.GetComponent<EpilogueTextManagerScr>()));
        }
        
        // Random gossip also uses the GameObject-plus-component overload.
        if (BuildFromObjt.GetComponent<RandomGossipScript>())
        {
            me = DialogActorLocalizationHolderListBuilder.ComesFrom.RandomGossipScript;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(BuildFromObjt,BuildFromObjt.GetComponent<RandomGossipScript>()));
        }
        
        // The save-booth component is tagged SaveBoothDialogScript, not with its own type name.
        if (BuildFromObjt.GetComponent<SaveBoothDialogManager>())
        {
            me = DialogActorLocalizationHolderListBuilder.ComesFrom.SaveBoothDialogScript;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(BuildFromObjt,BuildFromObjt.GetComponent<SaveBoothDialogManager>()));
        }

        // Pruning pass: every holder whose Dialogs list is empty is removed, so the asset keeps
        // only sources that produced dialog.
        if (InstanceDialogs.Count > 0)
        {
            for (int i = 0; i < InstanceDialogs.Count; i++)
            {
                // Count <= 0 catches empty lists. A null Dialogs list would throw here instead of
                // being removed.
                if (InstanceDialogs[i].Dialogs.Count <= 0)
                {
                    InstanceDialogs.RemoveAt(i);
                    // Steps back after RemoveAt so the element that slid into slot i is checked
                    // too. Example: counts [3, 0, 0, 2] remove index 1 twice and leave [3, 2].
                    i--;
                }
            }
        }
    }
}
