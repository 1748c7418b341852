using UnityEngine;

[System.Serializable]
public class StoreItemsBuilderScript
{
    //holds the values and information of what happens when a shop items is bought
    public int BasePrice;
    public string ItemName;
    public string ItemLine1;
    public string ItemLine2;
    public string ItemLine3;
    public string ItemLine4;
}
