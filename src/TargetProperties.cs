/*
 * Pairs a target type name with its spawn weight; the constructor leaves hitRequirements null.
 */
using System;

public class TargetProperties {
	public String targetType;
	public float appearanceProbability;
	public int[] hitRequirements;
	
	public TargetProperties(string targetType, float appearanceProbability) {
		this.targetType = targetType;
		this.appearanceProbability = appearanceProbability;
	}
}
