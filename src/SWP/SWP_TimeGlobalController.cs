// Stands in for the SWP time-scale plugin: its global time controller. BattleCenter adds it beside the
// SWP_TimeGroupController and calls nothing on it; the groups' speeds are all set through that controller.
using UnityEngine;

public class SWP_TimeGlobalController : MonoBehaviour
{
}
