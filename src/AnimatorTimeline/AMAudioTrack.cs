// Stand-in for the Animator Timeline plugin's audio track (AMAudioTrack): holds AMAudioKey keys. It lives in the
// game because it derives from the AMTrack stand-in there.
public class AMAudioTrack : AMTrack
{
    public override string getTrackType()
    {
        return "Audio";
    }
}
