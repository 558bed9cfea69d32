/*
 * Wraps a whole texture, taking its size and aspect ratio from its pixel dimensions.
 */
using UnityEngine;
public class UISimpleTexture : UITexture {
	protected Texture texture;
	
	public UISimpleTexture(Texture texture) {
		this.texture = texture;
		_width = texture.width;
		_height = texture.height;
		_ratio = _width / _height;
	}
	
	public Texture ActualTexture { get { return texture; } }
}
