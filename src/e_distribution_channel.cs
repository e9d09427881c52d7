/// <summary>
/// Distribution channels set from the --channel number; channel_android_universal is 1.
/// </summary>
public enum e_distribution_channel
{
	channel_android_universal = 1
}
