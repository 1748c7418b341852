/*
 * Holds one serializable dialog choice: its text and number, an optional pref name and value to
 * set, objects to enable or disable with their sound-detect types, and a list of DialogBuilder
 * entries. Its three constructors build an empty choice, an empty choice around a given list, or a
 * copy of another choice.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class DialogPrefChooserScript
{
    public string Dialog;
    public int DialogNumber;

    public bool SetsPref;
    public string PrefToSet;
    public int PrefValue;

    public GameObject[] EnableObjts;
    public DialogScript.SoundDetectTypes EnableDetect = DialogScript.SoundDetectTypes.None;

    public GameObject[] DisableObjts;
    public DialogScript.SoundDetectTypes DisableDetect = DialogScript.SoundDetectTypes.None;

    public List<DialogBuilder> Dialogs = new List<DialogBuilder>();

    /// <summary>
    /// Every field starts empty or at None, with zero-length arrays and a new list rather than
    /// null.
    /// </summary>
    public DialogPrefChooserScript()
    {
        Dialog = "";
        DialogNumber = 0;

        SetsPref = false;
        PrefToSet = "";
        PrefValue = 0;

        EnableObjts = new GameObject[0];
        EnableDetect = DialogScript.SoundDetectTypes.None;

        DisableObjts = new GameObject[0];
        DisableDetect = DialogScript.SoundDetectTypes.None;

        Dialogs = new List<DialogBuilder>();
    }

    public DialogPrefChooserScript(List<DialogBuilder> Dialoggers)
    {
        Dialog = "";
        DialogNumber = 0;

        SetsPref = false;
        PrefToSet = "";
        PrefValue = 0;

        EnableObjts = new GameObject[0];
        EnableDetect = DialogScript.SoundDetectTypes.None;

        DisableObjts = new GameObject[0];
        DisableDetect = DialogScript.SoundDetectTypes.None;

        // Keeps the caller's list itself, so later changes to that list show up here.
        Dialogs = Dialoggers;
    }

    public DialogPrefChooserScript(DialogPrefChooserScript AsNew)
    {
        Dialog = AsNew.Dialog;
        DialogNumber = AsNew.DialogNumber;

        SetsPref = AsNew.SetsPref;
        PrefToSet = AsNew.PrefToSet;
        PrefValue = AsNew.PrefValue;

        // Arrays and the list are copied by reference, so both choices share the same objects.
        EnableObjts = AsNew.EnableObjts;
        EnableDetect = AsNew.EnableDetect;

        DisableObjts = AsNew.DisableObjts;
        DisableDetect = AsNew.DisableDetect;

        Dialogs = AsNew.Dialogs;

    }

}
