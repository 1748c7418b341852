using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// a script used for saving input binding base.
/// </summary>

[CreateAssetMenu(fileName = "Input List Base", menuName = "Misc/Input List Base Holder")]
[System.Serializable]
public class KeyBindingListBuilder : ScriptableObject
{
    /// <summary>
    /// Unity serializes this public list into the asset; the initializer keeps it non-null on newly
    /// created assets.
    /// </summary>
    public List<InputAndBindingBaseBuilderScr> InputsList = new List<InputAndBindingBaseBuilderScr>();

}
