/// <summary>
/// Immutable record of one shot: the target hit, distance, score and category. Each shorter
/// constructor chains to the next longer one, defaulting the missing values to zero.
/// </summary>
public class CannonShot {
	public readonly string targetHit;
	public readonly int score;
	public readonly float distance;
	public readonly int category;
    
	public CannonShot (string _targetHit, float _distance, int _score, int _category)
	{
		this.targetHit = _targetHit;
		this.distance = _distance;
		this.score = _score;
		this.category = _category;
	}
	
	public CannonShot (string _targetHit, float _distance, int _score) : this (_targetHit, _distance, _score, 0)
	{		
	}
	
	public CannonShot (string _targetHit, float _distance) : this (_targetHit, _distance, 0)
	{
	}
	
	public CannonShot (string _targetHit) : this (_targetHit, 0)
	{
	}
}
