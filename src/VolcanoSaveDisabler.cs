/*
 * Checks the SalserissimoDefeatedSequence key on enable. When it is 1, the save booth's dialog
 * manager and collider are turned off and BrbAnim plays. Otherwise NormalAnim plays and this
 * object deactivates itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class VolcanoSaveDisabler : MonoBehaviour
{
    public GameObject SaveBooth;
    public string BrbAnim;
    public string NormalAnim;

    void OnEnable()
    {
        if (PlayerPrefs.GetInt("SalserissimoDefeatedSequence") == 1)
        {
            BoothDisablerM();
        }
        else
        {
            if (PlayerPrefs.GetInt("SalserissimoDefeatedSequence") == 1)
            {
                BoothDisablerM();
            }
            else
            {
                SaveBooth.GetComponent<tk2dSpriteAnimator>().Play(NormalAnim);
                this.gameObject.SetActive(false);
            }
        }
    }

    private void Update()
    {

    }

    /// <summary>
    /// The booth object itself stays active; only its interaction parts are turned off.
    /// </summary>
    void BoothDisablerM()
    {
        SaveBooth.GetComponent<SaveBoothDialogManager>().enabled = false;
        SaveBooth.GetComponent<Collider>().enabled = false;
        SaveBooth.GetComponent<tk2dSpriteAnimator>().Play(BrbAnim);
    }
}
