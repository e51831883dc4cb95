/*
 * Holds the player's saved profile: name, level, experience, gold, free and paid orbs, quest and
 * event progress, and a reserved string array. Each JSON field has a private property wrapper, and
 * the public properties go through those wrappers. Orb spending takes paid orbs first and reports
 * each kind consumed to AnalysisManager. Level-ups come from comparing experience against the
 * level-up master table. Lv is the real level and ShowLv the level already displayed: LvUpFlg is
 * true while they differ, and EffectLvUpEnd steps ShowLv up until it catches up.
 */
using System;
using Pathfinding.Serialization.JsonFx;

[Serializable]
[JsonOptIn]
public class PlayerData
{
	private const int revervedStringCount = 16;
	// フィールド

	[JsonMember] private string _n;                         // ユーザー名
	[JsonMember] private int _l;                            // Lv
	[JsonMember] private int _e;                            // 獲得済みExp
	[JsonMember] private int _g;                            // 所持ゴールド
	[JsonMember] private int _f;                            // 無料オーブ
	[JsonMember] private int _o;                            // 有料オーブ
	[JsonMember] private int _p;                            // 消費オーブ
	[JsonMember] private string _q;                         // キークエID
	[JsonMember] private string _i;                         // 現在進行中のイベントID
	[JsonMember] private CommonFunc.EventState _v;          // イベント進行状態
	[JsonMember] private int _k;                            // ミステリータスク失敗回数
	[JsonMember] private int _c;                            // ミステリータスククールタイム
	[JsonMember] private int _h;                            // 表示Lv（Hyouji）
	[JsonMember] private int _y;                            // ミステリーイベント進行度
	[JsonMember] private int _a;                            // 飛空艇から購入したかどうか
	[JsonMember] private string[] _r = null;                         // 予備


	/// <summary>
	/// Fields not assigned here, such as event status, mystery failure count and cooldown, keep
	/// their default values. The reserved array is filled with empty strings rather than left null.
	/// </summary>
	public PlayerData() // コンストラクタ
	{
		name = string.Empty;
		lv = 1;
		showLv = 1;
		nowExp = 0;
		mysteryProgress = 0;
		gold = 0;
		freeOrb = 0;
		payOrb = 0;
		airShip = 0;
		keyQuest = null;
		nowEventId = null;
		reserved = new string[revervedStringCount];
		for (int i=0; i<reserved.Length; i++) {
			reserved[i] = string.Empty;
		}
	}


	// Get Set

	private string name
	{
		get {
			return _n;
		}
		set {
			_n = value;
		}
	}

	private int lv
	{
		get {
			return _l;
		}
		set {
			_l = value;
		}
	}

	private int nowExp
	{
		get {
			return _e;
		}
		set {
			_e = value;
		}
	}

	private int gold
	{
		get {
			return _g;
		}
		set {
			_g = value;
		}
	}

	private int freeOrb
	{
		get {
			return _f;
		}
		set {
			_f = value;
		}
	}

	private int payOrb
	{
		get {
			return _o;
		}
		set {
			_o = value;
		}
	}

	private string keyQuest
	{
		get {
			return _q;
		}
		set {
			_q = value;
		}
	}

	private string nowEventId
	{
		get {
			return _i;
		}
		set {
			_i = value;
		}
	}

	private CommonFunc.EventState eventStatus
	{
		get {
			return _v;
		}
		set {
			_v = value;
		}
	}

	private int mysteryQuestFaildCount
	{
		get {
			return _k;
		}
		set {
			_k = value;
		}
	}

	private int mysteryQuestEndCoolTime
	{
		get {
			return _c;
		}
		set {
			_c = value;
		}
	}

	private int showLv
	{
		get {
			return _h;
		}
		set {
			_h = value;
		}
	}

	private int mysteryProgress
	{
		get {
			return _y;
		}
		set {
			_y = value;
		}
	}

	private int airShip
	{
		get {
			return _a;
		}
		set {
			_a = value;
		}
	}

	private string[] reserved
	{
		get {
			return _r;
		}
		set {
			_r = value;
		}
	}

	public int AirShip
	{
		get {
			return airShip;
		}
		set {
			airShip = value;
		}
	}

	public int MysteryProgress
	{
		get {
			return mysteryProgress;
		}
		set {
			mysteryProgress = value;
		}
	}

	public string Name
	{
		get {
			return name;
		}
		set {
			name = value;
		}
	}

	public int Lv
	{
		get {
			return lv;
		}
		set {
			lv = value;
		}
	}

	public int ShowLv
	{
		get {
			return showLv;
		}
		set {
			showLv = value;
		}
	}

	public int NowExp
	{
		get {
			return nowExp;
		}
		set {
			nowExp = value;
		}
	}

	public int Gold
	{
		get {
			return gold;
		}
		set {
			gold = value;
		}
	}

	public void AddFreeOrb(int orb )
	{
		freeOrb += orb;
	}

	public void AddPayOrb(int orb )
	{
		payOrb += orb;
	}

	/// <summary>
	/// Fails without any change when the combined orb total is below count. Otherwise paid orbs are
	/// spent first and any shortfall comes from free orbs. Example: with payOrb 3, freeOrb 10 and
	/// count 5, diff is 3 and payOrb drops to -2. The shortfall of 2 moves to free orbs, leaving
	/// payOrb 0 and freeOrb 8, and two analytics events report 3 paid and 2 free.
	/// </summary>
	public bool UseOrb(int count )
	{
		int freeOrbUseCount = 0;
		if ( (Orb - count) >= 0) {
			int payOrbCount = Math.Max(payOrb - count, 0);
			int diff = payOrb - payOrbCount;
			payOrb -= count;
			// The paid event is sent on every successful call, carrying 0 when no paid orbs were
			// available.
			AnalysisManager.Instance.SendEvent(AnalysisManager.EventType.CONSUMPTION_PAY_ORB, new object[]{diff});

			if (payOrb < 0) {
				freeOrbUseCount = -payOrb;
				payOrb = 0;
				freeOrb -= freeOrbUseCount;
				AnalysisManager.Instance.SendEvent(AnalysisManager.EventType.CONSUMPTION_FREE_ORB, new object[]{freeOrbUseCount});
			}
			return true;
		}
		return false;
	}

	public int FreeOrb
	{
		get {
			return freeOrb;
		}
		set{
			freeOrb = value;
		}
	}

	public int PayOrb
	{
		get {
			return payOrb;
		}
		set{
			payOrb = value;
		}
	}

	public int Orb
	{
		get {
			return (freeOrb + payOrb);
		}
	}


	public string KeyQuest
	{
		get{
			return keyQuest;
		}
		set{
			keyQuest = value;
		}
	}

	public string NowEventId
	{
		get{
			return nowEventId;
		}
		set{
			nowEventId = value;
		}
	}

	public CommonFunc.EventState EventStatus
	{
		get{
			return eventStatus;
		}
		set{
			eventStatus = value;
		}
	}

	public int MysteryQuestFaildCount
	{
		get{
			return mysteryQuestFaildCount;
		}
		set{
			mysteryQuestFaildCount = value;
		}
	}

	public int MysteryQuestEndCoolTime
	{
		get{
			return mysteryQuestEndCoolTime;
		}
		set{
			mysteryQuestEndCoolTime = value;
		}
	}


	public bool LvUpFlg
	{
		get{
			return lv == showLv ? false : true;
		}
	}

	/// <summary>
	/// ゴールドを消費する。
	/// </summary>
	/// <param name="gold">消費ゴールド</param>
	/// <returns>ゴールドが足りない場合はfalse</returns>
	public bool AddGold(int gold)
	{
		// A negative argument spends gold. The call is refused and gold is left unchanged when the
		// result would drop below zero, e.g. gold 100 with AddGold(-150) returns false.
		if (this.gold + gold < 0) {
			//ゴールド不足
			return false;
		}

		this.gold += gold;

		return true;
	}

	/// <summary>
	/// Called once per level-up effect: each call raises ShowLv by one and returns true only on the
	/// call that makes it equal Lv.
	/// </summary>
	public bool EffectLvUpEnd()
	{
		showLv++;
		if (showLv == lv) {
			return true;
		}

		return false;
	}

	/// <summary>
	/// 指定した経験値に相当するLvを返す
	/// </summary>
	/// <param name="totalExp">総獲得経験値</param>
	/// <returns>ユーザLv</returns>
	public int CalcExpLv(int totalExp)
	{
		// Starts at level 1 and climbs while the level-up master has an entry keyed by the next
		// level number as a string and that entry's ExpLine threshold is within totalExp. A
		// missing key ends the climb at the top of the table. Example: with thresholds 100 for
		// level 2 and 300 for level 3, totalExp 250 gives 2. The player's own fields are neither
		// read nor changed.
		int tempLv = 1;
		bool isLoop = true;

		while (isLoop) {
			if (MasterDataCenter.getMasterLevelUp.ContainsKey((tempLv + 1).ToString())) {
				int tempLineNo = int.Parse(MasterDataCenter.getMasterLevelUp[(tempLv + 1).ToString()].ExpLine);
				if (tempLineNo <= totalExp) {
					tempLv++;
					
				} else {
					isLoop = false;
				}
			} else {
				isLoop = false;
			}
		}
		return tempLv;
	}

	/// <summary>
	/// 経験値を追加しLvを上げる。
	/// </summary>
	/// <param name="exp">追加経験値</param>
	public void AddExp(int exp)
	{
		nowExp += exp;
		if (nowExp > 100000000) {
			nowExp = 100000000;
		}

		// Raises lv from its current value, possibly several levels in one call, using the same
		// ExpLine thresholds as CalcExpLv. Lv never goes down here, and ShowLv is left for
		// EffectLvUpEnd to catch up.
		bool isLoop = true;

		while (isLoop) {

			if (MasterDataCenter.getMasterLevelUp.ContainsKey((this.Lv + 1).ToString())) {

				int tempLineNo = int.Parse(MasterDataCenter.getMasterLevelUp[(this.Lv + 1).ToString()].ExpLine);

				if(this.nowExp >= tempLineNo) {
					this.lv++;
					
				} else {
					isLoop = false;
				}
			} else {
				isLoop = false;
			}
		}
	}

	public void SetData(PlayerData p)
	{
		this.name = p.name;
		this.lv = p.lv;
		this.showLv = p.showLv;
		this.nowExp = p.nowExp;
		this.gold = p.gold;
		this.freeOrb = p.freeOrb;
		this.payOrb = p.payOrb;
		this.keyQuest = p.keyQuest;
		this.nowEventId = p.nowEventId;
		this.eventStatus = p.eventStatus;
		this.mysteryQuestFaildCount = p.mysteryQuestFaildCount;
		this.mysteryQuestEndCoolTime = p.mysteryQuestEndCoolTime;
		this.mysteryProgress = p.mysteryProgress;
		this.airShip = p.airShip;
		// Arrays are reference types, so after this both objects share the same reserved array.
		this.reserved = p.reserved;

	}

}
