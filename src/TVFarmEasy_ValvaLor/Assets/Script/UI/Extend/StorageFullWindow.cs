using UnityEngine;

/// <summary>
/// Shows a title, detail text and button label set by SetData; OK plays a sound, opens the storage
/// extend window when isStorage is true or the silo one otherwise, and destroys this window.
/// </summary>
public class StorageFullWindow : WindowBase {
	public GameObject closeBtn;
	public UILabel titleLabel;
	public UILabel detailLabel;
	public UILabel buttonLabel;

	private bool isStorage;

	public void SetData(string title, string detail, string btnText, bool isStorage) {
		titleLabel.text = title;
		detailLabel.text = detail;
		buttonLabel.text = btnText;
		this.isStorage = isStorage;
	}

	public void OkClick() {
		SoundManager.Instance.PlaySe(SoundManager.SeName.Ok,1,1);
		if (isStorage) {
			CommonFunc.CreateExtendWindow(ExtendWindowManager.WindowType.STORAGE);
		} else {
			CommonFunc.CreateExtendWindow(ExtendWindowManager.WindowType.SILO);
		}
		Destroy(gameObject);
	}
	
	protected override void DoUpdate () {
	}
}
