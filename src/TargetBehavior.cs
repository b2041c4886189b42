/*
 * Three target kinds, listed in order: static, moving or flying.
 */
using UnityEngine;

public enum TargetBehavior
{
    Static,
    Moving,
    Flying
}
