/// <summary>
/// Holds the factor that converts meters to feet.
/// </summary>
public static class Conversions {

	public const float MetersToFeet = 3.28084f;
}
