using UnityEngine;

/// <summary>
/// 背景の雲（CloudMoveManagerが最後に出した雲を覚えておくための型）
/// </summary>
public class BgCloud : MonoBehaviour
{
}
