using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Draws text and images as pooled UI objects keyed by an int hash; each hash maps to one object
/// until its scene is cleared or it is removed.
/// </summary>
public class DrawManagerScr : MonoBehaviour
{
    /// <summary>
    /// First instance claims the static slot in Awake; Update reclaims it if that instance is gone.
    /// </summary>
    public static DrawManagerScr Drawer;
    public NewUiFabStarterScript StarterScr;
    public Canvas DrawCanv;
    public RectTransform DrawCanvRect;
    public CanvasScaler ScalerScr;
    public Vector2 DrawRectDelta; //format is x = width, and y = height
    public Vector3 DrawRectScale; //format is x = width, and y = height
    public Vector2 PositionMultipliers; //we use this to multiply the set position by that
    public Vector2 BaseTargetPos; //this is the position that we would use as it will be modified later with offsets to give position
    public Vector2 Screener; //this will tell us both which screen we should use and the sizes of the said screen
    public Vector2 SizeMultipliers; //we use this to multiply the set size by that 
    public Vector2 TextSizeMultipliers;
    public Object TextFab; //this is an objects and not component because of the fact that directly assigning an object in the editor will return null
    public Object ImageFab; //this is an objects and not component because of the fact that directly assigning an object in the editor will return null
    public string ActiveScene; //this will guide us on when to clean up fabs

    public List<GameObject> SortingList = new List<GameObject>();
    private Dictionary<int, GameObject> GameObjectsCache = new Dictionary<int, GameObject>(); //this is where we will store the game objects

    //idel rect here is meant to say the sizeDelta setting we are using for the idel condition
    //there are two ratio so assigned these two variables at first
    public Vector2 IdelRezz = new Vector2(747f, 420f);
    public Vector2 IdelRezz2 = new Vector2(747f, 420f);
    public Vector2 IdelRect = new Vector2(1024f, 576f); //useful for the 16 x 9 resolution.
    public Vector2 IdelRect2 = new Vector2(1024f, 768f); //used for the 4 x 3 resolution.
    public Vector3 IdelScale = new Vector3(0.7294f, 0.7294f, 0.7294f);
    public Vector3 IdelScale2 = new Vector3(0.8575f, 0.98f, 0.7294f);
    /// <summary>
    /// An aspect within 0.1 of the check value counts as a match, so 1.3333 accepts roughly 1.2333
    /// to 1.4333.
    /// </summary>
    private float CheckOffset = 0.1f; //this is the amount of offset that we should check if the aspect ratio falls in that

    private void Awake()
    {
        if (Drawer == null)
        {
            Drawer = this;
        }
    }

    void Start()
    {
        ActiveScene = Application.loadedLevelName;

        StarterScr = this.GetComponent<NewUiFabStarterScript>();

        // Overrides the inspector values for the 4:3 case on every start.
        IdelRect2 = new Vector2(872f, 576f);
        IdelScale2 = new Vector3(0.8575f, 0.9805f, 0.7294f);
    }

    private void CreatePoolIfNotNullM(Component Fabber)
    {
        if (Fabber != null)
        {
            ObjectPool.CreatePool<Component>(Fabber);
        }
    }

    private bool CheckIfNotNullM(Component Fabber)
    {
        bool TempBit = false;
		if (Fabber != null)
        {
            TempBit = true;
        }
        return TempBit;
    }

    void Update()
    {
        // On a scene change all drawn children are destroyed before the new scene name is stored.
        if (Application.loadedLevelName != ActiveScene) //if we switch into a new scene
        {
            ClearThePrefabsM(); //clear up the active prefabs
            ActiveScene = Application.loadedLevelName;
        }

        if (Drawer == null)
        {
            Drawer = this;
        }

        float AspectTemp = Camera.main.aspect;
        // Near 4:3 the 872x576 rect and its scale are used; every other aspect falls back to the
        // 16:9 values.
        if (CheckIfCameraAspectRationIsCloseToM(1.3333f))
        {
            Screener = new Vector2(0f, Screen.height);
            DrawRectDelta = IdelRect2;
            DrawRectScale = IdelScale2;
            // Origin sits at the top, since positions are multiplied by a negative y multiplier;
            // for 16:9 this is 576 * 0.7294 = about 420.
            BaseTargetPos = new Vector2(0, DrawRectDelta.y * DrawRectScale.x);
        }
        else
        {
            Screener = new Vector2(0f, Screen.height);
            DrawRectDelta = IdelRect;
            DrawRectScale = IdelScale;
            BaseTargetPos = new Vector2(0, DrawRectDelta.y * DrawRectScale.x);
        }

        // Example for 16:9 with a 1024x576 reference: 1024/1024 * 0.7294 gives 0.7294 on x, same
        // on y.
        SizeMultipliers = new Vector2((DrawRectDelta.x / ScalerScr.referenceResolution.x) * DrawRectScale.x, (DrawRectDelta.y / ScalerScr.referenceResolution.y) * DrawRectScale.y);
        PositionMultipliers = new Vector2(SizeMultipliers.x, -SizeMultipliers.y);
        // Text is scaled by a quarter because DrawTextM sets the font size four times larger.
        TextSizeMultipliers = new Vector2(SizeMultipliers.x, SizeMultipliers.y) * 0.25f;
    }

    private bool CheckIfCameraAspectRationIsCloseToM(float CheckValue)
    {
        bool TempBit = false;
		if (Camera.main.aspect >= (CheckValue - CheckOffset) && Camera.main.aspect <= (CheckValue + CheckOffset))
        {
            TempBit = true;
        }
        return TempBit;
    }


    public void ClearThePrefabsM()
    {
        // GetComponentsInChildren includes this object's own RectTransform, so this object, the
        // scaler's object, the sorting parents and already destroyed entries are skipped; the cache
        // is not cleared, so later draws can find destroyed entries for old hashes.
        RectTransform[] Clearer = this.GetComponentsInChildren<RectTransform>();
        if (Clearer.Length != 0)
        {
            for (int k = 0; k < Clearer.Length; k++)
            {
                if (Clearer[k] != null && Clearer[k] != this.transform && Clearer[k].gameObject != ScalerScr.gameObject && !SortingList.Contains(Clearer[k].gameObject))
                {
                    DestroyImmediate(Clearer[k].gameObject);
                }
            }
        }
    }

    public void ClearSpecificFabM(int Hash)
    {
        GameObject TempGObj = null;

        // Border pieces are only cleared when the main hash is cached, and the cache entries are
        // left in place.
        if (GameObjectsCache.TryGetValue(Hash, out TempGObj))
        {
            //four extra hashes for the border strokes drawn by DrawTextWithBorderM below.
            int ThreeTemp1 = Animator.StringToHash(Hash.ToString() + "A");
            int ThreeTemp2 = Animator.StringToHash(Hash.ToString() + "B");
            int ThreeTemp3 = Animator.StringToHash(Hash.ToString() + "C");
            int ThreeTemp4 = Animator.StringToHash(Hash.ToString() + "D");

            if (GameObjectsCache.TryGetValue(Hash, out TempGObj))
            {
                DestroyImmediate(TempGObj);
            }
            if (GameObjectsCache.TryGetValue(ThreeTemp1, out TempGObj))
            {
                DestroyImmediate(TempGObj);
            }
            if (GameObjectsCache.TryGetValue(ThreeTemp2, out TempGObj))
            {
                DestroyImmediate(TempGObj);
            }
            if (GameObjectsCache.TryGetValue(ThreeTemp3, out TempGObj))
            {
                DestroyImmediate(TempGObj);
            }
            if (GameObjectsCache.TryGetValue(ThreeTemp4, out TempGObj))
            {
                DestroyImmediate(TempGObj);
            }
        }
    }


    ///////////////////DRAW BORDER METHODS///////////////////

    public void DrawTextWithBorderM(int Hash, int Depth, Color Colort, Rect DrawRect, string Texter, GUIStyle FontStyle, float OffsetValue, Color Colort2)
    {
        if (TextFab != null)
        {
            int ThreeTemp1 = Animator.StringToHash(Hash.ToString() + "A");
            int ThreeTemp2 = Animator.StringToHash(Hash.ToString() + "B");
            int ThreeTemp3 = Animator.StringToHash(Hash.ToString() + "C");
            int ThreeTemp4 = Animator.StringToHash(Hash.ToString() + "D");

            // Four copies shifted by OffsetValue left, right, up and down in the border color,
            // drawn before the main text so it sits on top within the same parent.
            DrawTextM(ThreeTemp1, Depth, Colort2, RectOffsetAdderM(DrawRect, OffsetValue, 0), Texter, FontStyle);
            DrawTextM(ThreeTemp2, Depth, Colort2, RectOffsetAdderM(DrawRect, -OffsetValue, 0), Texter, FontStyle);
            DrawTextM(ThreeTemp3, Depth, Colort2, RectOffsetAdderM(DrawRect, 0, OffsetValue), Texter, FontStyle);
            DrawTextM(ThreeTemp4, Depth, Colort2, RectOffsetAdderM(DrawRect, 0, -OffsetValue), Texter, FontStyle);

            DrawTextM(Hash, Depth, Colort, DrawRect, Texter, FontStyle);
        }
    }

    private Rect RectOffsetAdderM(Rect BaseRect, float OffsetX, float OffsetY)
    {
        Rect tempRect = BaseRect;
        tempRect = new Rect(tempRect.x + OffsetX, tempRect.y + OffsetY, tempRect.width, tempRect.height);
        return tempRect;
    }

    public void DrawTextM(int Hash, int Depth, Color Colort, Rect DrawRect, string Texter, GUIStyle FontStyle)
    {
        if (TextFab != null)
        {
            GameObject TempGObj = null;
            bool FirstTimer = false; //if this bit is turned on then it will do the first time assignments on the font
            
            if (!GameObjectsCache.TryGetValue(Hash, out TempGObj))
            {
				// Only the first call for a hash picks the parent from Depth; later Depth changes
				// do not move the object. SortingList must not be empty.
				Transform ParentTemp = SortingList[ParentLevelTurnerM(Depth)].transform;
				TempGObj = (GameObject)Instantiate(TextFab, ParentTemp.position, ParentTemp.rotation, ParentTemp);
                FirstTimer = true;
                GameObjectsCache.Add(Hash, TempGObj);
                // The prefab must carry DictionaryElementScript or this throws.
                TempGObj.GetComponent<DictionaryElementScript>().Hash = Hash;
            }

            //text comp
            Text TextComp = TempGObj.GetComponent<Text>();

            RectTransform RectComp = TempGObj.GetComponent<RectTransform>();

            if (TextComp != null)
            {
                // Font settings are copied only on creation; later GUIStyle changes are ignored
                // for that hash.
                if (FirstTimer)
                {
                    TextComp.font = FontStyle.font;
                    TextComp.fontStyle = FontStyle.fontStyle;
                    TextComp.fontSize = FontStyle.fontSize * 4;
                    TextComp.lineSpacing = FontStyle.lineHeight;
                    TextComp.supportRichText = FontStyle.richText;
                    TextComp.alignment = FontStyle.alignment;
                    if (RectComp != null)
                    {
                        RectComp.sizeDelta = DrawCanvRect.sizeDelta;
                    }
                }

                if (TextComp.color != Colort)
                {
                    TextComp.color = Colort;
                }

                if (TextComp.text != Texter)
                {
                    TextComp.text = Texter;
                }
            }

            if (RectComp != null)
            {
                // A width or height below 1 forces both to 1 so the scale never collapses to zero.
                if (DrawRect.width < 1f || DrawRect.height < 1f)
                {
                    DrawRect.width = 1f;
                    DrawRect.height = 1f;
                }
                RectComp.localScale = new Vector2(DrawRect.width * TextSizeMultipliers.x, DrawRect.height * TextSizeMultipliers.y);
                // Screen y grows downward, so the negative y multiplier turns DrawRect.y into a
                // downward offset from BaseTargetPos.
                RectComp.anchoredPosition = BaseTargetPos + ((new Vector2(DrawRect.x, DrawRect.y) * PositionMultipliers));
            }
        }
    }

    public void RemoveElement(int Hash)
    {
        GameObjectsCache.Remove(Hash);
    }

    private void TextWorkingM(GameObject Temper, Rect DrawRect)
    {
        if (Temper.GetComponent<RectTransform>())
        {
            RectTransform RectComp = Temper.GetComponent<RectTransform>();
            if (DrawRect.width < 1f || DrawRect.height < 1f)
            {
                DrawRect.width = 1f;
                DrawRect.height = 1f;
            }
            RectComp.localScale = new Vector2(DrawRect.width * TextSizeMultipliers.x, DrawRect.height * TextSizeMultipliers.y);
            RectComp.anchoredPosition = BaseTargetPos + ((new Vector2(DrawRect.x, DrawRect.y) * PositionMultipliers));
            if (Temper.GetComponent<RectHolderUI>())
            {
                Temper.GetComponent<RectHolderUI>().Holder = DrawRect;
            }
        }
    }

    public void DrawTextureM(int Hash, int Depth, Color Colort, Rect DrawRect, Texture2D Imager)
    {
        if (ImageFab != null)
        {
            GameObject TempGObj = null;

            if (!GameObjectsCache.TryGetValue(Hash, out TempGObj))
            {
				Transform ParentTemp = SortingList[ParentLevelTurnerM(Depth)].transform;
				TempGObj = (GameObject)Instantiate(ImageFab, ParentTemp.position, ParentTemp.rotation, ParentTemp);

				GameObjectsCache.Add(Hash, TempGObj);
                TempGObj.GetComponent<DictionaryElementScript>().Hash = Hash;
            }

            //texure comp
            RawImage ImageComp = TempGObj.GetComponent<RawImage>();

            RectTransform RectComp = TempGObj.GetComponent<RectTransform>();

            if (ImageComp != null)
            {
                if (ImageComp.texture != Imager)
                {
                    ImageComp.texture = Imager;
                }

                if (ImageComp.color != Colort)
                {
                    ImageComp.color = Colort;
                }
            }

            if (RectComp != null)
            {
                // Images are sized through sizeDelta, unlike text which is sized through
                // localScale.
                RectComp.sizeDelta = new Vector2(DrawRect.width * SizeMultipliers.x, DrawRect.height * SizeMultipliers.y);
                RectComp.anchoredPosition = BaseTargetPos + ((new Vector2(DrawRect.x, DrawRect.y) * PositionMultipliers));
            }
        }
    }

    private void ImageWorkingM(GameObject Temper, Rect DrawRect)
    {
        if (Temper.GetComponent<RectTransform>())
        {
            RectTransform RectComp = Temper.GetComponent<RectTransform>();
            RectComp.sizeDelta = new Vector2(DrawRect.width * SizeMultipliers.x, DrawRect.height * SizeMultipliers.y);
            RectComp.anchoredPosition = BaseTargetPos + ((new Vector2(DrawRect.x, DrawRect.y) * PositionMultipliers));
            if (Temper.GetComponent<RectHolderUI>())
            {
                Temper.GetComponent<RectHolderUI>().Holder = DrawRect;
            }
        }
    }

	/// <summary>
	/// Maps a depth to a SortingList index: zero gives 0, positive depths start just above the
	/// middle, negative just below. With 5 entries, depth 1 gives 3, depth 2 gives 4, depth -1
	/// gives 1; results are clamped to the list range.
	/// </summary>
	private int ParentLevelTurnerM(int FeedingDepth)
	{
        int WhereToGo = 0;
        if (FeedingDepth > 0) //is positive
        {
            for (int i = 1; i < FeedingDepth; i++)
            {
                WhereToGo += 1;
            }
            // Count / 2 is integer division, so the floor and ceil calls here do not change the
            // value.
            WhereToGo += (Mathf.FloorToInt(SortingList.Count / 2)) + 1;
        }
        if (FeedingDepth < 0) //is negative
        {
            for (int i = -1; i > FeedingDepth; i--)
            {
                WhereToGo -= 1;
            }
            WhereToGo += (Mathf.CeilToInt(SortingList.Count / 2)) - 1;
        }
        WhereToGo = Mathf.Clamp(WhereToGo, 0, SortingList.Count - 1);
        return WhereToGo;
    }
}
