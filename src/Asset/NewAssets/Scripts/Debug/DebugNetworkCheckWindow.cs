/*
 * A window that survives scene loads, shows a caller-supplied detail text, and destroys itself
 * shortly after OK is clicked.
 */
using UnityEngine;

public class DebugNetworkCheckWindow : MonoBehaviour
{
    [SerializeField] private UILabel _detailLabel;

    private void Awake()
    {
        DontDestroyOnLoad(this);
    }

    private void Update()
    {
    }

    public void SetDetailLabel( string label )
    {
        _detailLabel.text = label;
    }

    public void OnClickOK()
    {
        Destroy(this.gameObject,0.1f);
    }
}
