/*
 * Records one collected training: the room, its training type, and the role before and after
 * gaining experience.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class TrainingMain_UIView : MainUIBase
{
    private class CacheTrainOverInfo
    {
        public TrainingData TrainingType;
        public int RoomID;
        public RoleMain Role_Prior;
        public RoleMain Role_Later;
    }
}
