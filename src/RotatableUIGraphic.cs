/*
 * Draws its texture rotated by Angle degrees around the centre of its screen rect.
 */
using System.Collections.Generic;
using UnityEngine;

public class RotatableUIGraphic : UIGraphic {
	
	protected float _angle = 0;
	
	public RotatableUIGraphic(IDictionary<string, UITexture> statesToSet) : base(statesToSet) 
	{
	}
	
	public float Angle
	{
		set
		{
			_angle = value;
		}
		get
		{
			return _angle;	
		}
	}
	
	protected override void draw(Rect positionOnScreen, Texture texture, Rect clipRect)
	{
		Matrix4x4 oldMatrix = GUI.matrix;
		// A rect at (10,20) sized 100×50 gives pivot (60,45).
		Vector2 pivot = new Vector2(positionOnScreen.x + positionOnScreen.width / 2.0f, positionOnScreen.yMin + positionOnScreen.height / 2);
		GUIUtility.RotateAroundPivot(_angle, pivot);
		
		GUI.DrawTextureWithTexCoords(positionOnScreen, texture, clipRect);
		
		// Restoring the saved matrix keeps the rotation off all later GUI drawing.
		GUI.matrix = oldMatrix;
	}
}
