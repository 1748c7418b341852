/*
 * Serializable recipe entry: cocktail name, ingredient list, item id and icon.
 */
using UnityEngine;

[System.Serializable]
public class CocktailsBuilder  {

	public string Cocktail;
	public KitchenDrinksMixScript.KitchenItems[] Recipe;
	public int ItemId;
	public Texture2D DrinkIcon;

}
