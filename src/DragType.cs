/*
 * Drag modes with fixed codes: None is -1, and values 6 and 7 are skipped.
 */
using UnityEngine;

public enum DragType
{
    None = -1,
    ContextSelection = 0,
    MoveSelection = 1,
    TimeScrub = 2,
    GroupElement = 3,
    ResizeTrack = 4,
    FrameScrub = 5,
    TimelineScrub = 8,
    ResizeAction = 9,
    ResizeHScrollbarLeft = 10,
    ResizeHScrollbarRight = 11,
    CursorZoom = 12,
    CursorHand = 13
}
