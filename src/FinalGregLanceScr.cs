/*
 * Spawns at an offset from MrStitches (Values[0], Values[1]) and moves right at Values[3] per
 * second. When it comes within Values[2] of MrStitches it hits and carries it at the hit offset.
 * Past x Values[4] it drops MrStitches and calls MakePushEndM. Past x Values[5] it disables
 * itself, which is what FinalFightGregScr waits for. Carrying and Carried make each phase run
 * once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FinalGregLanceScr : MonoBehaviour
{
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	public GameObject MrStitches;
	public GameObject Trailert;
	bool Carried;
	bool Carrying;
	Vector3 CarryOffsetVect;
	public AudioClip HittingSound;

	void Start()
	{
		Trackingtong.ObjectCheckEnabler(Trailert);
		Vector3 MrStitchPos = MrStitches.transform.position;
		transform.position = new Vector3(MrStitchPos.x + Values[0].ParamValue, MrStitchPos.y + Values[1].ParamValue, MrStitchPos.z + 0.01f);
	}

	void Update()
	{
		// Translate uses local space, so a rotated lance moves along its own right.
		transform.Translate(Vector3.right * Values[3].ParamValue * Time.deltaTime);

		if (!Carried)
		{
			if (!Carrying)
			{
				if (Vector3.Distance(transform.position, MrStitches.transform.position) < Values[2].ParamValue)
				{
					MrStitches.GetComponent<MrStitchesSackFigthScr>().PlayDamageSoundM();
					Trackingtong.PlayOneShotOnSecondary(HittingSound);
					Trackingtong.SpawnBigImpactVfxFab(MrStitches.transform.position - Vector3.forward * 0.01f);
					// The offset captured at the hit keeps MrStitches in the same place relative
					// to the lance while carried.
					CarryOffsetVect = MrStitches.transform.position - transform.position;
					Carrying = true;
				}
			}
			else
			{                
				if (transform.position.x > Values[4].ParamValue)
				{
					Trackingtong.SpawnBigImpactVfxFab(MrStitches.transform.position - Vector3.forward * 0.01f);
					Trackingtong.PlayOneShotOnSecondary(HittingSound);
					MrStitches.GetComponent<MrStitchesSackFigthScr>().PlayDamageDroppingSoundM();
					MrStitches.GetComponent<MrStitchesSackFigthScr>().MakePushEndM();
					Carrying = false;
					Carried = true;
				}
				else
				{
					// The position is rewritten every frame, so MrStitches tracks the lance
					// exactly until the drop.
					MrStitches.transform.position = transform.position + CarryOffsetVect;
				}
			}
		}
		else
		{
			if (transform.position.x > Values[5].ParamValue)
			{
				gameObject.SetActive(false);
			}
		}
	}
}
