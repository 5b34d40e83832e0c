/*
 * Element codes from -1 to 15; shared names differ from DragType, e.g. ResizeHScrollbarLeft is 11
 * here and 10 there.
 */
using UnityEngine;

public enum ElementType
{
    None = -1,
    TimeScrub = 0,
    Group = 1,
    GroupOutside = 2,
    Track = 3,
    ResizeTrack = 4,
    Button = 5,
    Other = 6,
    FrameScrub = 7,
    TimelineScrub = 8,
    ResizeAction = 9,
    TimelineAction = 10,
    ResizeHScrollbarLeft = 11,
    ResizeHScrollbarRight = 12,
    CursorZoom = 13,
    HScrollbarThumb = 14,
    CursorHand = 15
}
