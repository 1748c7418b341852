/*
 * Flattens dialog text from several in-game sources into one serializable record holding a name,
 * the text, the lettering size and per-line effects. Each constructor takes one source type, reads
 * its lines in a fixed order and writes them twice. ActualString gets a space after each piece,
 * while StringWithSets gets "//NL" between lines and "//ED" at the end of a block. The
 * DialogBuilder constructor copies that dialog's lettering, colour changers and shakes; every
 * other constructor that builds text sets Medium lettering, empty colour lists and no shake. The
 * save-booth constructor uses CheckIfStringsArrayContainsBaseBillboardTextM to drop text holding
 * fixed phrases, and the quiz constructor uses CheckAndAddDialogBuilderArrayM to append each
 * answer's follow-up dialogs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

/// <summary>
/// Serializable lets Unity store instances inside other serialized objects, such as lists of
/// holders; the [SerializeField] attributes sit on public fields, which Unity serializes anyway.
/// </summary>
[System.Serializable]
public class DialogActorLocalizationHolder {

    /// <summary>
    /// Set from the source GameObject's name in most constructors, from the DialogBuilder's own
    /// Name, or from a text line in StandarDialogsSetterM.
    /// </summary>
    [SerializeField]
    public string Name;
    /// <summary>
    /// Plain text: the source lines joined, each followed by one space, except Line3 in the
    /// DialogBuilder constructor; lines "Hi" and "Bye" give "Hi Bye ".
    /// </summary>
    [SerializeField]
    public string ActualString;
    /// <summary>
    /// Same lines with markers instead of spaces: "//NL" after a line that continues its block and
    /// "//ED" after the block's last line, so "Hi" and "Bye" give "Hi//NLBye//ED".
    /// </summary>
    [SerializeField]
    public string StringWithSets;
    /// <summary>
    /// Initialized to Null here, but the parameterless constructor replaces it with Medium; only
    /// the bulk-text constructor, whose body is empty, keeps Null.
    /// </summary>
    [SerializeField]
    public DialogScript.LetteringTypes LetteringType = DialogScript.LetteringTypes.Null;
    /// <summary>
    /// One list per displayed line; the DialogBuilder constructor assigns the source's list
    /// objects, so edits through either reference show in both.
    /// </summary>
    [SerializeField]
    public List<DialogLineColorChangerBuilder> FirstLineColorChangers = new List<DialogLineColorChangerBuilder>();
    [SerializeField]
    public List<DialogLineColorChangerBuilder> SecondLineColorChangers = new List<DialogLineColorChangerBuilder>();
    [SerializeField]
    public List<DialogLineColorChangerBuilder> ThirdLineColorChangers = new List<DialogLineColorChangerBuilder>();
    /// <summary>
    /// Shake mode for each of the three lines; copied from a DialogBuilder, otherwise set to None.
    /// </summary>
    [SerializeField]
    public DialogScript.CameraLineShakeModes FirstLineShake;
    [SerializeField]
    public DialogScript.CameraLineShakeModes SecondLineShake;
    [SerializeField]
    public DialogScript.CameraLineShakeModes ThirdLineShake;

    /// <summary>
    /// Nested enum of seven source kinds; the constructors here choose their source by parameter
    /// type, not by this value.
    /// </summary>
    public enum DialogBuildTypes {DialogBuilderType, Billboard, SaveBooth, PrologueScript, ItemDatabase, EpilogueTextManager, QuizzScript }

    /// <summary>
    /// Gives empty strings, Medium lettering, fresh empty colour lists and no shake: a blank record
    /// to fill in by hand.
    /// </summary>
    public DialogActorLocalizationHolder() {
        Name = "";
        ActualString = "";
        StringWithSets = "";
        LetteringType = DialogScript.LetteringTypes.Medium;
        FirstLineColorChangers = new List<DialogLineColorChangerBuilder>();
        SecondLineColorChangers = new List<DialogLineColorChangerBuilder>();
        ThirdLineColorChangers = new List<DialogLineColorChangerBuilder>();
        FirstLineShake = DialogScript.CameraLineShakeModes.None;
        SecondLineShake = DialogScript.CameraLineShakeModes.None;
        ThirdLineShake = DialogScript.CameraLineShakeModes.None;
    }

    /// <summary>
    /// The body is empty, so neither argument is read: Name, ActualString and StringWithSets stay
    /// null, LetteringType stays Null and the colour lists are the empty ones from the field
    /// initializers.
    /// </summary>
    public DialogActorLocalizationHolder(string BuildFromBulk, DialogActorLocalizationHolderListBuilder.ComesFrom FromScr) {
    }

    private void StandarDialogsSetterM(ref string BaseTextBulk, ref string StandardString, ref string WithSetsString) {
        int Count = 0;
        // Splits on the newline character only, so a "\r" from Windows line endings stays at the
        // end of each piece.
        string[] NameCheck = BaseTextBulk.Split("\n".ToCharArray()[0]);
        // Contains matches substrings, so a name line that happens to hold "Small" or "Mini" is
        // also taken as a size line and skipped. A matched line does not set LetteringType; it
        // keeps its current value.
        if (NameCheck[Count].Contains("Small") || NameCheck[Count].Contains("Medium") || NameCheck[Count].Contains("Large") || NameCheck[Count].Contains("Mini") ||
                                NameCheck[Count].Contains("Micro") || NameCheck[Count].Contains("Null")) {
            Count++;
        } else {
            // No size line: the first line is the name and lettering becomes Small.
            LetteringType = DialogScript.LetteringTypes.Small;
        }

        Name = NameCheck[Count];

        // Clears the StandardString argument and the StringWithSets field; WithSetsString is not
        // cleared, so the lines below append to whatever the caller passed in.
        StandardString = "";
        StringWithSets = "";

        StandardString += NameCheck[Count + 1] + " ";
        StandardString += NameCheck[Count + 2] + " ";
        StandardString += NameCheck[Count + 3] + " ";

        WithSetsString += NameCheck[Count + 1] + "//NL";
        WithSetsString += NameCheck[Count + 2] + "//NL";
        WithSetsString += NameCheck[Count + 3] + "//ED";
    }

    public DialogActorLocalizationHolder(DialogBuilder InputDialog) {

        // Line3 gets no trailing space below, unlike the pieces in the other constructors.
        Name = InputDialog.Name;
        ActualString = "";
        ActualString += InputDialog.Line1 + " ";
        ActualString += InputDialog.Line2 + " ";
        ActualString += InputDialog.Line3;
        StringWithSets = "";
        StringWithSets += InputDialog.Line1 + "//NL";
        StringWithSets += InputDialog.Line2 + "//NL";
        StringWithSets += InputDialog.Line3 + "//ED";
        LetteringType = InputDialog.LetteringType;
        FirstLineColorChangers = InputDialog.FirstLineColorChangers;
        SecondLineColorChangers = InputDialog.SecondLineColorChangers;
        ThirdLineColorChangers = InputDialog.ThirdLineColorChangers;
        FirstLineShake = InputDialog.FirstLineShake;
        SecondLineShake = InputDialog.SecondLineShake;
        ThirdLineShake = InputDialog.ThirdLineShake;
    }

    public DialogActorLocalizationHolder(GameObject FromObjt, EpilogueTextBuilderInsideScr Baser) {
        // Only the GameObject's name is used for Name; nothing is taken from Baser for it.
        Name = FromObjt.name;
        ActualString = "";
        StringWithSets = "";

        // An empty Liners list leaves both strings empty. Otherwise every line but the last gets
        // "//NL" and the last gets "//ED": ["A","B"] gives "A B " and "A//NLB//ED".
        if (Baser.Liners.Count > 0) {
            for (int i = 0; i < Baser.Liners.Count; i++) {
                ActualString += Baser.Liners[i] + " ";
                if (i >= (Baser.Liners.Count - 1)) {
                    StringWithSets += Baser.Liners[i] + "//ED";
                } else {
                    StringWithSets += Baser.Liners[i] + "//NL";
                }
            }
        }

        LetteringType = DialogScript.LetteringTypes.Medium;
        FirstLineColorChangers = new List<DialogLineColorChangerBuilder>();
        SecondLineColorChangers = new List<DialogLineColorChangerBuilder>();
        ThirdLineColorChangers = new List<DialogLineColorChangerBuilder>();
        FirstLineShake = DialogScript.CameraLineShakeModes.None;
        SecondLineShake = DialogScript.CameraLineShakeModes.None;
        ThirdLineShake = DialogScript.CameraLineShakeModes.None;
    }

    public DialogActorLocalizationHolder(GameObject FromObjt, ItemAspects Baser) {
        Name = FromObjt.name;
        ActualString = "";
        StringWithSets = "";

        // Seven fields are appended in this order, each followed by "//NL"; none gets "//ED", so
        // the marked string ends in "//NL".
        ActualString += Baser.ItemName + " ";
        StringWithSets += Baser.ItemName + "//NL";

        ActualString += Baser.TypeOfItem + " ";
        StringWithSets += Baser.TypeOfItem + "//NL";

        ActualString += Baser.ItemDescription + " ";
        StringWithSets += Baser.ItemDescription + "//NL";

        ActualString += Baser.PickUpLine1 + " ";
        StringWithSets += Baser.PickUpLine1 + "//NL";

        ActualString += Baser.PickUpLine2 + " ";
        StringWithSets += Baser.PickUpLine2 + "//NL";

        ActualString += Baser.PickUpLine3 + " ";
        StringWithSets += Baser.PickUpLine3 + "//NL";

        ActualString += Baser.PickUpLine4 + " ";
        StringWithSets += Baser.PickUpLine4 + "//NL";

        LetteringType = DialogScript.LetteringTypes.Medium;
        FirstLineColorChangers = new List<DialogLineColorChangerBuilder>();
        SecondLineColorChangers = new List<DialogLineColorChangerBuilder>();
        ThirdLineColorChangers = new List<DialogLineColorChangerBuilder>();
        FirstLineShake = DialogScript.CameraLineShakeModes.None;
        SecondLineShake = DialogScript.CameraLineShakeModes.None;
        ThirdLineShake = DialogScript.CameraLineShakeModes.None;
    }

    /// <summary>
    /// Three options of four lines each. Each option is closed by "//ED", so the marked string
    /// holds three blocks, while ActualString runs all twelve lines together with spaces.
    /// </summary>
    public DialogActorLocalizationHolder(GameObject FromObjt, RandomGossipScript InputDialog) {

        Name = FromObjt.name;
        ActualString = "";
        ActualString += InputDialog.Opt1Line1 + " ";
        ActualString += InputDialog.Opt1Line2 + " ";
        ActualString += InputDialog.Opt1Line3 + " ";
        ActualString += InputDialog.Opt1Line4 + " ";

        ActualString += InputDialog.Opt2Line1 + " ";
        ActualString += InputDialog.Opt2Line2 + " ";
        ActualString += InputDialog.Opt2Line3 + " ";
        ActualString += InputDialog.Opt2Line4 + " ";

        ActualString += InputDialog.Opt3Line1 + " ";
        ActualString += InputDialog.Opt3Line2 + " ";
        ActualString += InputDialog.Opt3Line3 + " ";
        ActualString += InputDialog.Opt3Line4 + " ";

        StringWithSets = "";
        StringWithSets += InputDialog.Opt1Line1 + "//NL";
        StringWithSets += InputDialog.Opt1Line2 + "//NL";
        StringWithSets += InputDialog.Opt1Line3 + "//NL";
        StringWithSets += InputDialog.Opt1Line4 + "//ED";

        StringWithSets += InputDialog.Opt2Line1 + "//NL";
        StringWithSets += InputDialog.Opt2Line2 + "//NL";
        StringWithSets += InputDialog.Opt2Line3 + "//NL";
        StringWithSets += InputDialog.Opt2Line4 + "//ED";

        StringWithSets += InputDialog.Opt3Line1 + "//NL";
        StringWithSets += InputDialog.Opt3Line2 + "//NL";
        StringWithSets += InputDialog.Opt3Line3 + "//NL";
        StringWithSets += InputDialog.Opt3Line4 + "//ED";

        LetteringType = DialogScript.LetteringTypes.Medium;
        FirstLineColorChangers = new List<DialogLineColorChangerBuilder>();
        SecondLineColorChangers = new List<DialogLineColorChangerBuilder>();
        ThirdLineColorChangers = new List<DialogLineColorChangerBuilder>();
        FirstLineShake = DialogScript.CameraLineShakeModes.None;
        SecondLineShake = DialogScript.CameraLineShakeModes.None;
        ThirdLineShake = DialogScript.CameraLineShakeModes.None;
    }

    /// <summary>
    /// Returns true as soon as any element contains one of six fixed phrases, using case-sensitive
    /// substring matching. An empty array returns false, and a null element would throw in
    /// Contains.
    /// </summary>
    public bool CheckIfStringsArrayContainsBaseBillboardTextM(string[] CheckArray) {
        bool HasSomeBaseString = false;

        if (CheckArray.Length > 0) {
            for (int i = 0; i < CheckArray.Length; i++) {
                if (CheckArray[i].Contains("Fine then, it's not like you'll lose") ||
                    CheckArray[i].Contains("done sugar, go on and") ||
                    CheckArray[i].Contains("don't take too long though.") ||
                    CheckArray[i].Contains("Times are hard? Dont worry") ||
                    CheckArray[i].Contains("be here all day long.") ||
                    CheckArray[i].Contains("employee taxes, You're paying?")) {
                    
                    HasSomeBaseString = true;
                    break;
                }
            }
        }
        
        return HasSomeBaseString;
    }

    /// <summary>
    /// Type picks one pair of lines: 0 paying, 1 successful, 2 failed, 3 regretted. Any other value
    /// builds nothing, so both strings stay empty.
    /// </summary>
    public DialogActorLocalizationHolder(GameObject FromObjt, SaveBoothDialogManager InputDialog, int Type) {
        Name = FromObjt.name;
        ActualString = "";
        StringWithSets = "";

        string ActualStringForCheck = "";
        string StringWithSetsForCheck = "";

        switch (Type) {
            case 0: {
                ActualStringForCheck += InputDialog.PayingLine1 + " ";
                ActualStringForCheck += InputDialog.PayingLine2 + " ";
                StringWithSetsForCheck += InputDialog.PayingLine1 + "//NL";
                StringWithSetsForCheck += InputDialog.PayingLine2 + "//ED";
                break;
            }
            case 1: {
                ActualStringForCheck += InputDialog.SuccesfulLine1 + " ";
                ActualStringForCheck += InputDialog.SuccesfulLine2 + " ";
                StringWithSetsForCheck += InputDialog.SuccesfulLine1 + "//NL";
                StringWithSetsForCheck += InputDialog.SuccesfulLine2 + "//ED";
                break;
            }
            case 2: {
                ActualStringForCheck += InputDialog.FailedLine1 + " ";
                ActualStringForCheck += InputDialog.FailedLine2 + " ";
                StringWithSetsForCheck += InputDialog.FailedLine1 + "//NL";
                StringWithSetsForCheck += InputDialog.FailedLine2 + "//ED";
                break;
            }
            case 3: {
                ActualStringForCheck += InputDialog.RegretedLine1 + " ";
                ActualStringForCheck += InputDialog.RegretedLine2 + " ";
                StringWithSetsForCheck += InputDialog.RegretedLine1 + "//NL";
                StringWithSetsForCheck += InputDialog.RegretedLine2 + "//ED";
                break;
            }
        }

        // Both the plain and the marked versions are checked. If either holds one of the fixed
        // phrases, the pair is dropped and the record keeps empty text under the GameObject's
        // name.
        string[] TextCheck = new string[2] { ActualStringForCheck, StringWithSetsForCheck };
        if (!CheckIfStringsArrayContainsBaseBillboardTextM(TextCheck)) {

            ActualString += ActualStringForCheck;
            StringWithSets += StringWithSetsForCheck;
        }

        LetteringType = DialogScript.LetteringTypes.Medium;
        FirstLineColorChangers = new List<DialogLineColorChangerBuilder>();
        SecondLineColorChangers = new List<DialogLineColorChangerBuilder>();
        ThirdLineColorChangers = new List<DialogLineColorChangerBuilder>();
        FirstLineShake = DialogScript.CameraLineShakeModes.None;
        SecondLineShake = DialogScript.CameraLineShakeModes.None;
        ThirdLineShake = DialogScript.CameraLineShakeModes.None;
    }

    public DialogActorLocalizationHolder(GameObject FromObjt, DemoProgScr InputDialog) {

        Name = FromObjt.name;
        ActualString = "";
        StringWithSets = "";

        // Walks sliders, then their texters, then each texter's TextLines array; every TextLines
        // array forms its own block ending in "//ED". Example: two texters with ["A"] and
        // ["B","C"] give "A B C " and "A//EDB//NLC//ED".
        if (InputDialog.Sliders.Count > 0) {
            for(int z = 0; z < InputDialog.Sliders.Count; z++) {
                if (InputDialog.Sliders[z].Texters.Count > 0) {
                    for (int i = 0; i < InputDialog.Sliders[z].Texters.Count; i++) {
                        if (InputDialog.Sliders[z].Texters[i].TextLines.Length > 0) {
                            for (int k = 0; k < InputDialog.Sliders[z].Texters[i].TextLines.Length; k++) {
                                ActualString += InputDialog.Sliders[z].Texters[i].TextLines[k] + " ";
                                if (k >= (InputDialog.Sliders[z].Texters[i].TextLines.Length - 1)) {
                                    StringWithSets += InputDialog.Sliders[z].Texters[i].TextLines[k] + "//ED";
                                } else {
                                    StringWithSets += InputDialog.Sliders[z].Texters[i].TextLines[k] + "//NL";
                                }
                            }
                        }
                    }
                }
            }
        }

        LetteringType = DialogScript.LetteringTypes.Medium;
        FirstLineColorChangers = new List<DialogLineColorChangerBuilder>();
        SecondLineColorChangers = new List<DialogLineColorChangerBuilder>();
        ThirdLineColorChangers = new List<DialogLineColorChangerBuilder>();
        FirstLineShake = DialogScript.CameraLineShakeModes.None;
        SecondLineShake = DialogScript.CameraLineShakeModes.None;
        ThirdLineShake = DialogScript.CameraLineShakeModes.None;
    }

    public DialogActorLocalizationHolder(GameObject FromObjt, QuizzManagerScr InputDialog) {

        Name = FromObjt.name;
        ActualString = "";
        StringWithSets = "";

        // With at least one question, the text starts with a lone space and the marked text with
        // "//NL"; with none, both stay empty.
        if (InputDialog.Questions.Count > 0) {
            ActualString += " ";
            StringWithSets += "//NL";
            for (int i = 0; i < InputDialog.Questions.Count; i++) {
                ActualString += InputDialog.Questions[i].QuestionLine1 + " ";
                StringWithSets += InputDialog.Questions[i].QuestionLine1 + "//NL";
                ActualString += InputDialog.Questions[i].QuestionLine2 + " ";
                StringWithSets += InputDialog.Questions[i].QuestionLine2 + "//ED";
                ActualString += InputDialog.Questions[i].AnswerA.AnswerString + " ";
                StringWithSets += InputDialog.Questions[i].AnswerA.AnswerString + "//ED";
                // Passed by ref so the helper appends in place; the helper also resets lettering,
                // colour lists and shakes, which the lines after the loop set to the same values
                // again.
                CheckAndAddDialogBuilderArrayM(ref ActualString, ref StringWithSets, InputDialog.Questions[i].AnswerDialogA);
                ActualString += InputDialog.Questions[i].AnswerB.AnswerString + " ";
                StringWithSets += InputDialog.Questions[i].AnswerB.AnswerString + "//ED";
                CheckAndAddDialogBuilderArrayM(ref ActualString, ref StringWithSets, InputDialog.Questions[i].AnswerDialogB);
                ActualString += InputDialog.Questions[i].AnswerC.AnswerString + " ";
                StringWithSets += InputDialog.Questions[i].AnswerC.AnswerString + "//ED";
                CheckAndAddDialogBuilderArrayM(ref ActualString, ref StringWithSets, InputDialog.Questions[i].AnswerDialogC);
                ActualString += InputDialog.Questions[i].AnswerD.AnswerString + " ";
                StringWithSets += InputDialog.Questions[i].AnswerD.AnswerString + "//ED";
                CheckAndAddDialogBuilderArrayM(ref ActualString, ref StringWithSets, InputDialog.Questions[i].AnswerDialogD);
            }
        }

        LetteringType = DialogScript.LetteringTypes.Medium;
        FirstLineColorChangers = new List<DialogLineColorChangerBuilder>();
        SecondLineColorChangers = new List<DialogLineColorChangerBuilder>();
        ThirdLineColorChangers = new List<DialogLineColorChangerBuilder>();
        FirstLineShake = DialogScript.CameraLineShakeModes.None;
        SecondLineShake = DialogScript.CameraLineShakeModes.None;
        ThirdLineShake = DialogScript.CameraLineShakeModes.None;
    }

    /// <summary>
    /// Adds the three lines of every dialog in the list, but only when the list is not empty and
    /// the list builder's CheckIfNotBaseDialogM returns false for it. Each dialog adds "A B C " to
    /// the plain string, with a space after Line3, and "A//NLB//NLC//ED" to the marked string.
    /// This method also resets lettering to Medium, clears the colour-changer lists and sets the
    /// shakes to None, so every quiz answer call overwrites those fields.
    /// </summary>
    private void CheckAndAddDialogBuilderArrayM(ref string BaseString, ref string StringWithSpecial, List<DialogBuilder> Dialogger) {
        // A new list builder is made on each call, only to reach CheckIfNotBaseDialogM.
        DialogActorLocalizationHolderListBuilder Another = new DialogActorLocalizationHolderListBuilder();
        // The && short-circuits, so an empty list never reaches CheckIfNotBaseDialogM.
        if (Dialogger.Count > 0 && !Another.CheckIfNotBaseDialogM(Dialogger)) {
            for (int i = 0; i < Dialogger.Count; i++) {
                BaseString += Dialogger[i].Line1 + " ";
                BaseString += Dialogger[i].Line2 + " ";
                BaseString += Dialogger[i].Line3 + " ";
                StringWithSpecial += Dialogger[i].Line1 + "//NL";
                StringWithSpecial += Dialogger[i].Line2 + "//NL";
                StringWithSpecial += Dialogger[i].Line3 + "//ED";
            }
        }

        LetteringType = DialogScript.LetteringTypes.Medium;
        FirstLineColorChangers = new List<DialogLineColorChangerBuilder>();
        SecondLineColorChangers = new List<DialogLineColorChangerBuilder>();
        ThirdLineColorChangers = new List<DialogLineColorChangerBuilder>();
        FirstLineShake = DialogScript.CameraLineShakeModes.None;
        SecondLineShake = DialogScript.CameraLineShakeModes.None;
        ThirdLineShake = DialogScript.CameraLineShakeModes.None;
    }
}
