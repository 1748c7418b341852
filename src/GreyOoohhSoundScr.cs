/*
 * Plays a random clip from Sounds, only while its AudioSource is idle, in three cases: when the
 * player is tossed, when the grey kid leaves the stunned state, and while the player attacks the
 * kid while it is stuck. Each case rolls a percent chance. CanSound1 and CanSound2 stop repeats
 * until their condition ends, and Sounds must not be empty when a clip plays.
 */
using UnityEngine;

public class GreyOoohhSoundScr : MonoBehaviour
{
  public GameObject PlayerS;
  public Explore_Movement Explorer;
  public GrayKidFightScript GreyScr;
  public GrayKidFightScript.InCombatStates CurrState;
  public GrayKidFightScript.InCombatStates PreState;

  private bool CanSound1;
  private bool CanSound2;
  public int PlayerSoundChance;
  public int GreyKidSoundChance;
  
    // Start is called before the first frame update
    void Start()
    {
      PlayerS = Trackingtong.PlayerFindingMethod3();
    Explorer = PlayerS.GetComponent<Explore_Movement>();
    }

    // Update is called once per frame
    void Update()
    {
      if (!GetComponent <AudioSource>().isPlaying) {
        if (Explorer.Over_State == Explore_Movement.Player_States.Tossed) {
          // A chance of 30 becomes 3000 against a roll of 0–9999, about 30%; a failed roll is
          // tried again next frame while the toss lasts.
          if (PlayerSoundChance * 100 >= Random.Range (0, 10000) && CanSound1) {
            GetComponent <AudioSource>().PlayOneShot(Sounds[Random.Range(0, Sounds.Length)]);
            CanSound1 = false;

          }
        } else {
          CanSound1 = true;
        }

        if (GreyScr.CurrMode == GrayKidFightScript.AttackModes.InCombat) {
          CurrState = GreyScr.CurrCombatState;
          if (PreState != CurrState) {
            if (PreState == GrayKidFightScript.InCombatStates.Stunned) {
              if (GreyKidSoundChance * 100 >= Random.Range (0, 10000)) {
                GetComponent <AudioSource>().PlayOneShot(Sounds[Random.Range(0, Sounds.Length)]);
              }
            }
            // PreState only updates while the source is idle and the kid is in combat, so a state
            // change that happens during a clip is noticed afterwards.
            PreState = CurrState;
          } else {
            if (PreState == GrayKidFightScript.InCombatStates.Stuck && Explorer.IsAttacking) {
                if (GreyKidSoundChance * 100 >= Random.Range (0, 10000) && CanSound2) {
                  GetComponent <AudioSource>().PlayOneShot(Sounds[Random.Range(0, Sounds.Length)]);
                  CanSound2 = false;
                }
            } else {
              CanSound2 = true;
            }
          }
        }
      }
    }

    public AudioClip[] Sounds;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
}
