/*
 * Confirm kinds with explicit values 2 and 3.
 */
using UnityEngine;

public enum ConfirmType
{
    Coin = 2,
    Diamon = 3,
}
