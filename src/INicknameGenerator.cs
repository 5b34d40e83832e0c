/// <summary>
/// Makes random nicknames for the name dialog.
/// </summary>
public interface INicknameGenerator
{
    string Next();
}
