// Stand-in for 2D Toolkit's tk2dBaseSprite, the base of tk2dSprite and tk2dTiledSprite: holds the sprite's
// collection, sprite id, colour, scale, flip and sorting order; no mesh is built and nothing is drawn.
using System;
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class tk2dBaseSprite : MonoBehaviour
{
	[SerializeField] tk2dSpriteCollectionData collection;
	[SerializeField] int _spriteId;
	[SerializeField] Color _color = Color.white;
	[SerializeField] Vector3 _scale = new Vector3(1f, 1f, 1f);
	[SerializeField] int _sortingOrder;

	public tk2dSpriteCollectionData Collection
	{
		get { return collection; }
		set { collection = value; }
	}

	public int spriteId
	{
		get { return _spriteId; }
		set { _spriteId = value; }
	}

	public Color color
	{
		get { return _color; }
		set { _color = value; }
	}

	public Vector3 scale
	{
		get { return _scale; }
		set { _scale = value; }
	}

	// As in 2D Toolkit, a flip is the sign of the scale on that axis.
	public bool FlipX
	{
		get { return _scale.x < 0f; }
		set { _scale.x = value ? -Math.Abs(_scale.x) : Math.Abs(_scale.x); }
	}

	public bool FlipY
	{
		get { return _scale.y < 0f; }
		set { _scale.y = value ? -Math.Abs(_scale.y) : Math.Abs(_scale.y); }
	}

	public int SortingOrder
	{
		get { return _sortingOrder; }
		set { _sortingOrder = value; }
	}

	// The definition the sprite id points at in its collection; a sprite without a collection gets a blank one.
	public tk2dSpriteDefinition CurrentSprite
	{
		get { return BlankIfNone().GetDefinition(_spriteId); }
	}

	// Looks the name up in the collection; a name the collection lacks is added to it as a blank sprite.
	public void SetSprite(string spriteName)
	{
		_spriteId = BlankIfNone().GetSpriteIdByName(spriteName);
	}

	tk2dSpriteCollectionData BlankIfNone()
	{
		if (collection == null)
		{
			collection = new tk2dSpriteCollectionData();
		}
		return collection;
	}
}
