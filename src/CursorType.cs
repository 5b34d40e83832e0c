using UnityEngine;

public enum CursorType
{
    /// <summary>
    /// 0 has no member, so an unset value is neither None nor a cursor.
    /// </summary>
    None = -1,//go back to default

    Zoom = 1,

    Hand = 2
}
