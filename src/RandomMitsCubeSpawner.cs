/*
 * Keeps decorative cubes appearing around a platform. Every WaitTime seconds, while fewer than
 * MaxCubes objects are tagged "Counting 1", it spawns MitCube from ObjectPool in one of four bands
 * around ArenaPlat. Start builds the pool and all band limits once, so later platform changes do
 * not move the bands.
 */
using UnityEngine;

public class RandomMitsCubeSpawner : MonoBehaviour
{
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    public Component MitCube;
    public BoxCollider ArenaPlat;
    public float CloseOffset;
    public float FarOffset;
    public float SmallOffsetY;
    public float BigOffsetY;


    public int MaxCubes;

    public float WaitTime;
    private float Maxtime;

    private float MinX1;
    private float MinX2;
    private float MaxX1;
    private float MaxX2;

    private float MinZ1;
    private float MinZ2;
    private float MaxZ1;
    private float MaxZ2;
    
    private float MinY;
    private float MaxY;

    void Start(){
        ObjectPool.CreatePool(MitCube);

        // Each side band runs from CloseOffset to FarOffset beyond the edge: with bounds.min.x -5,
        // CloseOffset 2 and FarOffset 6, the left band is -11 to -7.
        MinX1 = ArenaPlat.bounds.min.x - FarOffset;
        MaxX1 = ArenaPlat.bounds.min.x - CloseOffset;

        MaxX2 = ArenaPlat.bounds.max.x + FarOffset;
        MinX2 = ArenaPlat.bounds.max.x + CloseOffset;



        MinZ1 = ArenaPlat.bounds.min.z - FarOffset;
        MaxZ1 = ArenaPlat.bounds.min.z - CloseOffset;

        MaxZ2 = ArenaPlat.bounds.max.z + FarOffset;
        MinZ2 = ArenaPlat.bounds.max.z + CloseOffset;

        // The height band is measured from the collider's world bounds center.y plus the two offsets.
        MinY = ArenaPlat.bounds.center.y + SmallOffsetY;
        MaxY = ArenaPlat.bounds.center.y + BigOffsetY;
    }
    
    // Update is called once per frame
    void Update() {
        MitsSpawnerM();
    }


    void MitsSpawnerM(){
        if(Time.time > Maxtime && (GameObject.FindGameObjectsWithTag("Counting 1").Length < MaxCubes)){
            // Cases 0 and 1 use the left and right x bands, with z between the inner edges of the
            // front and back bands. Cases 2 and 3 use the front and back z bands, with x between
            // the inner edges of the side bands.
            switch(Trackingtong.RandomizerMethod(4, 0, 4000, 0)){
                case(0):
                    ObjectPool.Spawn(MitCube, new Vector3( Random.Range(MinX1, MaxX1), Random.Range(MinY, MaxY), Random.Range(MaxZ1, MinZ2) )); break;
                case(1):
                    ObjectPool.Spawn(MitCube, new Vector3( Random.Range(MinX2, MaxX2), Random.Range(MinY, MaxY), Random.Range(MaxZ1, MinZ2) )); break;
                case(2):
                    ObjectPool.Spawn(MitCube, new Vector3( Random.Range(MaxX1, MinX2), Random.Range(MinY, MaxY), Random.Range(MinZ1, MaxZ1) )); break;
                case(3):
                    ObjectPool.Spawn(MitCube, new Vector3( Random.Range(MaxX1, MinX2), Random.Range(MinY, MaxY), Random.Range(MinZ2, MaxZ2) )); break;
            }
            // Maxtime starts at 0, so the first spawn happens on the first frame.
            Maxtime = Time.time + WaitTime;
        }
    }
}
