/*
 * Describes one inventory item: name, ID, text, icon, prefab, four integer values, four pick-up
 * lines and a type. Constructors either copy another item or build one from parameters, loading
 * assets from Resources by the item's name; each constructor fills a different subset of fields
 * and leaves the rest at their defaults.
 */
using UnityEngine;

[System.Serializable]
public class ItemAspects 
{
    public string ItemName;
    public int ItemID;
    public string ItemDescription;
    public Texture2D ItemIcon;
    public Component ItemPrefab;
    public int ItemValue1;
    public int ItemValue2;
    public int ItemValue3;
    public int ItemValue4;
    public string PickUpLine1;
    public string PickUpLine2;
    public string PickUpLine3;
    public string PickUpLine4;
    public enum ItemType {Weapon, Equipment, Consumable, QuestItem, ImportantItem, Cocktail, Salsa, Chilli};
    public ItemType TypeOfItem;

    /// <summary>
    /// Field-by-field copy; the icon and prefab references point to the same asset objects as the
    /// source.
    /// </summary>
    public ItemAspects(ItemAspects Aspecter)
    {
        ItemName = Aspecter.ItemName;
        ItemID = Aspecter.ItemID;
        ItemDescription = Aspecter.ItemDescription;
        ItemIcon = Aspecter.ItemIcon;
        ItemPrefab = Aspecter.ItemPrefab;
        ItemValue1 = Aspecter.ItemValue1;
        ItemValue2 = Aspecter.ItemValue2;
        ItemValue3 = Aspecter.ItemValue3;
        ItemValue4 = Aspecter.ItemValue4;
        PickUpLine1 = Aspecter.PickUpLine1;
        PickUpLine2 = Aspecter.PickUpLine2;
        PickUpLine3 = Aspecter.PickUpLine3;
        PickUpLine4 = Aspecter.PickUpLine4;
        TypeOfItem = Aspecter.TypeOfItem;
    }

    /// <summary>
    /// The only parameter constructor that also loads a prefab; ItemValue3 and ItemValue4 stay 0,
    /// and Resources.Load yields null when no asset matches the name.
    /// </summary>
    public ItemAspects(string Name, int ID, string Decription, int Value1, int Value2, ItemType Type, string Liner1, string Liner2, string Liner3, string Liner4)
    {
        ItemName = Name;
        ItemID = ID;
        ItemDescription = Decription;
        ItemValue1 = Value1;
        ItemValue2 = Value2;
        PickUpLine1 = Liner1;
        PickUpLine2 = Liner2;
        PickUpLine3 = Liner3;
        PickUpLine4 = Liner4;
        TypeOfItem = Type;
        ItemIcon = Resources.Load<Texture2D>("Item Icons/" + Name);
        ItemPrefab = Resources.Load<Component>("Item Prefabs/" + Name);
    }

    /// <summary>
    /// Loads only the icon; the prefab and all pick-up lines stay null.
    /// </summary>
    public ItemAspects(string Name, int ID, string Decription, int Value1, int Value2, int Value3, int Value4,  ItemType Type)
    {
        ItemName = Name;
        ItemID = ID;
        ItemDescription = Decription;
        ItemValue1 = Value1;
        ItemValue2 = Value2;
        ItemValue3 = Value3;
        ItemValue4 = Value4;
        TypeOfItem = Type;
        ItemIcon = Resources.Load<Texture2D>("Item Icons/" + Name);
    }

    /// <summary>
    /// Sets every field except ItemPrefab, which stays null.
    /// </summary>
    public ItemAspects(string Name, int ID, string Decription, int Value1, int Value2, int Value3, int Value4, ItemType Type, string Liner1, string Liner2, string Liner3, string Liner4)
    {
        ItemName = Name;
        ItemID = ID;
        ItemDescription = Decription;
        ItemValue1 = Value1;
        ItemValue2 = Value2;
        ItemValue3 = Value3;
        ItemValue4 = Value4;
        PickUpLine1 = Liner1;
        PickUpLine2 = Liner2;
        PickUpLine3 = Liner3;
        PickUpLine4 = Liner4;
        TypeOfItem = Type;
        ItemIcon = Resources.Load<Texture2D>("Item Icons/" + Name);
    }

    /// <summary>
    /// All other fields keep their defaults; only ItemID is given 99999.
    /// </summary>
    public ItemAspects()
    {
        ItemID = 99999;
    }
}
