/*
 * Wraps an atlas texture with its intended pixel size. It also precomputes the reciprocals of that
 * size, so pixel values can be scaled by multiplication.
 */
using UnityEngine;

public class UIAtlas {
	protected Texture _texture;
	
	protected int _intendedWidth;
	protected int _intendedHeight;
	
	protected float _scale;
	protected float _scaleVertical;

	public UIAtlas(Texture textureToSet, int intendedWidth, int intendedHeight)
	{
		this._texture = textureToSet;
		
		this._intendedWidth = intendedWidth;
		this._intendedHeight = intendedHeight;

		// A width of 1024 gives 1/1024. A zero size gives infinity rather than an exception,
		// because the division is done in float.
		this._scale = 1.0f / intendedWidth;
		this._scaleVertical = 1.0f / intendedHeight;
	}
	
	public int IntendedWidth
	{
		get
		{
			return _intendedWidth;
		}
	}
	
	public float Scale
	{
		get
		{
			return _scale;
		}
	}
	
	public float ScaleVertical
	{
		get
		{
			return _scaleVertical;
		}
	}
	
	public Texture ActualTexture
	{
		get
		{
			return _texture;
		}
	}
}
