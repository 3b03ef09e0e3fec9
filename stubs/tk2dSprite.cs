// Stand-in for 2D Toolkit's sprite (tk2dSprite): only the colour the game's scripts set.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public Color32 color;
}
