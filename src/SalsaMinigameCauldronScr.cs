/*
 * Catches falling items in a trigger. Each one carrying SalserissimoDropObjtScr spawns a pooled
 * splash at the trigger's top edge, plays a sound, writes its ItemId into the first zero slot of
 * IdsArray and goes back to the pool. Filling the final slot ends the minigame.
 */
using UnityEngine;

public class SalsaMinigameCauldronScr : MonoBehaviour 
{
	public SalsaMinigameManagerScr Manager;
	public Component SplashParticler;

	public int[] IdsArray;
	
	void OnTriggerEnter(Collider Detektor)
	{
		if(Detektor.gameObject.GetComponent<SalserissimoDropObjtScr>()){
			ObjectPool.Spawn(SplashParticler, new Vector3(Detektor.gameObject.transform.position.x, GetComponent<Collider>().bounds.max.y+0.05f, transform.position.z+0.05f));
			
			Manager.AddToSoupSoundM();

			AddTotheArrayM(Detektor.gameObject.GetComponent<ItemIdHolderScript>().ItemId);

	        ObjectPool.Recycle(Detektor.gameObject.transform);
		}
	}

	void AddTotheArrayM(int IdToAdd)
	{
		for(int i=0;i<IdsArray.Length;i++){
			// Zero means an empty slot; the manager zeroes every slot before play starts.
			if(IdsArray[i]==0){
				IdsArray[i]=IdToAdd;

				if(i==IdsArray.Length-1){
					Manager.EndTheMinigameM();
                }

				break;
			}
		}
	}

	void Start () 
	{
		ObjectPool.CreatePool(SplashParticler);
	}

}
