/*
 * Keeps a list of the tk2dSprite components on this object and its children and pushes sorting
 * layer and color changes to each of them. DataInit fills the list on Awake. It must be called
 * again after sprites are added or removed, because the setters only touch listed sprites. The
 * brightness and alpha setters rebuild the stored RGBA and pass it through set_Color32RGBA, so
 * each change rewrites the whole sprite color.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class tk2d_SpriteGroup : MonoBehaviour
{
    [HideInInspector] public String Layer_Name;
	[HideInInspector] public int LayerIndex;
	[HideInInspector] public string[] LayerList_Name = new string[] {
		"Layer1",
		"Layer2",
		"Layer3",
		"Layer4",
		"Layer5"
	};

	[HideInInspector] public List<tk2dSprite> tk2dSpriteList = new List<tk2dSprite>();

	[HideInInspector] public Byte Color32Brightness = 255;
    [HideInInspector] public Byte Color32Alpha = 255;
	[HideInInspector] public Color32 Color32RGBA = new Color32(255, 255, 255, 255);

	void Awake()
	{
		DataInit();
	}

	public void DataInit()
	{
		// Clearing first keeps repeated calls from adding the same sprite twice.
		tk2dSpriteList.Clear ();
        tk2dSprite[] ChildSprites = gameObject.GetComponentsInChildren<tk2dSprite>(true);

        for (int i = 0; i < ChildSprites.Length; i++)
        {
            if (ChildSprites[i] != null)
                tk2dSpriteList.Add(ChildSprites[i]);
        }
	}

	public void set_sortingLayerName(int mLayerIndex)
	{
		LayerIndex = mLayerIndex;
		// With the default five names the index must be 0 to 4. An index outside that range throws
		// before any renderer is changed.
		Layer_Name = LayerList_Name[LayerIndex];
        //-----Change layer name-----
        for (int i =0; i < tk2dSpriteList.Count; i++){
			tk2dSpriteList[i].GetComponent<Renderer>().sortingLayerName = Layer_Name;
		}
	}

	public void set_Color32RGBA(Color32 mColor32){
		Color32RGBA = mColor32;
		for (int i=0; i < tk2dSpriteList.Count; i++){
			tk2dSpriteList[i].color = mColor32;
		}
	}

	public void set_Color32Brightness(Byte mBrightness){
		Color32Brightness = mBrightness;
		// Brightness sets red, green and blue to the same value and keeps alpha, so 128 with alpha
		// 200 gives (128,128,128,200) and drops any earlier tint.
		Color32RGBA = new Color32(Color32Brightness, 
		                          Color32Brightness, 
		                          Color32Brightness, 
		                          Color32RGBA.a);
		set_Color32RGBA(Color32RGBA);
	}
    public void set_Color32Alpha(Byte mAlpha)
    {
        Color32Alpha = mAlpha;
        Color32RGBA = new Color32(Color32RGBA.r,
                                  Color32RGBA.g,
                                  Color32RGBA.b,
                                  mAlpha);
        set_Color32RGBA(Color32RGBA);
    }
}
