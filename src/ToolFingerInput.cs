using UnityEngine;

/// <summary>
/// 提供給Designer  FingerInput的小工具
/// 掛在Camera上
/// </summary>
public class ToolFingerInput : MonoBehaviour
{
}
