/*
 * Shows a message in one of two layouts, titled or detail-only. On fade-out it refreshes an open
 * PresentWindow list and then destroys itself.
 */
using UnityEngine;

public class PostConfirmWindowManager : WindowBase
{
	public GameObject win1;
	public GameObject win2;

	public UILabel titlelabel;
	public UILabel detailLabel1;
	public UILabel detailLabel2;

	// Use this for initialization
	public void Start ()
	{
	}

	public void SetData( string title, string detail )
	{
		// An empty title selects win2, which only fills a detail label.
		if( title == string.Empty ){
			win1.SetActive( false );
			win2.SetActive( true );
			detailLabel2.text = detail;
		}
		else{
			win1.SetActive( true );
			win2.SetActive( false );
			titlelabel.text = title;
			detailLabel1.text = detail;
		}
	}

	public override void OnFadeOutComplete()
	{
		// プレゼントボックスが開いていたらリストを更新する
		if( CommonFunc.getUIController().transform.FindChild( "PresentWindow" ) != null ){
			CommonFunc.getUIController().transform.FindChild( "PresentWindow" ).GetComponent<PresentWindowManager>().UpdateWindow();
		}
		Destroy( gameObject );
	}

	protected override void DoUpdate()
	{
	}
}
