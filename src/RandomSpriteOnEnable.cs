/*
 * Each time it is enabled, shows a sprite whose name is picked at random from SpriteNames.
 */
using UnityEngine;

public class RandomSpriteOnEnable : MonoBehaviour{
    public string[] SpriteNames;

    void OnEnable(){
        GetComponent<tk2dSprite>().SetSprite(SpriteNames[Random.Range(0, SpriteNames.Length)]);
    }
}
