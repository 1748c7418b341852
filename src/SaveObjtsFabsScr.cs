/*
 * Creates an object pool for each of six prefabs in Start and offers one spawn method per prefab.
 * Four of the spawners first look for an active scene object named after the prefab with "(Clone)"
 * appended, so at most one active copy of each exists. The file saver and journal spawners have no
 * such check and spawn on every call.
 */
using UnityEngine;

public class SaveObjtsFabsScr : MonoBehaviour {
    public Component LaggedLoaderFab;
    public Component SaverFab;
    public Component VisualSavingFab;
    public Component JournalFab;
    public Component FileSaverFab;
    public Component RunningCommiterFab;
    public LaggedSceneLoaderScr.FiltertModes FiltertModd;
	// Use this for initialization
	void Start () {

        // The pools are created here, so the Spawn methods below rely on Start having run first.
        ObjectPool.CreatePool(LaggedLoaderFab);
        ObjectPool.CreatePool(SaverFab);
        ObjectPool.CreatePool(VisualSavingFab);
        ObjectPool.CreatePool(JournalFab);
        ObjectPool.CreatePool(FileSaverFab);
        ObjectPool.CreatePool(RunningCommiterFab);
	}
    public void SpawnRunningCommiter()
    {
        // Unity names instantiated objects with a "(Clone)" suffix; GameObject.Find only returns
        // active objects, so an inactive clone does not stop a new spawn.
        if (!GameObject.Find(RunningCommiterFab.name + "(Clone)"))
        {
            ObjectPool.Spawn(RunningCommiterFab);
        }
    }
    public void SpawnFileSaver()
    {
        ObjectPool.Spawn(FileSaverFab);
    }
    public void SpawnJournal()
    {
        ObjectPool.Spawn(JournalFab);
    }
    public void SpawnLaggedLoader()
    {
        if (!GameObject.Find(LaggedLoaderFab.name + "(Clone)"))
        {
            ObjectPool.Spawn(LaggedLoaderFab);
        }
    }
    public void SpawnSaverFab()
    {

        if (!GameObject.Find(SaverFab.name + "(Clone)"))
        {
            ObjectPool.Spawn(SaverFab);
        }
    }
    public void SpawnVisualSaveFab()
    {
        if (!GameObject.Find(VisualSavingFab.name + "(Clone)"))
        {
            ObjectPool.Spawn(VisualSavingFab);
        }
    }
}
