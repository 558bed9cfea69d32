/*
 * Holds per-level settings: round time, one score threshold per achievement gradation, and a spawn
 * weight per target type.
 */
using UnityEngine;

public class CannonLevel : MonoBehaviour {
	public int roundTime = 120;
	public int[] scoringRequirements;
	public static int ACHIEVEMENT_GRADATIONS = 3;
	
	public float probabilitiesSum;
	public float[] probalilitiesArray;

	public CannonLevel() {
		this.scoringRequirements = new int[CannonLevel.ACHIEVEMENT_GRADATIONS];
		this.probalilitiesArray = new float[TargetType.ALL_TYPES.Length];
	}
	// Use this for initialization
	private void Start () {
	
	}
	
	public void LevelStarted() {
		
	}
	
	public void LevelOver() {
		
	}
	
	public string TargetToBeSpawned() {
		// Weighted pick: with weights [1,3] and sum 4, a roll of 2.5 passes 1, then falls below 4,
		// so index 1 is returned. A roll past the weights' total returns null.
		float objectProbability = UnityEngine.Random.value * this.probabilitiesSum;
		float probabilitySum = 0;
		for (int i = 0; i < this.probalilitiesArray.Length; i++) {
			probabilitySum += this.probalilitiesArray[i];
			if (objectProbability < probabilitySum) {
				return TargetType.GetTypeByIndex(i);
			}
		}
		return null;
	}
}
