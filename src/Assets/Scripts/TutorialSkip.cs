/*
 * Debug-build switch for skipping the tutorial, stored as 0 or 1 in PlayerPrefs. IsTutorialSkip
 * reads the stored value statically, and the button toggles and saves it.
 */
using UnityEngine;

public class TutorialSkip : SingletonMonoBehaviour<TutorialSkip> {
    public GameObject tutorialSkipBtn;
    public UILabel tutorialSkipLabel;
    int flagTutorialSkip;
    bool isLoadEnd;

    static string PREFS_KEY_TUTORIAL_SKIP = "PlayerPrefs_TutorialSkip";

    public static bool IsTutorialSkip() {
        if (PlayerPrefs.HasKey(PREFS_KEY_TUTORIAL_SKIP)) {
            return PlayerPrefs.GetInt(PREFS_KEY_TUTORIAL_SKIP) > 0;
        }
        return false;
    }

    // -------------------------------------------------

    void Awake() {
        flagTutorialSkip = 0;
        // Destroy takes effect at the end of the frame, so the rest of Awake still runs.
        if (!Debug.isDebugBuild) {
            Destroy(gameObject);
        }

        if (PlayerPrefs.HasKey(PREFS_KEY_TUTORIAL_SKIP)) {
            LoadPlayerPrefs();
        } else {
            SavePlayerPrefs();
        }

        UpdateTutorialSkipLabel();
    }

    void SavePlayerPrefs() {
        PlayerPrefs.SetInt(PREFS_KEY_TUTORIAL_SKIP, flagTutorialSkip);
    }

    void LoadPlayerPrefs() {
        flagTutorialSkip = PlayerPrefs.GetInt(PREFS_KEY_TUTORIAL_SKIP);
    }

    public void LoadEnd() {
        if (!isLoadEnd) {
            isLoadEnd = true;
            // Shows the skip button once, and only while MysteryProgress is below 6.
            if (PlayerDataCenter.PlayerData.MysteryProgress < 6) {
                tutorialSkipBtn.SetActive(true);
            }
        }
    }

    public void TutorialSkipClick(GameObject sender) {
        // Flips between 0 and 1: 0 becomes ~0 = -1, and -1 & 1 = 1; 1 becomes -2, and -2 & 1 = 0.
        flagTutorialSkip = (~flagTutorialSkip) & 1;

        SoundManager.Instance.PlaySe(SoundManager.SeName.Ok, 1f, 1f);

        SavePlayerPrefs();

        UpdateTutorialSkipLabel();
    }

    public void UpdateTutorialSkipLabel() {
        string onStr = (flagTutorialSkip == 1) ? "ON" : "OFF";
        tutorialSkipLabel.text = string.Format("チュートリアルスキップ {0}", onStr);
    }
}
