/*
 * Describes one region of a UIAtlas by its offset and size, filling the size and ratio fields
 * inherited from UITexture.
 */
using UnityEngine;

public class UIAtlasTexture : UITexture
{
	protected float _offsetX;
	protected float _offsetY;
	
	protected UIAtlas _atlas;
	
	public UIAtlasTexture(UIAtlas atlasToSet, float x, float y, float w, float h)
	{
		this._atlas = atlasToSet;
		
		this._width = w;
		this._height = h;
		// A 64×32 region gives 2; a zero height gives infinity or NaN.
		this._ratio = this._width / this._height;
		
		this._offsetX = x;
		this._offsetY = y;
	}
	
	public UIAtlas Atlas
	{
		get
		{
			return this._atlas;
		}
	}
	
	public float OffsetX
	{
		get
		{
			return this._offsetX;
		}
	}
	
	public float OffsetY
	{
		get
		{
			return this._offsetY;
		}
	}
}
