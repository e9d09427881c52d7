/// <summary>
/// The kind of file passed to FileFolder.openFileFolder; SING is its only member.
/// </summary>
public enum eFileType
{
	SING
}
