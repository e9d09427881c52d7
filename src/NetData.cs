/// <summary>
/// One entry of an account's saved list, such as "item_12_num" = "3".
/// </summary>
public class NetData
{
	public eNetType type;

	public string key;

	public string Value;
}
