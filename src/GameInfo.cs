/*
 * Static state shared by the game, kept across Build calls and tests.
 */
using System.Collections.Generic;

public static class GameInfo
{
    public static BulletState preBulletState;
    public static int fruitSceneIndex = 1;
    public static List<string> fruitNames = new List<string> { "Apple", "Banana", "Orange", "Pear" };
    /// <summary>
    /// Needs fruitNames declared above it.
    /// </summary>
    public static string currentWord = fruitNames[0];
    public static int enemyCount;
}
