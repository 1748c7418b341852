/*
 * Dims a light by the door sprite frame currently shown, matching SpritesNames and Fraction by
 * index.
 */
using UnityEngine;

public class DungeonDoorLightScript : MonoBehaviour {
	
	private float StatingIlum;
	private Light LightComp;
	
	
	public tk2dSprite Door;
	public float[] Fraction;
	public string[] SpritesNames;
	
	string presprite;
	string currsprite;
	bool settedlight;
	
	// Use this for initialization
	void Start () {
		LightComp = GetComponent<Light>();
		StatingIlum = LightComp.intensity;
	}
	
	// Update is called once per frame
	void Update () {
		currsprite = Door.CurrentSprite.name;
		
		if(presprite != currsprite){
			settedlight = false;
		}
		
		if(settedlight == false){
			for(int i = 0; i < SpritesNames.Length; i++){
				
				if(Door.CurrentSprite.name == SpritesNames[i]){
					if(Fraction[i] > 0){
						// A starting intensity of 2 with a Fraction of 4 gives 0.5. A fraction of
						// zero or less turns the light off. An unlisted frame leaves the intensity
						// unchanged.
						LightComp.intensity = StatingIlum/Fraction[i];
					}else{
						LightComp.intensity = 0;
					}
					presprite = Door.CurrentSprite.name;
					settedlight = true;
					return;
				}
			}
		}
	}
}
