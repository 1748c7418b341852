/*
 * Each frame, once the player is found, picks the black filter when the player is above this
 * object and the white one otherwise. It hands that texture to every listed door script that is in
 * its Off state.
 */
using UnityEngine;

public class FiltersChangerScr : MonoBehaviour
{
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    private Transform PlayerS;
    public Texture2D WhiteFilter;
    public Texture2D BlackFilter;

    public SameSceneDoorScript[] Scripters;

    // Update is called once per frame
    void Update()
    {
        if (PlayerS == null)
        {
            PlayerS = Trackingtong.PlayerFindingMethod3().transform;
        }
        else
        {
            if (PlayerS.position.y > transform.position.y)
            {
                MakeFiltersM(BlackFilter);
            }
            else
            {
                MakeFiltersM(WhiteFilter);
            }
        }

    }

    private void MakeFiltersM(Texture2D FIltor)
    {
        // The last door's current texture decides whether to act at all, and doors that are not
        // Off keep their texture.
        if (Scripters.Length > 0 && Scripters[Scripters.Length - 1].BlackFilter != FIltor)
        {
            for (int I = 0; I < Scripters.Length; I++)
            {
               if (Scripters[I].CurrState == SameSceneDoorScript.TeleporterStates.Idling)
                {
                    Scripters[I].BlackFilter = FIltor;
                }
            }
        }

    }
}
