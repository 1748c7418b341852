/*
 * Swaps PreHandyObjt for PostHandyObjt the first time HandyNpc is found inactive, then disables
 * itself so the swap happens only once.
 */
using UnityEngine;

public class ElizabethHandyDialogSwitcher : MonoBehaviour {
    public GameObject HandyNpc;

    public GameObject PreHandyObjt;
    public GameObject PostHandyObjt;

    public enum Staters {First, Second}
    public Staters CurrState;

    /// <summary>
    /// Every run starts with the pre object shown and the post object hidden, whatever the scene
    /// had set.
    /// </summary>
    void Start() {
        PreHandyObjt.SetActive(true);
        PostHandyObjt.SetActive(false);
        CurrState = Staters.First;
    }

    // Update is called once per frame
    void Update() {
        switch (CurrState) {
            case Staters.First:
                if (!HandyNpc.activeInHierarchy) {
                    PreHandyObjt.SetActive(false);
                    PostHandyObjt.SetActive(true);
                    CurrState = Staters.Second;
                    enabled = false;
                }
                break;
        }
    }
}
