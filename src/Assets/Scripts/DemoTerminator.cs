/*
 * Plays the closing sequence. It loads the save through the scene's GameStatus and shows the good
 * sprite only if every cInts flag is true, otherwise the bad one. It then deletes the save and
 * runs Terminator. Terminator waits a second between stages: it brightens the background from
 * black to white, brightens both sprites, darkens everything back to black, and finally quits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DemoTerminator : MonoBehaviour
{
    private SpriteRenderer spriteRenderer;
    [SerializeField] private float fadeInSpeed;
    [SerializeField] private float fadeOutSpeed;
    [SerializeField] private SpriteRenderer goodSprite;
    [SerializeField] private SpriteRenderer badSprite;
    

    // Start is called before the first frame update
    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        spriteRenderer.color = Color.black;
        goodSprite.color = Color.black;
        badSprite.color = Color.black;
        // The data is read before the DeleteData call below, so this sequence sees the finished
        // game's flags.
        GameData gameData = SaveSystem.LoadData(FindObjectOfType<GameStatus>());
        bool allCInted = true;
        // Any single false flag is enough for the bad ending. For example, with five true flags
        // and one false, allCInted ends false.
        foreach (bool cInted in gameData.cInts)
        {
            if(!cInted)
            {
                allCInted = false;
            }
        }
        if(allCInted)
        {
            goodSprite.enabled = true;
            badSprite.enabled = false;
        }
        else
        {
            goodSprite.enabled = false;
            badSprite.enabled = true;
        }
        // The save is removed as soon as the ending is chosen, before any fading runs.
        SaveSystem.DeleteData();
        Debug.Log("Deleting data");
        StartCoroutine(Terminator());
    }

    private IEnumerator Terminator()
    {
        yield return new WaitForSeconds(1);
        // The three channels start equal and rise by the same step, so the colour stays grey.
        // Alpha stays at 1 because this Color constructor sets it. With fadeInSpeed 0.5 the fade
        // takes about two seconds.
        while (spriteRenderer.color.r < 1)
        {
            spriteRenderer.color = new Color(spriteRenderer.color.r + (fadeInSpeed * Time.deltaTime), spriteRenderer.color.b + (fadeInSpeed * Time.deltaTime), spriteRenderer.color.g + (fadeInSpeed * Time.deltaTime));
            yield return new WaitForEndOfFrame();
        }
        yield return new WaitForSeconds(1);
        // Both sprites start black and rise by the same amount each frame, so they reach 1
        // together. The hidden sprite is faded too, even though it is disabled.
        while (goodSprite.color.r < 1 && badSprite.color.r < 1)
        {
            goodSprite.color = new Color(goodSprite.color.r + (fadeInSpeed * Time.deltaTime), goodSprite.color.b + (fadeInSpeed * Time.deltaTime), goodSprite.color.g + (fadeInSpeed * Time.deltaTime));
            badSprite.color = new Color(badSprite.color.r + (fadeInSpeed * Time.deltaTime), badSprite.color.b + (fadeInSpeed * Time.deltaTime), badSprite.color.g + (fadeInSpeed * Time.deltaTime));
            yield return new WaitForEndOfFrame();
        }
        yield return new WaitForSeconds(1);
        // Only the background's red channel ends this loop. The sprites darken at fadeInSpeed
        // while the background uses fadeOutSpeed.
        while (spriteRenderer.color.r > 0)
        {
            spriteRenderer.color = new Color(spriteRenderer.color.r - (fadeOutSpeed * Time.deltaTime), spriteRenderer.color.b - (fadeOutSpeed * Time.deltaTime), spriteRenderer.color.g - (fadeOutSpeed * Time.deltaTime));
            goodSprite.color = new Color(goodSprite.color.r - (fadeInSpeed * Time.deltaTime), goodSprite.color.b - (fadeInSpeed * Time.deltaTime), goodSprite.color.g - (fadeInSpeed * Time.deltaTime));
            badSprite.color = new Color(badSprite.color.r - (fadeInSpeed * Time.deltaTime), badSprite.color.b - (fadeInSpeed * Time.deltaTime), badSprite.color.g - (fadeInSpeed * Time.deltaTime));
            yield return new WaitForEndOfFrame();
        }
        yield return new WaitForSeconds(1);

        // Application.Quit closes a built player; it has no effect in the editor, so the log line
        // below still runs there.
        Application.Quit();
        Debug.Log("Application was quit");
    }
}
