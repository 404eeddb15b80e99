/*
 * Declares a min/max bound of two zero-initialized 2D corners plus plain enumerations for mockup
 * style, gender, horizontal position, month and orientation.
 */
using UnityEngine;
public class Boundary {
    public Vector2 min = Vector2.zero;
    public Vector2 max = Vector2.zero;
}
public enum AdMockupStyle {
	DARK,
	LIGHT
}
public enum AdGender {
	UNKNOWN,
	MALE,
	FEMALE
}
public enum AdHorizontalPosition {
	CENTER_HORIZONTAL,
	LEFT,
	RIGHT
}
public enum AdMonth {
	JANUARY,
	FEBRUARY,
	MARCH,
	APRIL,
	MAY,
	JUNE,
	JULY,
	AUGUST,
	SEPTEMBER,
	OCTOBER,
	NOVEMBER,
	DECEMBER
}
public enum AdOrientation {
	HORIZONTAL,
	VERTICAL
}
