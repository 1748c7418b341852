/*
 * Scatters pooled debris stones across the level once, then switches itself off. Awake pools every
 * stone prefab, picks a stone count and reads the saved "TakenByGhost" flag to choose the starting
 * state. In SpawningNormals, Update spawns at once. In AwaitingPlayer it first finds the player
 * and waits until the player is face-planting, then also drops stones around them. Either path
 * spawns the stones, destroys every FixedJoint in the scene and deactivates the object, so
 * spawning runs only once. Values is read by index 0 to 9 as the bounds of the random ranges.
 */
using System.Collections.Generic;
using UnityEngine;

public class FallenTrivialityStonesSpawnerScr : MonoBehaviour
{
    GameObject PlayerS;

    public int MinStonesAmount, MaxStonesAmount;
    /// <summary>
    /// Random.Range with ints excludes the maximum, so this holds a value from MinStonesAmount to
    /// MaxStonesAmount - 1.
    /// </summary>
    int StonesAmount;

    [Range(0,1)]
    public float MinPlayerStonesFrac, MaxPlayerStonesFrac;
    /// <summary>
    /// The share of StonesAmount that lands around the player; the normal loop spawns the rest.
    /// </summary>
    float PlayerStonesFrac;

    // Whole Arrays
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();

    // Styles lists and selections
    public Component[] StoneFabs;

    // Classes
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    private void Awake()
    {
        for(int I = 0; I < StoneFabs.Length; I++)
        {
            ObjectPool.CreatePool(StoneFabs[I]);
        }

        StonesAmount = UnityEngine.Random.Range(MinStonesAmount, MaxStonesAmount);

        if(PlayerPrefs.GetInt("TakenByGhost") == 1)
        {
            PlayerStonesFrac = UnityEngine.Random.Range(MinPlayerStonesFrac, MaxPlayerStonesFrac);
            // The player may not exist yet, so the spawn waits in AwaitingPlayer until Update sees
            // the face-plant.
            CurrState = Staters.AwaitingPlayer;
        }
        else
        {
            PlayerStonesFrac = 0;
            CurrState = Staters.SpawningNormals;
        }
        
    }

    public enum Staters
    {
        SpawningNormals, AwaitingPlayer, SpawningPlayers
    }

    public Staters CurrState;


    private void Update()
    {
        switch (CurrState)
        {
            case Staters.SpawningNormals:
                SpawnNormalStonesM();
                CleanFabsJointsM();
                // Deactivating right after spawning stops Update from running this state again
                // next frame.
                gameObject.SetActive(false);
               
                break;

            case Staters.AwaitingPlayer:
                if(PlayerS == null)
                {
                    // Retried every frame until the lookup returns a player; the state check below
                    // only starts once it has one.
                    PlayerS = Trackingtong.PlayerFindingMethod3();
                }
                else
                {
                    if(PlayerS.GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.FacePlanting)
                    {
                        CurrState = Staters.SpawningPlayers;
                    }
                }
                break;

            case Staters.SpawningPlayers:
                SpawnNormalStonesM();
                SpawnPlayerStonesM();
                CleanFabsJointsM();
                gameObject.SetActive(false);
                break;
        }
    }
    
    void SpawnPlayerStonesM()
    {
        Vector3 Pooser = PlayerS.transform.position;

        for(int I = 0; I < StonesAmount * PlayerStonesFrac; I++)
        {
            SpawnStoneAtM(new Vector3
                (
                Pooser.x + UnityEngine.Random.Range(Values[6].ParamValue,Values[7].ParamValue),
                Pooser.y + UnityEngine.Random.Range(Values[8].ParamValue,Values[9].ParamValue),
                Pooser.z + (I > (StonesAmount * PlayerStonesFrac / 2) ? 1 : -1) * (Values[5].ParamValue * I)
                )
                );
        }
    }

    /// <summary>
    /// Destroys every FixedJoint in the scene, not only those on the new stones, so it has to run
    /// after the spawn.
    /// </summary>
    void CleanFabsJointsM()
    {
        // Fixed joints that may accidentally fall during spawn
        FixedJoint[] Joiners = FindObjectsOfType(typeof(FixedJoint)) as FixedJoint[];
        if (Joiners.Length != 0)
        {
            for (int j = 0; j < Joiners.Length; j++)
            {
                Destroy(Joiners[j]);
            }
        }
    }

    void LookForTaggedsAndAdd(ref List<GameObject> Lister, string LookFor)
    {
    }

    void SpawnNormalStonesM()
    {
        // Stones are spread randomly in X/Y and line up behind Values[4] in Z, one Values[5] step
        // further back per stone.
        for(int I = 0; I < StonesAmount - Mathf.CeilToInt(StonesAmount * PlayerStonesFrac); I++)
        {
           SpawnStoneAtM( new Vector3(
                UnityEngine.Random.Range(Values[0].ParamValue, Values[1].ParamValue), 
                UnityEngine.Random.Range(Values[2].ParamValue, Values[3].ParamValue),
                Values[4].ParamValue - (Values[5].ParamValue * I)
                ));
        }
    }

    // TECHNICAL MERGE OF SPAWNPLAYERSTONESRM AND SPAWNNORMALSTONESM. JUST GIVE THE MADGIC PLACE
    void SpawnStoneAtM(Vector3 Pooser)
    {
        // Uses a random prefab from StoneFabs and a random roll around Z only, so the stones stay
        // in the 2.5D plane.
        ObjectPool.Spawn(StoneFabs[UnityEngine.Random.Range(0, StoneFabs.Length)],Pooser,Quaternion.Euler(0,0, UnityEngine.Random.Range(0f,360f)));
    }
}
