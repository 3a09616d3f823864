/*
 * Holds game tuning values and PlayerPrefs key names as static fields. They are not const or
 * readonly, so any code can change them at runtime.
 */
using UnityEngine;

public static class Constants {

	public static float MASTER_RESOLUTION_X = 640f;
    public static float MASTER_RESOLUTION_Y = 960f;
    public static float FIRE_STRENGTH = 3.5f;
    public static float FALL_STRENGTH = 0.5f;
    public static int NUM_DARTS_CLASSIC = 3;
    public static int NUM_DARTS_X01 = 3;
    public static int NUM_DARTS_ARCADE = 3;
    public static int PERCENTAGE_FAIL = 100;
    public static int LEADERBOARD_LENGTH = 8;
    public static string PREF_FIRST_INITIALIZATION = "FirstInitialization";
    public static string PREF_ACTUAL_ARCADE_LEVEL = "ActualArcadeLevel";
}
