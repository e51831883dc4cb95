using UnityEngine;
using System.Collections;

/// <summary>
/// はじめて遊ぶときのポエム（4つ）。プレハブ Prefabs/StartUp/PoemObject に付ける
/// 子の Poem1〜Poem4 のうち CommonFunc.poem_counter 番目を見せ、時間がたったら Ending を呼んで消える
/// </summary>
public class PoemManager : MonoBehaviour
{
  private const int POEM_COUNT = 4;

  // ポエムを見せる秒数
  public float showTime = 5f;

  // ポエムが終わったときに呼ぶ
  public System.Action Ending;

  private IEnumerator Start() {
    for (int i = 1; i <= POEM_COUNT; i++) {
      Transform poem = transform.FindChild("Poem" + i);
      if (poem != null) {
        poem.gameObject.SetActive(i == CommonFunc.poem_counter);
      }
    }
    yield return new WaitForSeconds(showTime);
    if (Ending != null) {
      Ending();
    }
    Destroy(gameObject);
  }
}
