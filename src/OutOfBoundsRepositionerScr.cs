/*
 * Keeps the player inside the level. Start reads the area's x and y extents from the child
 * BoxColliders. After the first 100 frames, Update checks each frame whether the player has left
 * this area. When the player is outside this area and every other such area, only the repositioner
 * nearest the player resets them. The reset goes through the scene's player spawner when one is
 * present, otherwise to ResetPos. Touching one of these colliders also resets the player directly.
 */
using System.Collections.Generic;
using UnityEngine;

public class OutOfBoundsRepositionerScr : MonoBehaviour
{
    /// <summary>
    /// When true, the player is always moved straight to ResetPos and the spawner is skipped.
    /// </summary>
    public bool UseInstaPos;
    public Vector3 ResetPos;
    /// <summary>
    /// Filled in Start in the order min x, max x, min y, max y. It stays empty when no BoxCollider
    /// is found in this hierarchy.
    /// </summary>
    public List<float> Floaties = new();
    Transform PlayerFormer;
    readonly PlayerTrackingFunctions Trackingtong = new();

    void OnCollisionEnter(Collision Detektor)
    {
        // Collision contact with a Player-tagged object resets at once, without the bounds checks
        // used in Update.
        if (Detektor.gameObject.tag == "Player")
        {
            ActM(Detektor.gameObject);
        }
    }

    void OnCollisionStay(Collision Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            ActM(Detektor.gameObject);
        }
    }

    /// <summary>
    /// Reset order: instant position if set; otherwise the spawner's PlayerPosResetM when the
    /// "Character Spawner" object has a ScenePlayerSpawner; otherwise ResetPos. The lookup by name
    /// only finds active objects.
    /// </summary>
    void ActM(GameObject Objtt)
    {
        if (UseInstaPos == true)
            Objtt.transform.position = ResetPos;
        else
        {
            if (GameObject.Find("Character Spawner") != false)
            {
                if (GameObject.Find("Character Spawner").GetComponent<ScenePlayerSpawner>() != false)
                {
                    GameObject.Find("Character Spawner").GetComponent<ScenePlayerSpawner>().PlayerPosResetM();
                }
                else
                    Objtt.transform.position = ResetPos;
            }
            else
            {
                Objtt.gameObject.transform.position = ResetPos;
            }
        }
    }

    void Start()
    {
        // Includes a BoxCollider on this object itself as well as on its children.
        BoxCollider[] AllCols = GetComponentsInChildren<BoxCollider>();
        if (AllCols.Length != 0)
        {
            // The sentinels 1000 and -1000 are only starting values, so a minimum above 1000 or a
            // maximum below -1000 is stored as the sentinel. For example, boxes spanning x -5..3
            // and 2..10 give Floaties[0] -5 and Floaties[1] 10.
            float Temper = 1000;
            for (int i = 0; i < AllCols.Length; i++)
            {
                if (AllCols[i].bounds.min.x < Temper)
                    Temper = AllCols[i].bounds.min.x;
            }
            Floaties.Add(Temper);

            Temper = -1000;
            for (int i = 0; i < AllCols.Length; i++)
            {
                if (AllCols[i].bounds.max.x > Temper)
                    Temper = AllCols[i].bounds.max.x;
            }
            Floaties.Add(Temper);

            Temper = 1000;
            for (int i = 0; i < AllCols.Length; i++)
            {
                if (AllCols[i].bounds.min.y < Temper)
                    Temper = AllCols[i].bounds.min.y;
            }
            Floaties.Add(Temper);

            Temper = -1000;
            for (int i = 0; i < AllCols.Length; i++)
            {
                if (AllCols[i].bounds.max.y > Temper)
                    Temper = AllCols[i].bounds.max.y;
            }
            Floaties.Add(Temper);
        }
    }

    void Update()
    {
        // Time.frameCount counts from application start, so no tracking or reset happens during
        // the first 100 frames.
        if (Time.frameCount > 100)
        {
            if (PlayerFormer == null)
            {
                PlayerFormer = Trackingtong.PlayerFindingMethod3().transform;
            }
            else
            {
                if (Trackingtong.IfObjectInBounds(true, PlayerFormer, Floaties[0], Floaties[1], Floaties[2], Floaties[3]) == false)
                {
                    bool FlungMarker = true;
                    List<OutOfBoundsRepositionerScr> ObjectsInter = new();
                    List<GameObject> TotalObjtsList = new();
                    // Collects every active GameObject, then keeps the other repositioners. This
                    // scan runs on every frame the player is outside this area.
                    Trackingtong.AddObjtsToListM(ref TotalObjtsList, FindObjectsOfType(typeof(GameObject)) as GameObject[]);

                    for (int i = 0; i < TotalObjtsList.Count; i++)
                    {
                        if (TotalObjtsList[i].GetComponent<OutOfBoundsRepositionerScr>() != false && TotalObjtsList[i] != gameObject)
                        {
                            ObjectsInter.Add(TotalObjtsList[i].GetComponent<OutOfBoundsRepositionerScr>());
                        }
                    }
                    if (ObjectsInter.Count > 0)
                    {
                        for (int i = 0; i < ObjectsInter.Count; i++)
                        {
                            // If the player is inside any other repositioner's area, they are not
                            // out of the level, and nothing is done.
                            if (Trackingtong.IfObjectInBounds(true, PlayerFormer, ObjectsInter[i].Floaties[0], ObjectsInter[i].Floaties[1], ObjectsInter[i].Floaties[2], ObjectsInter[i].Floaties[3]) == true)
                                FlungMarker = false;
                        }
                    }
                    if (FlungMarker == true)
                    {
                        // Finds the distance from the player to the closest other repositioner's
                        // transform.
                        float Holder = 1000000;
                        if (ObjectsInter.Count > 0)
                        {
                            for (int i = 0; i < ObjectsInter.Count; i++)
                            {
                                if (Vector3.Distance(ObjectsInter[i].gameObject.transform.position, PlayerFormer.position) < Holder)
                                    Holder = Vector3.Distance(ObjectsInter[i].gameObject.transform.position, PlayerFormer.position);
                            }
                        }
                        // Only the strictly closest repositioner acts, so the player is reset
                        // once. For example, this one at 4 units and another at 7 gives Holder 7,
                        // so this one resets while the other sees Holder 4 and waits. With equal
                        // distances, neither acts.
                        if (Vector3.Distance(transform.position, PlayerFormer.position) < Holder)
                            ActM(PlayerFormer.gameObject);
                    }
                }
            }
        }
    }
}
