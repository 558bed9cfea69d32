/*
 * Holds a graphic's vertical and horizontal sizes and its ConstraintRule.
 */
using UnityEngine;

public class GraphicConstraints {
	
	public float VerticalSize;
	public float HorizontalSize;
	public ConstraintRule constraintRule;
}
