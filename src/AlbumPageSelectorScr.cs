/*
 * Drives selection on one save album page. Every frame it highlights the current entry, lets the
 * parent SaveAlbumManagerSCr move the index, and then lets it act on the selected entry. The
 * SwitchAtLeft and SwitchAtRight flags choose which switcher the manager uses.
 */
using System.Collections.Generic;
using UnityEngine;

public class AlbumPageSelectorScr : MonoBehaviour
{
    //maanembr
    private SaveAlbumManagerSCr Manager;
    //The first selector!
    public List<MusicAlbumSelectionsBuilder> Selections = new List<MusicAlbumSelectionsBuilder>();
    //current slecitonm
    public int CurrentSelection = 0;
    void OnEnable()
    {
        if (Manager == null) { 
            Manager = GetComponentInParent<SaveAlbumManagerSCr>();
        }
        //continue etCurrSel
        CurrentSelection = 0;
    }

    void Update()
    {
        //first just send to other 2
        Manager.MakeHighlightM(Selections[CurrentSelection].SelectionObjt, Selections[CurrentSelection].HiglightOffset, Selections[CurrentSelection].SelectionObjt.GetComponent<SaveAlbumPerTapeManagerScr>(),Selections[CurrentSelection]);
        if (Selections[CurrentSelection].SwitchAtLeft && !Selections[CurrentSelection].SwitchAtRight)
        {
            // The entry argument is read before the call, so the switcher gets the entry that was
            // current this frame. SelectingM below uses the index as the switcher may have changed
            // it.
            Manager.SelectionSwitcherLeftM(ref CurrentSelection, Selections[CurrentSelection]);
        }
        else if (!Selections[CurrentSelection].SwitchAtLeft && Selections[CurrentSelection].SwitchAtRight)
        {
            Manager.SelectionSwitcherRightM(ref CurrentSelection, Selections[CurrentSelection]);
        }
        else
        {
            Manager.SelectionSwitcherM(ref CurrentSelection,Selections[CurrentSelection]);
        }
        Manager.SelectingM(Selections[CurrentSelection].SelectionObjt.GetComponent<SaveAlbumPerTapeManagerScr>(),Selections[CurrentSelection]);
    }
}
