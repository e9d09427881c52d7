/// <summary>
/// Network message passed to IMessage.net_message; it carries no fields.
/// </summary>
public class s_net_message
{
}
