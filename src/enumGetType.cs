/// <summary>
/// What the moving cat caught, which picks the effect that CMovingCat.startGetEft shows.
/// </summary>
public enum enumGetType {
	GT_MEAT,
	GT_ADDFRUIT,
	GT_SCORE,
	GT_SPEEDARROW
}
