/// <summary>
/// Plain data record for one line of dialogue: a take name, its text and its voice.
/// </summary>
public class TeachDialogue
{
    public string TakeName;
    public string TalkStr;
    public string TalkVoice;
}
