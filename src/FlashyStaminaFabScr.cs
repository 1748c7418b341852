/*
 * Sends a set of pooled pieces from where this object appears to a point beside the stamina bar.
 * On enable it finds the player's movement script and the bar, works out the target point, gives
 * each piece that target plus the shared scale and parameter values, and turns the pieces on.
 * While Active, each frame checks whether any piece is still on; once none are, it goes Inactive.
 * Until then it watches the player's facing, and after each flip it recomputes the target from the
 * bar's current position and hands it to pieces still travelling.
 */
using System.Collections.Generic;
using UnityEngine;

public class FlashyStaminaFabScr : MonoBehaviour {

    public List<FloatsBuilder> Values = new List<FloatsBuilder>();

    public Vector2 StaminaBarOffset;

    private Vector3 TargetGamePos;
    private GameObject TargetBar;

    public GameObject[] Pieces;
    private Explore_Movement Explorer;

    public Vector3 MinScale;
    public Vector3 MaxScale;

    public Color[] PiecesColor;

    /// <summary>
    /// False means the target must be recomputed on the next Active frame; it is cleared on enable
    /// and whenever the facing flips.
    /// </summary>
    public bool SettedCoordinate;

    public enum PlayerLookDirs
    {
        LookingLeft,
        LookingRight
    }
    public PlayerLookDirs LookDirs;

    public enum Staters
    {
        Active,
        Inactive,
        InPool
    }
    public Staters CurrState;

    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    private void OnEnable()
    {
        SettedCoordinate = false;
        
        // The lookups run only while TargetBar is unset, so a pooled object that is re-enabled
        // keeps both cached references.
        if (TargetBar == null)
        {
            Explorer = Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>();
            TargetBar = GameObject.FindWithTag("Stamina Bar");
        }

        Vector3 Stammer = TargetBar.transform.position;
        // The target sits 0.01 further along z than the bar; for example, a bar at (3, 2, 0) with
        // offset (0.5, -0.2) gives (3.5, 1.8, 0.01).
        TargetGamePos = new Vector3(Stammer.x + StaminaBarOffset.x, Stammer.y + StaminaBarOffset.y, Stammer.z + 0.01f);
        // The starting facing is taken from the player's left or EnemyLeft flags, so the first
        // flip is judged against it.
        if (Explorer.left || Explorer.EnemyLeft) { LookDirs = PlayerLookDirs.LookingLeft; }else { LookDirs = PlayerLookDirs.LookingRight; }

        ActivatePiecesScr();
        CurrState = Staters.Active;

        // Reads index 9, so Values needs at least ten entries.
        GetComponent<Light>().intensity = Values[9].ParamValue;
    }

    private void Update()
    {
        UberM();
    }
    private void UberM()
    {
        switch (CurrState)
        {
            case Staters.Active:
                ActiveM();
                break;
            case Staters.Inactive:
                break;
            case Staters.InPool:
                break;
        }
    }
    private void ActiveM()
    {
        var Forst = true;
        // Forst stays true only when no piece is active in the hierarchy; an empty Pieces array
        // therefore goes Inactive on the first frame, and only OnEnable sets Active again.
        for (int i = 0; i < Pieces.Length; i++) { if (Pieces[i].activeInHierarchy) { Forst = false; break; } }
        if (Forst) { CurrState = Staters.Inactive; }
        else
        {
            SideSwitchingDetectM();
            PiecesPosSetterM();
        }
    }
    /// <summary>
    /// Only flips LookDirs and clears SettedCoordinate; PiecesPosSetterM acts on the flag in the
    /// same frame.
    /// </summary>
    private void SideSwitchingDetectM()
    {
        switch (LookDirs)
        {
            case PlayerLookDirs.LookingLeft:
                if (Explorer.right || Explorer.EnemyRight)
                {
                    SettedCoordinate = false;
                    LookDirs = PlayerLookDirs.LookingRight;
                }
                break;
            case PlayerLookDirs.LookingRight:
                if (Explorer.left || Explorer.EnemyLeft)
                {
                    SettedCoordinate = false;
                    LookDirs = PlayerLookDirs.LookingLeft;
                }
                break;
            default:
                break;
        }
    }
    private void PiecesPosSetterM()
    {
        if (!SettedCoordinate)
        {
            Vector3 Stammer = TargetBar.transform.position;
            TargetGamePos = new Vector3(Stammer.x + StaminaBarOffset.x, Stammer.y + StaminaBarOffset.y, Stammer.z + 0.01f);

            FlashyStaminaFabPieceScr PieceScr = new FlashyStaminaFabPieceScr(); 
            for (int i = 0; i < Pieces.Length; i++) {
                PieceScr = Pieces[i].GetComponent<FlashyStaminaFabPieceScr>();
                // Only pieces still in GoingToTarget get the new EndPos; pieces in any other state
                // keep the end point they already have.
                if (PieceScr.CurrState == FlashyStaminaFabPieceScr.Staters.GoingToTarget)
                {
                    PieceScr.EndPos = TargetGamePos;
                }
            }
            SettedCoordinate = true;
        }

    }

    private void ActivatePiecesScr()
    {
        FlashyStaminaFabPieceScr PieceScr = new FlashyStaminaFabPieceScr();
        for (int i = 0; i < Pieces.Length; i++) {
            PieceScr = Pieces[i].GetComponent<FlashyStaminaFabPieceScr>();
            // TargetPos is refreshed on every enable, but Values and the scales are copied only
            // the first time; Values is a List, so every piece shares this component's list
            // object.
            PieceScr.TargetPos = TargetGamePos;
            if (!PieceScr.Initialized)
            {
                PieceScr.Values = Values;
                PieceScr.MinScale = MinScale;
                PieceScr.MaxScale = MaxScale;
                PieceScr.Initialized = true;
            }
            // Each piece is switched on only after its fields have been assigned.
            Pieces[i].SetActive(true);
        }
    }
}
