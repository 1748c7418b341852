/*
 * A laser emitter on the bomb that stays idle until ActivateMeM, then each frame grows its tiled
 * sprite's height to a limit, holds for a set time, shrinks and ends in Done. During every active
 * frame a linecast along transform.up, as long as the current beam, sets PlayerInRange, which the
 * bomb polls in ShootingM. DeactivateMeM cuts straight to shrinking.
 */
using System.Collections.Generic;
using UnityEngine;

public class PoladroidBombLaserPointScr : MonoBehaviour
{
    #region variables
    /// <summary>
    /// Indices: 0 hold deadline, 1 hold start, 2 current time, 3 growth per frame, 4 length per
    /// unit of height, 5 current beam length, 6 maximum height, 7 hold duration, 8 shrink per
    /// frame.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    public bool PlayerInRange;
    public GameObject LaserObjt;
    tk2dTiledSprite LaserSpritter;
    //Tasks
    public enum Staters { Inactive, Growing, Holding, Shrinking, Done }
    public Staters CurrState;

    RaycastHit Hitt;

    #endregion
    #region OnEnable
    void OnEnable()
    {
        if (LaserSpritter == null) { LaserSpritter = LaserObjt.GetComponent<tk2dTiledSprite>(); }
        CurrState = Staters.Inactive;
    }
    #endregion
    #region Shenanigans
    void Update()
    {
        switch (CurrState)
        {
            case Staters.Growing: LineCastingM(); GrowingM(); break;
            case Staters.Holding: LineCastingM(); HoldingM(); break;
            case Staters.Shrinking: LineCastingM(); ShrinkingM(); break;

        }
    }
    void LineCastingM()
    { if(Physics.Linecast(transform.position,transform.position + transform.up * Values[5].ParamValue, out Hitt)) { if(Hitt.collider.gameObject.tag == "Player") { PlayerInRange = true; } else { PlayerInRange = false; } } else { PlayerInRange = false; } }
    void ShrinkingM()
    {
        float LaserScale = LaserSpritter.dimensions.y;
        // When one more step would reach zero or below, the beam is hidden and the point is Done.
        if (LaserScale <= Values[8].ParamValue) { LaserObjt.SetActive(false); CurrState = Staters.Done; return; }
        else { LaserScale = LaserScale - Values[8].ParamValue; Values[5].ParamValue = LaserScale * Values[4].ParamValue; }

        Vector3 MovePos = LaserObjt.transform.localPosition;
        // The laser object is moved along local y to the current beam length as its height
        // changes.
        MovePos = new Vector3(MovePos.x, Values[5].ParamValue, MovePos.z);

        LaserSpritter.dimensions = new Vector2(LaserSpritter.dimensions.x, LaserScale);
        LaserObjt.transform.localPosition = MovePos;
    }
    /// <summary>
    /// Has no effect once the point is shrinking or done.
    /// </summary>
    public void DeactivateMeM() { if (CurrState != Staters.Shrinking && CurrState != Staters.Done) { CurrState = Staters.Shrinking; } }
    void HoldingM()
    { Values[2].ParamValue = Time.time; if (Values[2].ParamValue > Values[0].ParamValue) { if (GetComponentInParent<PoladroidBombFabScr>()) { GetComponentInParent<PoladroidBombFabScr>().PlayRecedingSoundM(); } CurrState = Staters.Shrinking; } }
    void GrowingM()
    {
        float LaserScale = LaserSpritter.dimensions.y;
        // The last growth step can overshoot: with max 10 and step 3 the height goes 0, 3, 6, 9,
        // 12 and holds at 12.
        if (LaserScale >= Values[6].ParamValue)
        {
            Values[2].ParamValue = Time.time;
            Values[1].ParamValue = Values[2].ParamValue;
            Values[0].ParamValue = Values[1].ParamValue + Values[7].ParamValue;
            CurrState = Staters.Holding;
        }
        else
        {
            LaserScale = LaserScale + Values[3].ParamValue;
            Values[5].ParamValue = LaserScale * Values[4].ParamValue;
        }

        Vector3 MovePos = LaserObjt.transform.localPosition;
        MovePos = new Vector3(MovePos.x, Values[5].ParamValue, MovePos.z);

        LaserSpritter.dimensions = new Vector2(LaserSpritter.dimensions.x, LaserScale);
        LaserObjt.transform.localPosition = MovePos;
    }

    #endregion
    #region Activate
    public void ActivateMeM()
    {
        LaserObjt.transform.localRotation = Quaternion.Euler(Vector3.zero);
        // Starts each shot from the emitter with zero height, so the linecast begins with a
        // zero-length beam.
        LaserObjt.transform.localPosition = new Vector3(0f, 0f, 0.0002f);
        LaserSpritter.dimensions = new Vector2(LaserSpritter.dimensions.x, 0f);
        LaserObjt.SetActive(true);
        CurrState = Staters.Growing;
    }
    #endregion
}
