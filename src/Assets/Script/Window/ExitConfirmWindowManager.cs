/*
 * Exit prompt: Cancel closes it through WindowBase, and Exit quits the application.
 */
using UnityEngine;

public class ExitConfirmWindowManager : WindowBase {

	public void onClickCancel() {
		CloseWindow();
	}

	public void onExitClick() {
		Application.Quit();
	}

	protected override void DoUpdate() {

	}
}
