/*
 * Reads a localized entry as a colour instead of a sprite name and tints the sprite with it.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(UIWidget))]
[AddComponentMenu("NGUI/UI/Localize"), ExecuteInEditMode]
public class ColorLocalize : UILocalize {

	protected override void SpriteChange(UISprite sp, string spriteName){
		Color32 color;
		// Expects "r;g;b;a" with each part from 0 to 255, such as "10;20;30;255". Fewer than four
		// parts, text that is not a number, or values above 255 make it fall back to white.
		string[] elements = spriteName.Split (';');
		try {
			color = new Color32(byte.Parse(elements[0]),
				byte.Parse(elements[1]),
				byte.Parse(elements[2]),
				byte.Parse(elements[3]));
		}catch(Exception e){
			Debug.Log ("Color Format Error: " + e.Message);
			color = Color.white;
		}
		sp.color = color;
	}
}
