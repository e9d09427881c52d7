/// <summary>
/// The type of a NetData value; INT is its only member.
/// </summary>
public enum eNetType
{
	INT
}
