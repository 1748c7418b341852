/*
 * Serializable pair that maps a past-scene option string to a music box scene type.
 */
using UnityEngine;
[System.Serializable]
public class PastSceneMusicTypesBuilder
{
    public string PastSceneOption;
    public MusicBoxScript.SceneTypes Typer;
}
