/*
 * Animates blinking on this object's UISprite by cycling sprite names built from a base name.
 * MoveEye stops any loop held in the coroutine field before starting a new one, and Stop halts
 * that stored loop.
 */
using UnityEngine;
using System.Collections;

public class TalkEyeMove : MonoBehaviour {

	// 瞳スプライト.
	private UISprite eyeSprite;
	private string eyeSpriteName = string.Empty;

    // コルーチン.
    System.Collections.IEnumerator coroutine;

    void Awake() {
		eyeSprite = GetComponent<UISprite> ();
    }
    public void MoveEye(string eyeSpriteName) {
        // 重複してキャラを呼ぶことがある為、重複チェックを行う
        if (coroutine != null)
        {
            StopCoroutine(coroutine);
        }
		this.eyeSpriteName = eyeSpriteName;
        coroutine = MoveEyeLoop();
        StartCoroutine(coroutine);
    }

    public void Stop() {
        if (coroutine != null)
        {
            StopCoroutine(coroutine);
        }
    }

    void OnDisable() {
		StopCoroutine (MoveEyeLoop ());
	}

    /// <summary>
    /// Each pass shows the base sprite for a random 0.5 to 5 s, then _p1, _p2 and _p1 for 0.1 s
    /// each, repeating until stopped.
    /// </summary>
    public IEnumerator MoveEyeLoop() {
        while (true) {
			eyeSprite.spriteName = eyeSpriteName;
			yield return new WaitForSeconds (Random.Range (0.5f, 5f));
			eyeSprite.spriteName = eyeSpriteName + "_p1";
			yield return new WaitForSeconds (0.1f);
			eyeSprite.spriteName = eyeSpriteName + "_p2";
			yield return new WaitForSeconds (0.1f);
			eyeSprite.spriteName = eyeSpriteName + "_p1";
			yield return new WaitForSeconds (0.1f);
		}
	}
}
