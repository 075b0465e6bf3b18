/*
 * Each test gets a new instance, so the constructor rebuilds the scene. GameInfo, Input.touches
 * and EventSystem.current are static, though, and keep what earlier tests set, so the tests read
 * the current word and level instead of assuming them.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Vuforia;
using Xunit;
using static Vuforia.CameraDevice.FocusMode;

public class GameTests
{
    public GameTests()
    {
        Game.Build();
    }

    [Fact]
    public void AutofocusSetsContinuousFocusOnStartAndOnNewTouchesOutsideTheUI()
    {
        var camera = GameObject.Find("ARCamera");
        Assert.Equal(FOCUS_MODE_CONTINUOUSAUTO, CameraDevice.Instance.focusMode);
        // Cleared so the later checks show whether Update sets focus again.
        CameraDevice.Instance.focusMode = null;
        Input.touches = new[] { new Touch(TouchPhase.Began) };
        // A new touch over the UI must leave focus unset.
        EventSystem.current.pointerOverUI = true;
        camera.BroadcastMessage("Update");
        Assert.Null(CameraDevice.Instance.focusMode);
        EventSystem.current.pointerOverUI = false;
        camera.BroadcastMessage("Update");
        Assert.Equal(FOCUS_MODE_CONTINUOUSAUTO, CameraDevice.Instance.focusMode);
    }

    [Fact]
    public void BackgroundFitsTheScreen()
    {
        var size = GameObject.Find("Canvas/Background").GetComponent<RectTransform>().sizeDelta;
        // Build sets 1080 by 1920, so the expected size is (1080, 1920).
        Assert.Equal(new Vector2(Screen.width, Screen.height), size);
    }

    [Fact]
    public void HittingTheAnswerMovesToTheNextLevel()
    {
        var word = GameInfo.currentWord;
        // Computed from the current level because earlier tests may have advanced it.
        var level = GameInfo.fruitSceneIndex + 1;
        Game.Shoot(GameObject.Find("FruitClone/" + word));
        Assert.Equal(level, GameInfo.fruitSceneIndex);
        Assert.NotEqual(word.ToLower(), GameInfo.currentWord.ToLower());
        Assert.Equal(GameInfo.currentWord, Game.Label("Canvas/Answer_Image/Answer_Text"));
        Assert.Equal(GameInfo.currentWord, GameObject.Find("Canvas/Answer_Image/targetFruit").GetComponent<Image>().sprite.name);
        Assert.Equal(" 关 卡 （" + level + "）", Game.Label("Canvas/Title_Image/Title_Text"));
        // Hitting the answer shows "3" of the four fruits.
        Assert.Equal("3", Game.Label("Canvas/Enemy/EnemyCount"));
        Assert.Equal(1, GameObject.Find("Canvas/hitTargetImage").GetComponent<Image>().color.a);
    }

    [Fact]
    public void HittingAnotherFruitBurstsItAndCountsItDownToZero()
    {
        var others = GameInfo.fruitNames.FindAll(name => name != GameInfo.currentWord);
        var fruit = GameObject.Find("FruitClone/" + others[0]);
        // A non-zero position, so the check below can tell a moved Boom from a default one.
        fruit.transform.position = new Vector3(1, 2, 3);
        var boom = GameObject.Find("ImageTarget/Boom").GetComponent<ParticleSystem>();
        Game.Shoot(fruit);
        Assert.True(boom.isPlaying);
        Assert.Equal(fruit.transform.position, boom.transform.position);
        Assert.Equal(3, GameInfo.enemyCount);
        // The count drops at once, but this label still shows "4".
        Assert.Equal("4", Game.Label("Canvas/Enemy/EnemyCount"));
        // The fruit survives 0.25 seconds and is gone by 0.55.
        Time.Advance(0.25f);
        Assert.NotNull(GameObject.Find("FruitClone/" + others[0]));
        Time.Advance(0.3f);
        Assert.Null(GameObject.Find("FruitClone/" + others[0]));
        Assert.False(boom.isPlaying);
        // At zero, a further hit keeps the count at zero.
        GameInfo.enemyCount = 0;
        Game.Shoot(GameObject.Find("FruitClone/" + others[1]));
        Assert.Equal(0, GameInfo.enemyCount);
    }

    [Fact]
    public void AnyHitDestroysTheBullet()
    {
        // A value outside the enum, so only the hit can leave destroyed.
        GameInfo.preBulletState = (BulletState)(-1);
        // WinText is no fruit, so the count stays 4.
        Game.Shoot(GameObject.Find("Canvas/WinText"));
        Assert.Equal(BulletState.destroyed, GameInfo.preBulletState);
        Assert.Equal(4, GameInfo.enemyCount);
        Time.Advance(0.15f);
        Assert.NotNull(GameObject.Find("Bullet"));
        Time.Advance(0.1f);
        Assert.Null(GameObject.Find("Bullet"));
        Game.Shoot(GameObject.Find("ARCamera"));
        Time.Advance(0.25f);
        // Find gives the first Bullet root, so null means both bullets are gone.
        Assert.Null(GameObject.Find("Bullet"));
    }
}
