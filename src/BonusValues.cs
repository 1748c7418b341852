/*
 * Holds two bonus flags and a cash fraction, all reset to false and zero when Start runs.
 */
using UnityEngine;

public class BonusValues : MonoBehaviour
{

    public bool BonusExp;
    public bool BonusItem;

    public int CashFraction;
    
    void Start()
    {
        BonusExp = false;
        BonusItem = false;

        CashFraction = 0;

    }
    
    void Update()
    {
        
    }



}
