/*
 * Keeps the debug UI root across scene loads by passing this component to DontDestroyOnLoad.
 */
using UnityEngine;

public class _DebugUIRoot : MonoBehaviour {

    [SerializeField]
    GameObject _debugConsole;

    [SerializeField]
    GameObject _button;

    void Awake() {
        GameObject.DontDestroyOnLoad(this);
    }

    public void toggleDebugConsole() {
    }
}
