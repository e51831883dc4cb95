/*
 * Handles taps on a market building for two item ids, 2000000401 (store) and 2000000402 (street
 * market). Before any tutorial pointer child named Hand is present, a tap is refused unless the
 * matching event passes TouchEventCheck. An open building shows the market window with the
 * matching kind and data when no window or tutorial is active. During the two matching tutorial
 * numbers, the tap opens the window, removes Hand and schedules the tutorial dialog. Other
 * tutorials get a beep, and a building waiting to open is opened instead.
 */
using UnityEngine;


public class MarketController : BuildingBase
{
  public void OnClickEvent()
  {
    // The event check applies only while no Hand child exists.
    if ( transform.FindChild( "Hand" ) == null ) {
      if ( itemId == "2000000401" && !CommonFunc.TouchEventCheck( "6010200009", true, true, true ) ) return;// ※施設ロックはイベント終了後という仕様のために、明示的指定
      if ( itemId == "2000000402" && !CommonFunc.TouchEventCheck( "6010200044", true, true, true ) ) return;// ※施設ロックはイベント終了後という仕様のために、明示的指定
    }

    // Declared before the branches because both open-window paths assign it.
    var window = (GameObject)null;

    if( areaData.BuildingStatus == CommonConst.BuildingStatus.OPEN )
    {
      // Normal use: opens the window only when no other UI window is open and no tutorial is
      // running.
      if (CommonFunc.UIWindow == null && CommonFunc.TutorialNo == null)
      {
        window = CommonFunc.CreateWindow("Prefabs/Common/Window/MarketWindow", "MarketWindow", SoundManager.SeName.WindowOpen);

        if (itemId == "2000000401")
        {
          window.GetComponent<MarketWindowManager>().marketKind = MarketWindowManager.MarketKind.STORE;
          window.GetComponent<MarketWindowManager>().ShowStoreData();
        }
        else if (itemId == "2000000402")
        {
          window.GetComponent<MarketWindowManager>().marketKind = MarketWindowManager.MarketKind.STREET_MARKET;
          window.GetComponent<MarketWindowManager>().ShowStreetData();
        }
      }
      // The && binds tighter than ||, so either tutorial number paired with its own market id
      // enters this branch.
      if (CommonFunc.TutorialNo == "3015100130" && itemId == "2000000401"
          || CommonFunc.TutorialNo == "3015100140" && itemId == "2000000402")
      {
        window = CommonFunc.CreateWindow("Prefabs/Common/Window/MarketWindow", "MarketWindow", SoundManager.SeName.WindowOpen);
        if (itemId == "2000000401")
        {
          window.GetComponent<MarketWindowManager>().ShowStoreData();
        }
        else if (itemId == "2000000402")
        {
          window.GetComponent<MarketWindowManager>().ShowStreetData();
        }
        // Removes the tutorial pointer once the market has been opened from it.
        if( transform.FindChild("Hand") != null )
        {
          Destroy(transform.FindChild("Hand").gameObject);
        }
        if (CommonFunc.TutorialNo == "3015100130")
        {
          window.GetComponent<MarketWindowManager>().marketKind = MarketWindowManager.MarketKind.STORE;
          // Invoke delays the tutorial dialog by 1 second after the window opens.
          Invoke("TutorialShop", 1.0f);
        }
        else if (CommonFunc.TutorialNo == "3015100140")
        {
          window.GetComponent<MarketWindowManager>().marketKind = MarketWindowManager.MarketKind.STREET_MARKET;
          Invoke("TutorialShop", 1.0f);
        }
      }
      else if (CommonFunc.TutorialNo != null)
      {
        SoundManager.Instance.PlaySe( SoundManager.SeName.BEEP, 1.0f, 1.0f );
      }
    }
    else if( areaData.BuildingStatus == CommonConst.BuildingStatus.OPEN_WAIT )
    {
      // An OPEN_WAIT building is opened instead of showing a window.
      OpenBuilding();
    }
  }
	void TutorialShop()
	{
		//チュートリアルダイアログを呼び出す
		GameObject obj = CommonFunc.CreateWindow("Prefabs/Common/Window/TutorialWindow", "TutorialWindow");
		// Shows the dialog for whichever tutorial number is current when the delayed call fires.
		obj.GetComponent<TutorialWindowManager>().SetTutorial(CommonFunc.TutorialNo);
	}

}
