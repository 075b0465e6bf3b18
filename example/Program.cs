// The start: plays the engine's part, building the scene and firing one bullet at each fruit named on the command line.
using System;
using UnityEngine;
using UnityEngine.UI;

// Builds a fresh scene, then shoots each fruit named in the arguments with a new bullet and prints
// the answer, title and enemy labels with GameInfo.enemyCount. Time.Advance between shots lets
// delayed removals run, so a burst fruit named twice is reported gone the second time.
Game.Build();
Console.WriteLine($"Focus: {Vuforia.CameraDevice.Instance.focusMode}, background: {GameObject.Find("Canvas/Background").GetComponent<RectTransform>().sizeDelta}");
foreach (var fruit in args)
{
    // Names must match exactly, case included, and Find gives null once the fruit has been
    // removed.
    var target = GameObject.Find("FruitClone/" + fruit);
    if (target == null)
    {
        Console.WriteLine(fruit + ": no such fruit left");
        continue;
    }
    Game.Shoot(target);
    Console.WriteLine($"{fruit}: answer {Game.Label("Canvas/Answer_Image/Answer_Text")}, title {Game.Label("Canvas/Title_Image/Title_Text")}, enemies {Game.Label("Canvas/Enemy/EnemyCount")}, enemyCount {GameInfo.enemyCount}");
    // The tests expect a burst fruit to be removed within 0.55 seconds, so one second covers it.
    Time.Advance(1f);
}

public static class Game
{
    /// <summary>
    /// Children go under their parents so the slash paths resolve. Start is broadcast last, once
    /// every object exists, since AddComponent never calls it.
    /// </summary>
    public static void Build()
    {
        // GameInfo fields other than enemyCount keep their earlier values.
        GameObject.roots.Clear();
        Screen.width = 1080;
        Screen.height = 1920;
        var canvas = new GameObject("Canvas");
        new GameObject("WinText", canvas).AddComponent<Text>();
        var answer = new GameObject("Answer_Image", canvas);
        answer.AddComponent<Image>();
        new GameObject("Answer_Text", answer).AddComponent<Text>().text = GameInfo.currentWord;
        new GameObject("targetFruit", answer).AddComponent<Image>();
        new GameObject("Title_Text", new GameObject("Title_Image", canvas)).AddComponent<Text>();
        new GameObject("EnemyCount", new GameObject("Enemy", canvas)).AddComponent<Text>().text = GameInfo.fruitNames.Count.ToString();
        new GameObject("hitTargetImage", canvas).AddComponent<Image>();
        new GameObject("Boom", new GameObject("ImageTarget")).AddComponent<ParticleSystem>();
        var fruits = new GameObject("FruitClone");
        GameInfo.fruitNames.ForEach(name => new GameObject(name, fruits).AddComponent<SphereCollider>());
        GameInfo.enemyCount = GameInfo.fruitNames.Count;
        var background = new GameObject("Background", canvas);
        background.AddComponent<RectTransform>();
        // BGObject is set before Start runs.
        canvas.AddComponent<BGAutoFit>().BGObject = background;
        new GameObject("ARCamera").AddComponent<Autofocus>();
        GameObject.roots.ForEach(root => root.BroadcastMessage("Start"));
    }

    /// <summary>
    /// Adds a new root Bullet each time and delivers the collision at once, with no movement.
    /// </summary>
    public static void Shoot(GameObject target)
    {
        var bullet = new GameObject("Bullet");
        bullet.AddComponent<SphereCollider>();
        bullet.AddComponent<BulletEvent>().fruitSpriteList = GameInfo.fruitNames.ConvertAll(name => new Sprite { name = name });
        bullet.BroadcastMessage("Start");
        bullet.BroadcastMessage("OnCollisionEnter", new Collision { gameObject = target });
    }

    /// <summary>
    /// Throws if the path or its Text is missing.
    /// </summary>
    public static string Label(string path) => GameObject.Find(path).GetComponent<Text>().text;
}
