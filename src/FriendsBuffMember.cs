/*
 * Groups a friend's icon with a buff skill and its visual-effect data.
 */
using com.teldatia.game.protobuf;


public class FriendsBuffMember
{
	public IconClass FriendIcon;
	public SkillData BuffSkill;
	public SkillVFXData BuffSkillVfx;
}
