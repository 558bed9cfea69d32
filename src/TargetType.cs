/// <summary>
/// The kinds of targets. A level's weights and the target prefabs follow the order of ALL_TYPES.
/// </summary>
public class TargetType {
	public const string BARREL = "Barrel";
	public const string CRATE = "Crate";
	public const string TOWER = "Tower";
	
	public static readonly string[] ALL_TYPES = { BARREL, CRATE, TOWER };
	
	public static string GetTypeByIndex(int index) {
		return ALL_TYPES[index];
	}
}
