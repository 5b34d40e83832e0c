/*
 * Pairs one social quest's settings data with its reward state.
 */
using UnityEngine;

public class SocialQuestClass 
{

  public SocialQuestData SocialQuest;
  public eRewardState State;
}
