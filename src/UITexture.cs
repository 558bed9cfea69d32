/*
 * Base class holding width, height and width-to-height ratio, filled in by subclasses and read
 * when sizing.
 */
using UnityEngine;
public class UITexture {
	protected float _width;
	protected float _height;
	protected float _ratio;
	
	public UITexture () {
	}

	public float Width {
		get {
			return _width;
		}
	}

	public float Height {
		get {
			return _height;
		}
	}

	public float Ratio {
		get {
			return _ratio;
		}
	}
}
