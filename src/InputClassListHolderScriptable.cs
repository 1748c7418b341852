/*
 * Asset that holds a serialized list of input binding entries and can be created from the Misc
 * menu.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[CreateAssetMenu(fileName = "Input List Template", menuName = "Misc/Inputs List Holder Scriptable")]
[System.Serializable]
public class InputClassListHolderScriptable : ScriptableObject
{
    [SerializeField]
    public List<InputAndBindingBaseBuilderScr> InputsList = new List<InputAndBindingBaseBuilderScr>();

    /// <summary>
    /// Each constructor assigns a new list, so the holder's list is never the caller's list object.
    /// The overloads copy the given entries in order, and the array overload goes through ToList
    /// first.
    /// </summary>
    public InputClassListHolderScriptable()
    {
        InputsList = new List<InputAndBindingBaseBuilderScr>();
    }

    public InputClassListHolderScriptable(List<InputAndBindingBaseBuilderScr> AddList)
    {
        InputsList = new List<InputAndBindingBaseBuilderScr>();
        InputsList.AddRange(AddList);
    }

    public InputClassListHolderScriptable(InputAndBindingBaseBuilderScr[] AddList)
    {
        InputsList = new List<InputAndBindingBaseBuilderScr>();
        InputsList.AddRange(AddList.ToList());
    }
}
