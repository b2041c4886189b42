/*
 * Nine screen regions: top, middle and bottom, plus left and right variants.
 */
using UnityEngine;

public enum TouchPosition {Top, Middle, Bottom, TopLeft, TopRight, MiddleLeft, MiddleRight, BottomLeft, BottomRight}
