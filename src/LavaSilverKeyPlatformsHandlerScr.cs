using UnityEngine;

public class LavaSilverKeyPlatformsHandlerScr : MonoBehaviour
{
    [HideInInspector]
    public PlatformScript[] PlatsScrs;
    [HideInInspector]
    public BoxCollider[] Boxers;
    // Start is called before the first frame update
    void Start()
    {
        // Both arrays are filled once here; children added later are never handled.
        PlatsScrs = GetComponentsInChildren<PlatformScript>();
        Boxers = GetComponentsInChildren<BoxCollider>();
    }

    // Update is called once per frame
    void Update()
    {
        if (PlatsScrs.Length != 0)
        {
            for (int i = 0; i < PlatsScrs.Length; i++)
            {
                if (PlatsScrs[i].enabled) { PlatsScrs[i].enabled = false; }
                // Boxers[i] is paired with PlatsScrs[i] by index, so each platform's collider is
                // re-enabled every frame while its movement script stays off.
                if (!Boxers[i].enabled) { Boxers[i].enabled = true; }
            }
        }
    }
}
