/*
 * Thorny vine edge that hurts the player on a cooldown and can also poison them. OnTriggerStay
 * uses the player's state and the side of its parent vine this edge sits on to decide whether
 * contact counts. ContinarDamageM then applies damage at most once per interval, using times kept
 * in Values. Update first finds and caches the player, then turns BlockColl off while the player
 * climbs or is tossed and back on otherwise. Values slots: 0 damage, 2 current time, 3 next
 * allowed hit, 4 interval, 5 poison chance in percent.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class VineSpikesScript : MonoBehaviour
{
    public enum VineSides
    {
        Left,
        Right
    }

    private GameObject PlayerS;
    private Explore_Movement Explorer;
    private PlayerHeatlhScript LifeP;

    /// <summary>
    /// Solid collider that is on only while the player is not climbing or tossed, so it blocks
    /// walking but not climbing.
    /// </summary>
    public BoxCollider BlockColl;

    public List<FloatsBuilder> Values = new List<FloatsBuilder>();

    public VineSides Side;

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    private void OnTriggerStay(Collider Detektor)
    {
        // PlayerS is null until UberM finds it, so no contact counts before then.
        if (Detektor.gameObject == PlayerS)
        {
            switch (Explorer.Over_State)
            {
                case Explore_Movement.Player_States.Exploring:

                    switch(Side)
                    {
                        case VineSides.Left:

                            // A Left edge counts only when it sits left of the parent vine and the
                            // player is at or beyond it on the outside; a player overlapping from
                            // the vine's side is ignored.
                            if (transform.parent.transform.position.x > transform.position.x
                          && PlayerS.transform.position.x <= transform.position.x)
                            {
                                ContinarDamageM();
                            }

                            break;

                        case VineSides.Right:

                            if (transform.parent.transform.position.x < transform.position.x
                              && PlayerS.transform.position.x >= transform.position.x)
                            {
                                ContinarDamageM();
                            }

                            break;
                    }

                    break;

                case Explore_Movement.Player_States.Climbing:

                    // Also done here so the collider is off the moment climbing contact is
                    // handled, not one Update later.
                    BlockColl.enabled = false;

                    switch (Side)
                    {
                        case VineSides.Left:

                            // While climbing, an edge hurts only a player hanging on the side it
                            // faces; for example, a Left edge does nothing when ClimbSide is
                            // Right.
                            if (transform.parent.transform.position.x > transform.position.x
                              && Explorer.ClimbSide == Explore_Movement.ClimbingSides.Left)
                            {
                                ContinarDamageM();
                            }

                            break;

                        case VineSides.Right:

                            if (transform.parent.transform.position.x < transform.position.x
                              && Explorer.ClimbSide == Explore_Movement.ClimbingSides.Right)
                            {
                                ContinarDamageM();
                            }

                            break;
                    }

                    break;
            }
        }
    }

    private void ContinarDamageM()
    {
        // A hit lands only once the current time passes the next-hit time in Values[3], which
        // starts at whatever the inspector holds.
        Values[2].ParamValue = Time.time;

        if (Values[2].ParamValue > Values[3].ParamValue)
        {
            // Damage is rounded to whole health; with the 2.0 set in Start, each hit takes 2.
            PlayerS.GetComponent<PlayerHeatlhScript>().CurrentHealth -= Mathf.RoundToInt(Values[0].ParamValue);
            Trackingtong.SoundPlayerDamageM();

            // A draw in 0..10000 is compared against percent × 100. With the 15 set in Start,
            // draws up to 1500 poison, about 15% of hits.
            if (Random.Range(0.0f, 10000) <= Values[5].ParamValue * 100)
            {
                Trackingtong.GivePlayerStatus(PlayerHeatlhScript.Statuses.Poisoned);
            }

            // For example, a hit at t=10.0 with interval 0.5 blocks further hits until after
            // t=10.5.
            Values[3].ParamValue = Values[2].ParamValue + Values[4].ParamValue;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        // Pads a short list up to eight entries, so every slot up to index 5 exists.
        if(Values.Count <= 7)
        {
            for(int i = Values.Count; i <= 7; i++)
            {
                Values.Add(new FloatsBuilder("", 0.0f));
            }
        }

        Values[0].ParamValue = 2.0f;

        Values[5].ParamValue = 15;
    }

    // Update is called once per frame
    void Update()
    {
        UberM();
    }

    private void UberM()
    {
        // The player lookup retries every frame until it succeeds; the components are then cached
        // once.
        if(PlayerS == null)
        {
            PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
        }
        else
        {
            if (Explorer == null)
            {
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
            if (LifeP == null)
            {
                LifeP = PlayerS.GetComponent<PlayerHeatlhScript>();
            }

            BlockCollManager();
        }
    }

    private void BlockCollManager()
    {
        // Tossed also disables the wall, so a knocked-back player is not stopped by it.
        if(Explorer.Over_State == Explore_Movement.Player_States.Climbing || Explorer.Over_State == Explore_Movement.Player_States.Tossed)
        {
            if (BlockColl.enabled == true)
            {
                BlockColl.enabled = false;
            }
        }
        else
        {
            if (BlockColl.enabled == false)
            {
                BlockColl.enabled = true;
            }
        }
    }

    private void PlayerDamageAndToss(GameObject Player,Explore_Movement Explorer, PlayerHeatlhScript Health, int Damage, Vector3 PushVector, float PushForce)
    {
        Player.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
        Health.CurrentHealth -= Damage;

        Trackingtong.SoundPlayerDamageM();

        Explorer.Over_State = Explore_Movement.Player_States.Tossed;
        Explorer.MovementVector = Vector3.zero;
        Player.GetComponent<Rigidbody>().velocity = Vector3.zero;
        Player.GetComponent<Rigidbody>().AddForce(PushVector * PushForce, ForceMode.Impulse);
        StartCoroutine(PlayerResetter(Explorer));
    }

    private IEnumerator PlayerResetter(Explore_Movement PlayerStater)
    {
        yield return new WaitForSeconds(0.35f);

        PlayerStater.Over_State = Explore_Movement.Player_States.Exploring;
    }
}
