/*
 * Defines the four movement directions as an enum visible only within its assembly.
 */
using UnityEngine;

enum MoveDirection
{
    /// <summary>
    /// Up is first, so it has value zero and is the default.
    /// </summary>
    Up,
    Down,
    Right,
    Left
}
