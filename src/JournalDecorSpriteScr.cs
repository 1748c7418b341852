/*
 * Tags a journal decor sprite with when its item shows it.
 */
using UnityEngine;

public class JournalDecorSpriteScr : MonoBehaviour {
	public JournalPerItemManagerScr.DecorSpriteModes DecorMode;
}
