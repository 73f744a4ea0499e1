/// <summary>
/// Global sound switch, which tests turn off to check silent cars.
/// </summary>
public class Constants
{
	public static bool SoundOn = true;
	public static bool isSoundOn ()
	{
		return SoundOn;
	}
}
