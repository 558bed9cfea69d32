/*
 * Draws a texture scaled to a bounding rect, which is the screen unless one is set, and can treat
 * the drawn area as a button that reads touch or mouse input. Each Render call recomputes the
 * scale and position from the bounding rect, the constraints and the alignment. It then draws the
 * whole texture or its atlas region and overlays any texts scaled to match. Only after DrawButton
 * has been called does it check input. Mouse state from the previous frame is kept per variation,
 * so one instance drawn several times per frame needs AllowVariations and a distinct Variation
 * before each draw.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIGraphic {
	/// <summary>
	/// Size of the per-variation mouse history arrays once AllowVariations is called.
	/// </summary>
	private const int MAX_VARIATIONS = 20;
	protected int _intendedScreenWidth = 2048;
	protected int _intendedScreenHeight = 1536;
	protected float minAspectRatio = 1.6f;
	
	protected IDictionary<string, UITexture> _states;
	protected bool _button = false;
	protected ButtonResult buttonResult;
	/// <summary>
	/// State rendered by the parameterless DrawButton; it is reset to "normal" after each draw and
	/// set to "on" while the button is held, if that state exists.
	/// </summary>
	protected string buttonState = "normal";
	protected IDictionary<string, OnGraphicsText> _texts;
	/// <summary>
	/// When false, the "on" state is also kept on the frame a mouse or touch release is reported.
	/// </summary>
	protected bool _releaseInstantly = true;
	
	private Rect positionOnScreen;
	private float screenScale;
	private int variation = 0;
	private float textureScale;
	protected GraphicConstraints _constraints = null;
	protected Rect _boundingRect;
	protected GraphicAlign _align;
	private bool skipNextRelease = false;
	
	/// <summary>
	/// These hold one slot until AllowVariations enlarges them, so Variation must stay 0 before
	/// that call.
	/// </summary>
	private bool[] previousMouseButtonDown = new bool[1];
	private bool[] previousMouseInRect = new bool[1];
	/// <summary>
	/// While true, RecalculateParameters resizes the bounding rect to the current screen on every
	/// call; setting BoundingRect turns this off for good.
	/// </summary>
	private bool boundingRectIsScreen = true;
	
	public UIGraphic (IDictionary<string, UITexture> statesToSet) {
		_states = statesToSet;
		buttonResult = new ButtonResult ();
		_boundingRect = new Rect (0f, 0f, Screen.width, Screen.height);
    }

	public Rect PositionOnScreen {
		get {
			return positionOnScreen;
		}
	}
	
	public float ScreenScale {
		get {
			// Zero means not yet computed.
			if (screenScale == 0)
				RecalculateParameters ();

			return screenScale;
		}
	}

	public int Variation {
		set {
			variation = value;
		}
	}
	
	public float TextureScale {
		get { 
			// Computed lazily from the "normal" state; it stays 0 if there is no such state and
			// nothing has been rendered.
			if (textureScale == 0 && _states.ContainsKey("normal"))
				RecalculatePosition (_states["normal"]);
	
			return textureScale;
		}
	}
	
	public int ScreenWidth {
		get { 
			return _intendedScreenWidth;
		}
	}

	public int ScreenHeight {
		get {
			return _intendedScreenHeight;
		}
	}

	public GraphicConstraints Constraints {
		get { 
			return _constraints;
		}
		set {
			_constraints = value;
		}
	}
	
	public Rect BoundingRect {
		get { 
			return _boundingRect;
		}
		set {
			_boundingRect = value;
			boundingRectIsScreen = false;
		}
	}

	public GraphicAlign Align {
		get { 
			return _align;
		}
		set {
			_align = value;
		}
	}

	/// <summary>
	/// Replacing the arrays drops any stored mouse history.
	/// </summary>
	public void AllowVariations () {
		previousMouseInRect = new bool[MAX_VARIATIONS];
		previousMouseButtonDown = new bool[MAX_VARIATIONS];
	}

	public void ReplaceState (string id, UITexture texture) {
		_states [id] = texture;
	}

	public void AddText (string id, GUIStyle textStyle, Rect rect) {
		if(_texts == null) _texts = new Dictionary<string, OnGraphicsText>();
		// Dictionary.Add throws if the id was already added.
		_texts.Add(id, new OnGraphicsText(id, textStyle, rect));
	}

	public void SetText (string id, string text) {
		if (_texts != null && _texts.ContainsKey (id))
			_texts [id].text = text;
	}

	/// <summary>
	/// Only the touch path reads this flag: the next touch that begins inside the rect reports Down
	/// instead of Pressed, and the flag then clears.
	/// </summary>
	public void SkipNextRelease () {
		skipNextRelease = true;
	}

	public void SetInstantRelease (bool enabled) {
		_releaseInstantly = enabled;
	}

	/// <summary>
	/// clipRect is in texture coordinates with the origin at the bottom, as Render prepares it.
	/// </summary>
	protected virtual void draw (Rect positionOnScreen, Texture texture, Rect clipRect) {
		GUI.DrawTextureWithTexCoords(positionOnScreen, texture, clipRect);
	}

	public ButtonResultState DrawTexture () {
		return Render ("normal");
	}

	/// <summary>
	/// The forced state stays in buttonState, so the next parameterless DrawButton renders it once
	/// more before resetting.
	/// </summary>
	public ButtonResult DrawButton (string forcedState) {
		_button = true;
		buttonState = forcedState;
		ButtonResultState result = Render (buttonState);
		buttonResult.SetState (result);
		return buttonResult;
	}
	
	/// <summary>
	/// Renders the state chosen on the previous call, so the "on" look follows the input one frame
	/// late.
	/// </summary>
	public ButtonResult DrawButton () {
		_button = true;
		ButtonResultState result = Render (buttonState);
		buttonResult.SetState (result);
		buttonState = "normal";
		if((buttonResult.Down || buttonResult.Pressed || (buttonResult.Released && !_releaseInstantly))
			&& _states.ContainsKey("on"))
		{
			buttonState = "on";
		}
		return buttonResult;
	}
	
	/// <summary>
	/// Adds the screen anchor inside the bounding rect and subtracts the graphic anchor. For
	/// example, centre to centre with a 2048-wide bounding rect and a 400-wide render gives x =
	/// 1024 - 200 = 824, plus the rect's x and the scaled offset. A null align returns (0,0).
	/// </summary>
	protected Vector2 alignToPoint (GraphicAlign align, float textureRenderWidth, float textureRenderHeight, float screenScale) {
		float x = 0f;
		float y = 0f;

		if (align != null) {
			if (align.ScreenPoint.Horizontal.Equals(HorizontalAlign.Right)) {
				x += _boundingRect.width;
			} else if(align.ScreenPoint.Horizontal.Equals(HorizontalAlign.Center)){
				x += 0.5f * _boundingRect.width;
			}
			
			if(align.ScreenPoint.Vertical.Equals(VerticalAlign.Bottom)) {
				y += _boundingRect.height;
			} else if(align.ScreenPoint.Vertical.Equals(VerticalAlign.Middle)){
				y += 0.5f * _boundingRect.height;
			}

			if(align.GraphicsPoint.Horizontal.Equals(HorizontalAlign.Right)) {
				x -= textureRenderWidth;
			} else if(align.GraphicsPoint.Horizontal.Equals(HorizontalAlign.Center)){
				x -= 0.5f * textureRenderWidth;
			}
			
			if(align.GraphicsPoint.Vertical.Equals(VerticalAlign.Bottom)) {
				y -= textureRenderHeight;
			} else if(align.GraphicsPoint.Vertical.Equals(VerticalAlign.Middle)){
				y -= 0.5f * textureRenderHeight;
			}

			x = x + _boundingRect.x + _align.OffsetX * screenScale;
			y = y + _boundingRect.y + _align.OffsetY * screenScale;
		}
		return new Vector2 (x, y);
	}

	protected bool IsButton () {
		return _button;
	}

	public ButtonResultState DrawState (string state) {
		return Render (state);
	}

	/// <summary>
	/// Scale fits the smaller of width/2048 and height/1280 (2048 / 1.6). On 1920x1080 that is
	/// min(0.9375, 0.84375) = 0.84375.
	/// </summary>
	private void RecalculateParameters () {
		if (boundingRectIsScreen) {
			_boundingRect.width = Screen.width;
			_boundingRect.height = Screen.height;
		}

		screenScale = _boundingRect.width / _intendedScreenWidth;
		screenScale = Mathf.Min(screenScale, _boundingRect.height / (_intendedScreenWidth / minAspectRatio));
	}

	protected void RecalculatePosition (UITexture texture) {
		RecalculateParameters ();

		// Vertical scale uses the full intended height of 1536, so on 1080 it is 0.703125, unlike
		// screenScale's 1280 reference.
		float y_scale = _boundingRect.height / _intendedScreenHeight;

		float w = texture.Width * screenScale;
		float h = texture.Height * screenScale;
		
		if(_constraints != null) {
			// With no sizes set, the whole texture is scaled by the larger or the smaller of the
			// two scales, depending on the rule.
			if(_constraints.HorizontalSize == 0 && _constraints.VerticalSize == 0) {
				float maxScale;
				if(_constraints.constraintRule == ConstraintRule.TakeMax) {
					maxScale = Mathf.Max(screenScale, y_scale);
				} else {
					maxScale = Mathf.Min(screenScale, y_scale);
				}

				w = texture.Width * maxScale;
				h = texture.Height * maxScale;
			} else {
				float ww = 0;
				float hh = 0;
				// Horizontal sizes scale with screenScale and vertical sizes with y_scale.
				if(_constraints.HorizontalSize != 0) {
					ww = _constraints.HorizontalSize * screenScale;
				}
				if(_constraints.VerticalSize != 0) { 
					hh = _constraints.VerticalSize * y_scale;
				}
				// With both sizes set, the rule picks the width and the height follows the ratio.
				// For example, ww=200, hh=100 and ratio 2.5 give 250x100 under TakeMax, otherwise
				// 200x80.
				if(ww != 0 && hh != 0) {
					if(_constraints.constraintRule == ConstraintRule.TakeMax) {
						w = Mathf.Max(ww, hh * texture.Ratio);
					} else {
						w = Mathf.Min(ww, hh * texture.Ratio);
					}
					h = w / texture.Ratio;
				} else {
					// With one size set, the other is derived from the texture's ratio.
					if(ww != 0) {
						hh = ww / texture.Ratio;
					} else if(hh != 0) {
						ww = hh * texture.Ratio;
					}
					
					w = ww;
					h = hh;
				}
			}
		}

		Vector2 position = alignToPoint(_align, w, h, screenScale);

		positionOnScreen = new Rect (position.x, position.y, w, h);
		
		// Rendered width per source pixel; Render uses it to scale the text rects.
		textureScale = w / texture.Width;
	}
	
	/// <summary>
	/// Returns Up without drawing when the state is missing or the texture type is not handled.
	/// </summary>
	protected ButtonResultState Render (string state) {
		if (_states.ContainsKey (state)) {
			UITexture texture = _states[state];
			RecalculatePosition(texture);

			Rect clipRect;
			Texture texture2d;
			
			if (texture is UIAtlasTexture) {
				UIAtlasTexture atlasTexture = texture as UIAtlasTexture;
				texture2d = atlasTexture.Atlas.ActualTexture;
				
				// Atlas offsets and sizes are multiplied by the atlas Scale to give the sub-rect
				// passed to draw.
				clipRect = new Rect(atlasTexture.OffsetX * atlasTexture.Atlas.Scale,
					atlasTexture.OffsetY * atlasTexture.Atlas.Scale,
					atlasTexture.Width * atlasTexture.Atlas.Scale,
					atlasTexture.Height * atlasTexture.Atlas.Scale);
			} else if (texture is UISimpleTexture) {
				texture2d = (texture as UISimpleTexture).ActualTexture;
				
				clipRect = new Rect(0, 0, 1, 1);
			} else {
				return ButtonResultState.Up;
			}
			
			// Flips y to the bottom-origin texture coordinates; offset 0.1 with height 0.2 becomes
			// 0.7.
			clipRect.y = 1 - clipRect.height - clipRect.y;
			
			draw (positionOnScreen, texture2d, clipRect);



			if (_texts != null) {
				foreach (OnGraphicsText text in _texts.Values) {
					// Text rects are in source pixels, so they are scaled like the texture and
					// moved to its drawn position.
					Rect r = ScaleRect (text.rect, textureScale);
					r.x += positionOnScreen.x;
					r.y += positionOnScreen.y;
					GUI.Label (r, text.text, text.textStyle);
				}
			}
		


			if (IsButton ()) {
				// The first touch inside the rect decides the result; Canceled touches and touches
				// outside the rect fall through to the next one.
				foreach (Touch t in Input.touches) {
					// Touch y starts at the bottom of the screen; it is flipped against the screen
					// height, as positionOnScreen already holds the bounding rect's offset.
					Vector2 pos = new Vector2 (t.position.x, Screen.height-t.position.y);
					if (positionOnScreen.Contains (pos)) {
						switch (t.phase) {
						case TouchPhase.Began://press
							if(skipNextRelease) {
								skipNextRelease = false;
								return ButtonResultState.Down;
							} else {
								return ButtonResultState.Pressed;
							}
						case TouchPhase.Ended:
							return ButtonResultState.Released;
						case TouchPhase.Stationary:
						case TouchPhase.Moved:
							return ButtonResultState.Down;
						}
					}
				}

				// On Android and iPhone, no matching touch falls through to Up.
				if(Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer) {
					Vector2 position_usual = new Vector2(Input.mousePosition.x, Screen.height-Input.mousePosition.y);
					
					bool isMousePressed = Input.GetMouseButton(0);
		
					bool isInRect = positionOnScreen.Contains(position_usual);
					
					ButtonResultState buttonResultState = ButtonResultState.Up;
					
					// The mouse must be inside both this frame and the last, so the first frame
					// inside always gives Up. Pressed means down now but not before, and Released
					// means up now but down before.
					if (isInRect && previousMouseInRect[variation]) {
						if (isMousePressed
						    && !previousMouseButtonDown[variation]) {
							buttonResultState = ButtonResultState.Pressed;
						} else if (!isMousePressed&& previousMouseButtonDown[variation]) {
							buttonResultState = ButtonResultState.Released;
						} else if (isMousePressed && previousMouseButtonDown[variation]) {
							buttonResultState = ButtonResultState.Down;
						}
					}
		
					// History is stored even when Up is returned, in the current variation's slot.
					previousMouseButtonDown[variation] = isMousePressed;
					previousMouseInRect[variation] = isInRect;
					
					return buttonResultState;
				}
			}
		}
		
		return ButtonResultState.Up;
	}

	/// <summary>
	/// Multiplies all four components; (10,20,100,50) at 0.5 gives (5,10,50,25).
	/// </summary>
	public static Rect ScaleRect (Rect src, float screenScale) {
		return new Rect(screenScale * src.x, screenScale * src.y, screenScale * src.width, screenScale * src.height);
	}
}
