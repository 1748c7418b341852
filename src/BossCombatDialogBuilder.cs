/*
 * Serializable record that pairs a boss type with a dialog line, its entries and an optional
 * PlayerPrefs int to write.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class BossCombatDialogBuilder
{
    public string Dialog;

    public List<DialogBuilder> Dialogs = new List<DialogBuilder>();

    public BossHealthPointsScript.TypesOfBosses BossType;

    public bool SetsPref;

    public string PrefToSet;

    public int PrefValue;
}
