/*
 * Tests drive three game scripts directly: a material swap across a hierarchy, a sprite group's
 * collection and styling of child sprites, and ranking submission through LobiManager with its
 * console callbacks. A nonpublic nested type and a private field are reached by reflection, and
 * each test first resets the scene.
 */
using System;
using System.Reflection;
using Kayac.Lobi.SDK;
using UnityEngine;
using Xunit;

public class ScriptTests
{
	/// <summary>
	/// Adds a named child with a renderer holding the given shared material; passing Active as
	/// false gives an inactive child.
	/// </summary>
	static MeshRenderer Renderer(GameObject Parent, string Name, Material Material, bool Active = true)
	{
		GameObject Obj = new GameObject(Name);
		Obj.transform.SetParent(Parent.transform);
		Obj.SetActive(Active);
		MeshRenderer Mesh = Obj.AddComponent<MeshRenderer>();
		Mesh.sharedMaterial = Material;
		return Mesh;
	}

	[Fact]
	public void ChangeMaterial_SwapsListedPairsByName_InactiveChildrenToo()
	{
		Scene.Reset();
		Material A = new Material { name = "Bubble" }, B = new Material { name = "Bubble_Anim" }, Other = new Material { name = "Frame" };
		GameObject Root = new GameObject("Root");
		// A separate Material that only shares the name Bubble, so the expected swap to B shows
		// that pairs match by name, not by reference.
		MeshRenderer Shown = Renderer(Root, "Shown", new Material { name = "Bubble" });
		MeshRenderer Hidden = Renderer(Root, "Hidden", A, false);
		MeshRenderer Unlisted = Renderer(Root, "Unlisted", Other);
		Animation_changeMaterial Changer = Root.AddComponent<Animation_changeMaterial>();
		// Class_Materials is nonpublic, so the pair and its one-element array are built by
		// reflection and set into the private C_Materials field.
		Type PairType = typeof(Animation_changeMaterial).GetNestedType("Class_Materials", BindingFlags.NonPublic);
		object Pair = Activator.CreateInstance(PairType, true);
		PairType.GetField("Material_A").SetValue(Pair, A);
		PairType.GetField("Material_B").SetValue(Pair, B);
		Array Pairs = Array.CreateInstance(PairType, 1);
		Pairs.SetValue(Pair, 0);
		Host.SetField(Changer, "C_Materials", Pairs);

		Changer.ChangeMaterial(Animation_changeMaterial.enum_MaterialType.Material_B);
		Assert.Same(B, Shown.sharedMaterial);
		Assert.Same(B, Hidden.sharedMaterial);
		Assert.Same(Other, Unlisted.sharedMaterial);

		Changer.ChangeMaterial(Animation_changeMaterial.enum_MaterialType.Material_A);
		Assert.Same(A, Shown.sharedMaterial);
		Assert.Same(A, Hidden.sharedMaterial);
		Assert.Same(Other, Unlisted.sharedMaterial);
	}

	[Fact]
	public void SpriteGroup_CollectsChildSpritesOnce_SetsLayerAndColour()
	{
		Scene.Reset();
		GameObject Root = new GameObject("Group");
		MeshRenderer Mesh1 = Renderer(Root, "Sprite1", null), Mesh2 = Renderer(Root, "Sprite2", null, false);
		tk2dSprite Sprite1 = Mesh1.gameObject.AddComponent<tk2dSprite>(), Sprite2 = Mesh2.gameObject.AddComponent<tk2dSprite>();
		tk2d_SpriteGroup Group = Root.AddComponent<tk2d_SpriteGroup>();
		Group.DataInit();
		Assert.Equal(new[] { Sprite1, Sprite2 }, Group.tk2dSpriteList);

		// Index 2 is expected to give the layer named Layer3.
		Group.set_sortingLayerName(2);
		Assert.Equal("Layer3", Mesh1.sortingLayerName);
		Assert.Equal("Layer3", Mesh2.sortingLayerName);

		Group.set_Color32RGBA(new Color32(10, 20, 30, 40));
		// Brightness replaces all three colour channels and keeps alpha: (10,20,30,40) becomes
		// (128,128,128,40).
		Group.set_Color32Brightness(128);
		Assert.Equal(new Color32(128, 128, 128, 40), Sprite2.color);
		Group.set_Color32Alpha(7);
		Assert.Equal(new Color32(128, 128, 128, 7), Sprite1.color);
	}

	[Fact]
	public void LobiManager_SendsBestScore_ListsIt_SendsNothingWhileNotReady()
	{
		Scene.Init();
		Application.LoadLevel("GameScene");
		string Sent = Scene.Output(() => {
			LobiManager.Instance.Set_Data("Stage_Test", 50);
			LobiManager.Instance.Set_Data("Stage_Test", 20);
		});
		// The lower score 20 is not sent; the best score 50 is sent again instead.
		Assert.Equal("SendRankingCallback >> Stage_Test 50\nSendRankingCallback >> Stage_Test 50\n", Sent);

		// While not ready, nothing is written; the finally restores readiness for later tests.
		LobiCoreBridge.Ready = false;
		try {
			Assert.Empty(Scene.Output(() => {
				LobiManager.Instance.Set_Data("Stage_Test", 99);
				LobiManager.Instance.Get_RankingList();
			}));
		} finally {
			LobiCoreBridge.Ready = true;
		}
		Assert.Contains("GetRankingListCallback >> Stage_Test 50", Scene.Output(() => LobiManager.Instance.Get_RankingList()));
	}
}
