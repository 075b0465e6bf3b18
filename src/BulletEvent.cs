/*
 * Handles a bullet's collisions. A hit on an object whose name contains the answer word picks a
 * new random word, then updates the answer text, sprite, title, enemy count and hit image. A hit
 * on a child of "FruitClone" plays the shared particle burst at that spot and destroys that
 * object. Start must run before any collision, because it caches the UI and particle references
 * the handler uses. Every collision marks the bullet destroyed and removes it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

[RequireComponent(typeof(Collider))]
public class BulletEvent : MonoBehaviour
{
    /// <summary>
    /// Sprites are matched to the current word by name, ignoring case; List.Find gives null when
    /// none matches.
    /// </summary>
    public List<Sprite> fruitSpriteList;
    private Text WinText;
    private Text Answer_Text;
    private Image Answer_Image;
    private Text Title_Text;
    /// <summary>
    /// The time mark that SetWinTextNullAfterOneSecond measures its one-second delay from.
    /// </summary>
    private float prevTime;
    private Image targetFruit;
    private Text enemyText;
    private ParticleSystem boom;
    private Image hitTargetImage;
    void Start()
    {
        // GameObject.Find returns null for a missing path, so a renamed UI object makes this line
        // throw.
        WinText = GameObject.Find("Canvas/WinText").GetComponent<Text>();
        Answer_Text = GameObject.Find("Canvas/Answer_Image/Answer_Text").GetComponent<Text>();
        Answer_Image = GameObject.Find("Canvas/Answer_Image").GetComponent<Image>();
        targetFruit = GameObject.Find("Canvas/Answer_Image/targetFruit").GetComponent<Image>();
        Title_Text = GameObject.Find("Canvas/Title_Image/Title_Text").GetComponent<Text>();
        prevTime = Time.time;
        enemyText = GameObject.Find("Canvas/Enemy/EnemyCount").GetComponent<Text>();
        hitTargetImage = GameObject.Find("Canvas/hitTargetImage").GetComponent<Image>();
        // The hit image starts fully transparent and is made opaque on a correct hit.
        hitTargetImage.color = new Color(1, 1, 1, 0);
        boom = GameObject.Find("ImageTarget/Boom").GetComponent<ParticleSystem>();
        boom.Stop();
    }
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.name.Contains("敌人的名字"))
        {

        }
        // Set on every collision, before any target check.
        GameInfo.preBulletState = BulletState.destroyed;
        // Case-insensitive substring match, so "Apple" matches an object named "apple_01".
        if (collision.gameObject.name.ToLower().Contains(Answer_Text.text.ToLower()))
        {
            WinText.text = Answer_Text.text + " Is Find！";
            GameInfo.fruitSceneIndex++;
            // Chooses uniformly from the names other than the current one. With names {Apple,
            // Banana, Pear} and current "apple", the candidates are {Banana, Pear} and
            // Random.Range(0, 2) returns 0 or 1.
            GameInfo.currentWord = GameInfo.fruitNames.FindAll(x => x.ToLower() != GameInfo.currentWord.ToLower())[UnityEngine.Random.Range(0, GameInfo.fruitNames.FindAll(x => x.ToLower() != GameInfo.currentWord.ToLower()).Count)];
            Answer_Text.text = GameInfo.currentWord;
            targetFruit.sprite = fruitSpriteList.Find(x => x.name.ToLower() == GameInfo.currentWord.ToLower());
            Title_Text.text = " 关 卡 （" + GameInfo.fruitSceneIndex + "）";
            WinText.text = string.Empty;
            prevTime = Time.time;
            // Parses the displayed count, subtracts one and turns it back into text: "5" becomes
            // "4". Convert.ToInt32 throws on non-numeric text.
            enemyText.text = Convert.ToInt32(enemyText.text) - 1 + string.Empty;
            hitTargetImage.color = new Color(1, 1, 1, 1);
        }

        // Only children of an object named "FruitClone" count as enemies here.
        if (collision.transform.parent != null && collision.transform.parent.name == "FruitClone")
        {
            StartCoroutine(ShowParticle(collision.transform.position));
            Destroy(collision.gameObject, 0.3f);
            if (collision.gameObject != null)
            {
            }
            // The counter is clamped so it never stays below zero.
            GameInfo.enemyCount--;
            if (GameInfo.enemyCount < 0)
            {
                GameInfo.enemyCount = 0;
            }
        }

        Destroy(this.gameObject, 0.2f);
    }
    
    /// <summary>
    /// Gives each mesh child that has no collider of any kind, and whose name lacks "Clone", a
    /// MeshCollider and a MeshExploder.
    /// </summary>
    void AddMeshExplosion(GameObject go)
    {
        foreach (var tem in go.GetComponentsInChildren<MeshRenderer>())
        {
            if (tem.name.Contains("Clone")) continue;

            if (tem.gameObject.GetComponent<MeshCollider>() == null &&
                tem.gameObject.GetComponent<BoxCollider>() == null &&
                tem.gameObject.GetComponent<SphereCollider>() == null &&
                tem.gameObject.GetComponent<CapsuleCollider>() == null &&
                tem.gameObject.GetComponent<WheelCollider>() == null &&
                tem.gameObject.GetComponent<Collider>() == null)
            {
                tem.gameObject.AddComponent<MeshCollider>();
                tem.gameObject.AddComponent<MeshExploder>();
            }
        }
    }
    /// <summary>
    /// Sends "Explode" to each MeshExploder's object and its children, then removes the component,
    /// not the object, after one second.
    /// </summary>
    void ShowMeshExplosion(GameObject go)
    {
        foreach (var tem in go.GetComponentsInChildren<MeshExploder>())
        {
            tem.BroadcastMessage("Explode");
            Destroy(tem, 1.0f);
        }
    }
    IEnumerator ShowParticle(Vector3 pos)
    {
        boom.transform.position = pos;
        // Five-times playback makes the half-second burst cover more of the effect.
        boom.playbackSpeed = 5f;
        boom.Play();
        yield return new WaitForSeconds(0.5f);
        boom.Stop();
        yield return null;
    }
    /// <summary>
    /// Resets the answer, title and win text at once and restarts the time mark.
    /// </summary>
    IEnumerator SetWinTextNull()
    {
        Answer_Text.text = GameInfo.currentWord;
        Title_Text.text = " 关 卡 （" + GameInfo.fruitSceneIndex + "）";
        WinText.text = string.Empty;
        prevTime = Time.time;
        yield return null;
    }
    private IEnumerator SetWinTextNullAfterOneSecond()
    {
        while (true)
        {
            // Polls once per frame. With prevTime 10.0, the reset happens on the first frame after
            // 11.0, then the loop ends.
            if (Time.time - prevTime > 1)
            {
                Answer_Text.text = GameInfo.currentWord;
                Title_Text.text = " 关 卡 （" + GameInfo.fruitSceneIndex + "）";
                WinText.text = string.Empty;
                prevTime = Time.time;
                yield return null;
                break;
            }
            else
            {
                yield return null;
            }
        }
    }
    /// <summary>
    /// True only when the object carries no collider of any type.
    /// </summary>
    bool HasNoCollider(GameObject go)
    {
        if (go.gameObject.GetComponent<MeshCollider>() == null &&
               go.gameObject.GetComponent<BoxCollider>() == null &&
               go.gameObject.GetComponent<SphereCollider>() == null &&
               go.gameObject.GetComponent<CapsuleCollider>() == null &&
               go.gameObject.GetComponent<WheelCollider>() == null &&
               go.gameObject.GetComponent<Collider>() == null)
        {
            return true;
        }
        return false;
    }
}
