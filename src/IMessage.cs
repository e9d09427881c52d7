/// <summary>
/// A handle of cmessage_center.
/// </summary>
public interface IMessage
{
	void net_message(s_net_message message);

	void message(s_message message);
}
