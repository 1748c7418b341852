/*
 * Holds an inspector-edited list of dialog text variants, each pairing an Occurrence string with
 * keyboard and controller strings; a second serializable type groups a spent flag, a dialog number
 * and a target object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DialogStringsVariantsScr : MonoBehaviour
{
    public List<DialogVariantsBuilder> Posibilities = new List<DialogVariantsBuilder>();
}

[Serializable] public class DialogSwitcherAdditBuilder
{
    public bool Spent;
    public int DialogNumber;
    public GameObject SwitchToObjt;
}

[Serializable] public class DialogVariantsBuilder //in public class 'DialogStringsVariantsScr'
{
    public string Occurrence;
    public string KeyboardSwitch;
    public string ControllerSwitch;
}
