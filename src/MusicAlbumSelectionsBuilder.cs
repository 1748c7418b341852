/*
 * Holds one entry of the music album menu: its selection object, highlight offset, cassette clip
 * and pref, and the indices of the entries reached by up, down, left and right.
 */
using UnityEngine;

[System.Serializable]
public class MusicAlbumSelectionsBuilder
{
    public GameObject SelectionObjt;

    public Vector3 HiglightOffset;

    public AudioClip CasetteSong;

    public PrefsBuilderScript CasettePref;

    public int UpSwitch;

    public int DownSwitch;

    public int LeftSwitch;

    public int RightSwitch;

    public bool SwitchAtRight;

    public bool SwitchAtLeft;
}
