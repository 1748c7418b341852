/*
 * Raises a gate when MakeRiseM is called, moving it each frame toward a top position until
 * MoveToBoolerM reports arrival. It saves a PlayerPrefs value so the gate loads already raised
 * later.
 */
using UnityEngine;

public class MirrorRoomGatesScr : MonoBehaviour
{
	public enum Staters {Idle, Rising, Topped}

	public PrefsBuilderScript GatePref;
	Vector3 IniPos;
	Vector3 TopPos;
	public float Spped;
	//is acted upon by mirror switch

	public Staters CurrState;

	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	//Start is called before the first frame update
	private void Start()
	{
		IniPos = transform.position;
		// The top is four fifths of the collider's local height above the start: a collider 5
		// units tall puts it 4 units up.
		TopPos = new Vector3(IniPos.x, IniPos.y + GetComponent<BoxCollider>().size.y / 5f * 4f, IniPos.z);
		if (PlayerPrefs.GetInt(GatePref.PrefName) != GatePref.PrefValue)
		{
			CurrState = Staters.Idle;
		}
		else
		{
			transform.position = TopPos;
			CurrState = Staters.Topped;
		}
	}

	//Update is called once per frame
	private void Update()
	{
		UberM();
	}

	private void UberM()
	{
		switch (CurrState)
		{
			//{Idle, Rising, Topped}
			case Staters.Idle :
				break;
			case Staters.Rising :
				MovingToM();
				break;
			case Staters.Topped :
				break;
		}
	}

	private void MovingToM()
	{
		if (this.Trackingtong.MoveToBoolerM(this.gameObject, this.TopPos, this.Spped, 0.005f))
		{
			this.CurrState = Staters.Topped;
		}
	}

	public void MakeRiseM()
	{
		// Saving before the rise means leaving mid-rise still loads the gate topped.
		PlayerPrefs.SetInt(GatePref.PrefName, GatePref.PrefValue);
		CurrState = Staters.Rising;
	}
}
