/*
 * Text shown over a graphic: an id, style and rect, with text starting empty.
 */
using UnityEngine;

public class OnGraphicsText {
	public GUIStyle textStyle;
	public string id;
	public string text;
	public Rect rect;
	
	public OnGraphicsText(string id, GUIStyle textStyle, Rect rect) {
		this.id = id;
		this.textStyle = textStyle;
		this.rect = rect;
		text = string.Empty;
	}
}
