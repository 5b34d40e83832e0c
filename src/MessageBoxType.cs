/*
 * Message box severities.
 */
using UnityEngine;

public enum MessageBoxType
{
    Info,
    Warning,
    Error
}
