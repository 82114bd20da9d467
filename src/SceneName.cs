/// <summary>
/// Names three scenes; castle matches the level that Program loads.
/// </summary>
public enum SceneName {
	clear_sky,
	castle,
	comingsoon
}
