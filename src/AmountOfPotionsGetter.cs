/*
 * Shows in a TextMesh how many items with ItemID 0 the player's inventory holds. The count is
 * taken on each enable and written once by the first Update, which then disables the script. For
 * example, IDs 0, 3, 0 show 2.
 */
using UnityEngine;

public class AmountOfPotionsGetter : MonoBehaviour
{
    private PlayerInventory Getter;
    private int Setter;
    private int Prestter;
    private bool Enabledos;
    void OnEnable()
    {
        Setter = 0;
        if (GameObject.FindWithTag("Player"))
        {
            Getter = GameObject.FindWithTag("Player")
                .GetComponent<PlayerInventory>();
        }
        if (Getter.Inventory.Count > 0)
        {
            for (int i = 0; i < Getter.Inventory.Count; i++)
            {
                if (Getter.Inventory[i].ItemID == 0)
                {
                    Setter = Setter + 1;
                    Prestter = Setter;
                }
                if (i == Getter.Inventory.Count)
                {
                    Enabledos = false;
                }
            }
        }
        // An empty inventory shows 0.
        if (Getter.Inventory.Count == 0)
        {
            Setter = 0;
            Prestter = Setter;
        }
    }

    void Update()
    {
        GetComponent<TextMesh>().text = Setter.ToString();
        enabled = false;
    }
}
