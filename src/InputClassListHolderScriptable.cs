using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[CreateAssetMenu(fileName = "Input List Template", menuName = "Misc/Inputs List Holder Scriptable")]
[System.Serializable]
public class InputClassListHolderScriptable : ScriptableObject
{
    [SerializeField]
    public List<Input> InputsList = new List<Input>();

    public InputClassListHolderScriptable()
    {
        InputsList = new List<Input>();
    }

    /// <summary>
    /// ScriptableObjects are normally made through CreateInstance, which runs only the
    /// parameterless constructor, so these overloads apply only when called directly.
    /// </summary>
    public InputClassListHolderScriptable(List<Input> AddList)
    {
        InputsList = new List<Input>();
        InputsList.AddRange(AddList);
    }

    public InputClassListHolderScriptable(Input[] AddList)
    {
        InputsList = new List<Input>();
        // A null array throws here; an empty one leaves the list empty.
        InputsList.AddRange(AddList.ToList());
    }
}
