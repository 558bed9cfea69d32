/*
 * Draws only the bottom CropFactor fraction of its texture, keeping the texture in place.
 */
using System.Collections.Generic;
using UnityEngine;

public class CroppedUIGraphic : UIGraphic {
	protected float _cropFactor;
	
	public CroppedUIGraphic(IDictionary<string, UITexture> statesToSet) : base(statesToSet)
	{
	}
	
	public float CropFactor
	{
		set
		{
			_cropFactor = value;	
		}
		get
		{
			return _cropFactor;
		}
	}
	
	protected override void draw(Rect positionOnScreen, Texture texture, Rect clipRect)
	{
		// Height 100 with factor 0.3 gives 70: the group starts 70 down and is 30 tall. The
		// texture, drawn at -70 inside it, shows its lower 30 pixels.
		int croppedPixels = (int)((1 - _cropFactor) * positionOnScreen.height);
		GUI.BeginGroup(new Rect(positionOnScreen.x, positionOnScreen.y + croppedPixels, positionOnScreen.width, positionOnScreen.height - croppedPixels));
		GUI.DrawTextureWithTexCoords(new Rect(0, -croppedPixels, positionOnScreen.width, positionOnScreen.height), texture, clipRect);
		GUI.EndGroup();
	}
}
