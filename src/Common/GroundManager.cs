/*
 * Builds and maintains the scene's field. CreateGround picks the player's or a friend's stage
 * data, removes closed-area tiles whose areas are open, names the tiles that stay, and places an
 * extend mark on each side for the next area to open. CreateStageObjects then places fields,
 * trees, buildings, decorations and action points from that stage data. OpenArea plays the opening
 * of a closed tile, and through playAnimeExpantion moves that side's extend mark on to the
 * following area. CreateGround has to run first, because the other methods read the stageData,
 * groundObjTran, BackGround and mark fields it sets.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GroundManager : MonoBehaviour {

	[SerializeField]
	private GameObject groundCenterObject;

	public UIAtlas closeAreaAtlas;
	private StageData stageData;

	// 地面のObject配置用Transform.
	private Transform groundObjTran;
	public bool isCreated{ get; set; }
	List<string> leftGroundTextureNameList;
	List<string> rightGroundTextureNameList;
	/// <summary>
	/// Letter prefixed to closed-tile sprite names, chosen per scene in CreateGround.
	/// </summary>
	private string stageIdentifier = "A";
	//開放している地面数
	private int groundOpenNumberLeft = 5;
	/// <summary>
	/// Open-area counts for each side; both default to 5 until UpdateGroundOpenNumber reads the
	/// stage data.
	/// </summary>
	private int groundOpenNumberRight = 5;

	private string leftCloseGroundTextureName;
	private string rightCloseGroundTextureName;


	/// <summary>
	/// Extend marks for the next area on each side. playAnimeExpantion reuses or destroys them, and
	/// leaves a field null once its side has no further area.
	/// </summary>
	private GameObject leftExtendAreaMark;
	private GameObject rightExtendAreaMark;
	private GameObject BackGround;

	public void UpdateGroundOpenNumber ()
	{
		// 何個の地面を解放したかを更新
		int leftMinBorder = int.Parse (stageData.LeftOpenArea.Replace ("L", string.Empty));
		int rightMinBorder = int.Parse (stageData.RightOpenArea.Replace ("R", string.Empty));
		groundOpenNumberLeft = leftMinBorder;
		groundOpenNumberRight = rightMinBorder;
	}

	void Update() {
		// Draws 15 red vertical guide lines, 294 units apart and scaled by the UI root, visible in
		// the scene view only.
		float scale = CommonFunc.GetUIRoot().transform.localScale.x;
		for(int i = 0;i < 15; i++){
			Debug.DrawLine(new Vector3(294f*i*scale,0,0),new Vector3(294f*i*scale,-1.5f,0),Color.red);
		}
	}

	#region FieldGround 展開
	public void CreateGround()
	{
		// The scene root is cached here for the CloudReception broadcast in OpenArea.
		BackGround = CommonFunc.GetSceneRootTran().gameObject;
		MasterArea area = MasterDataCenter.getMasterArea[Application.loadedLevelName];
		groundObjTran = CommonFunc.GetSceneRootTran().FindChild("GroundObject");

		// islandKind 0 uses the player's own stage data; any other value reads a friend's stage
		// for the same scene.
		if (CommonFunc.islandKind == 0) {
			stageData = PlayerDataCenter.StageData (Application.loadedLevelName);
		} else {
			stageData = FriendDataCenter.getStageData (Application.loadedLevelName);
		}


		//開放している最大値を更新
		UpdateGroundOpenNumber();

		//閉まっている土地は右の隣があるなら右がわの土地の見た目
		//左なら左側の土地の見た目に更新する
		//端なら両方
		//freeFlgがOffを指していたらendFlgをOnにする

		rightCloseGroundTextureName = "_are_00_r";
		leftCloseGroundTextureName = "_are_00_l";

		// Each listed scene gets its own identifier letter and closed-tile suffix; unlisted scenes
		// get "B" and keep the side-specific suffixes set just above.
		switch(Application.loadedLevelName)
		{
		case "AreaHome":
		case "AreaForest":
			stageIdentifier = "A";
			rightCloseGroundTextureName = "_are_00";
			leftCloseGroundTextureName = "_are_00";
			break;

		case "AreaTown":
			stageIdentifier = "C";
			rightCloseGroundTextureName = "_are_00";
			leftCloseGroundTextureName = "_are_00";
			break;

		case "AreaBeach":
			stageIdentifier = "D";
			rightCloseGroundTextureName = "_are_00";
			leftCloseGroundTextureName = "_are_00";
			break;

		case "AreaMine":
			stageIdentifier = "E";
			rightCloseGroundTextureName = "_ara_00";
			leftCloseGroundTextureName = "_ara_00";
			break;

		case "AreaRemains":
			stageIdentifier = "F";
			rightCloseGroundTextureName = "_ara_00";
			leftCloseGroundTextureName = "_ara_00";
			break;
		default:
			stageIdentifier = "B";
			break;
		}


		int rightOpenIndex = int.Parse(stageData.RightOpenArea.Replace("R",string.Empty));
		int leftOpenIndex = int.Parse(stageData.LeftOpenArea.Replace("L",string.Empty));

		// The left loop below starts from the master area's LeftOpenArea number and the right loop
		// from its RightOpenArea number, as held in these variables.
		int dbRightOpenIndex = int.Parse(area.LeftOpenArea.Replace("L",string.Empty));
		int dbLeftOpenIndex = int.Parse(area.RightOpenArea.Replace("R",string.Empty));

		Transform leftGround = this.transform.FindChild("CloseLeft");
		Transform rightGround = this.transform.FindChild("CloseRight");
		// Each side's area codes step by 2, starting one above the master open number; for
		// example, a master "L02" names the children L03, L05, L07 in order.
		int i = dbRightOpenIndex + 1;
		string tmp = string.Empty;
		bool isLeftEnd = false;							//一番左
		bool isRightEnd = false;						//一番右

		//左の閉じエリアの作成
		foreach (Transform child in leftGround){
			tmp = "L" + string.Format("{0:d2}",i);

			// Children whose area exists and is open are destroyed. Destroy is deferred to the end
			// of the frame, so the foreach over the children is not disturbed.
			if(stageData.GetAreaDataList().ContainsKey(tmp) && stageData.GetAreaData(tmp).IsOpen){
				Object.Destroy(child.gameObject);
			}else{
				// Only the first closed tile on each side gets the scene's closed texture; later
				// tiles keep the sprite from the prefab.
				if(!isLeftEnd)
				{
					isLeftEnd = true;
					child.GetComponent<UISprite>().spriteName = stageIdentifier + leftCloseGroundTextureName;
				}
				child.gameObject.name = "Close" + tmp;

				// ドラッグ移動の終端分を埋める(Viewportが極端に広くなる)エリアを設置
				if(i >= int.Parse(stageData.MaxLeftOpenArea.Replace("L",string.Empty)) && !isRightEnd)
				{
					// The first closed tile at or beyond the stage's max open area gets an
					// ExtendEnd, at most one per side.
					isRightEnd = true;
					child.gameObject.AddComponent<ExtendEnd>();
				}
			}
			i = i + 2;
		}

		//右の閉じエリアの作成
		i = dbLeftOpenIndex + 1;
		// The right side repeats the same pass with both flags reset.
		isLeftEnd = false;
		isRightEnd = false;
		foreach (Transform child in rightGround){
			tmp = "R" + string.Format("{0:d2}",i);

			if(stageData.GetAreaDataList().ContainsKey(tmp) && stageData.GetAreaData(tmp).IsOpen){
				Object.Destroy(child.gameObject);
			}else{
				if(!isLeftEnd)
				{
					isLeftEnd = true;
					child.GetComponent<UISprite>().spriteName = stageIdentifier + rightCloseGroundTextureName;	
				}
				child.gameObject.name = "Close" + tmp;
				if(i >= int.Parse(stageData.MaxRightOpenArea.Replace("R",string.Empty)) && !isRightEnd)
				{
					isRightEnd = true;
					child.gameObject.AddComponent<ExtendEnd>();
				}
			}
			i = i + 2;
		}

		Transform fieldGround = transform;

		//右側エリア拡張マーク表示
		fieldGround = groundObjTran.FindChild("Extend");
		// Extend master data is keyed by scene name plus area code; a side with no entry for its
		// next area gets no mark.
		Dictionary<string,MasterExtendArea> extendArea = MasterDataCenter.getMasterExtendArea;
		// The next area to open on the right is one past the player's open number; for example,
		// "R04" gives "R05".
		tmp = "R" + string.Format("{0:d2}",rightOpenIndex + 1);
		if(extendArea.ContainsKey(Application.loadedLevelName + tmp)){
			GameObject resource = ResourceManager.Load("Prefabs/Common/ExtendArea") as GameObject;
			rightExtendAreaMark = GameObject.Instantiate(resource) as GameObject;
			rightExtendAreaMark.name = "R_ExtendAera";
			rightExtendAreaMark.transform.parent = fieldGround;
			UISprite sprite = rightExtendAreaMark.GetComponent<UISprite>();

			//島で違うアトラスを使用する場合はアトラスを読み込む
			if(!extendArea[Application.loadedLevelName + tmp].AtlasName.Contains("Common"))
			{
				var resourceMaster =  ResourceManager.Load(extendArea[Application.loadedLevelName + tmp].AtlasName,typeof(GameObject),true) as GameObject;
				UIAtlas atlas = resourceMaster.GetComponent<UIAtlas>();
				sprite.atlas = atlas.GetComponent<UIAtlas>();
				sprite.spriteName = extendArea[Application.loadedLevelName + tmp].SpriteName;
				sprite.MakePixelPerfect();
				sprite.transform.localScale = Vector3.one;

				//伐採マークのみサイズを小さくする
				if(!sprite.spriteName.Contains("syogai_tpl_"))
				{
					sprite.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
					sprite.height *= 2;
				}
			}else{
				sprite.spriteName = extendArea[Application.loadedLevelName + tmp].SpriteName;
				sprite.MakePixelPerfect();
				sprite.transform.localScale = Vector3.one;
			}

			// The collider is fitted to the sprite after the sizing above.
			sprite.ResizeCollider();


			//洞窟のオブジェクトのみサイズを大きくする
			if(Application.loadedLevelName == "AreaRemains" && sprite.spriteName.Contains("syogai_tpl_"))
			{
				sprite.height *= 2;
				sprite.flip = UIBasicSprite.Flip.Horizontally;
				BoxCollider2D col = sprite.GetComponent<BoxCollider2D>();
				col.size = new Vector2((float)sprite.width,(float)sprite.height);
				// The collider is rebuilt at the doubled size with its centre lifted by half its
				// height, so its bottom edge stays at the pivot.
				col.offset = new Vector2(0,col.size.y / 2f);
			}
				
			// X and Y are master strings parsed as the local position under the Extend transform;
			// malformed values throw.
			float posX = float.Parse(extendArea[Application.loadedLevelName + tmp].X);
			float posY = float.Parse(extendArea[Application.loadedLevelName + tmp].Y);

			rightExtendAreaMark.transform.localPosition = new Vector3(posX,posY,0);
			rightExtendAreaMark.GetComponent<ExtendAreaController>().setPosition(tmp);
		}

		//左側エリア拡張マーク表示
		tmp = "L" + string.Format("{0:d2}",leftOpenIndex + 1);
		if(extendArea.ContainsKey(Application.loadedLevelName + tmp)){
			GameObject resource = ResourceManager.Load("Prefabs/Common/ExtendArea") as GameObject;
			leftExtendAreaMark = GameObject.Instantiate(resource) as GameObject;
			leftExtendAreaMark.name = "L_ExtendAera";
			leftExtendAreaMark.transform.parent = fieldGround;
			UISprite sprite = leftExtendAreaMark.GetComponent<UISprite>();

			// Unlike the right mark, the left mark only switches atlas here: it gets no height
			// doubling, no collider resize and no AreaRemains adjustment.
			if(!extendArea[Application.loadedLevelName + tmp].AtlasName.Contains("Common"))
			{
				var resourceMaster = ResourceManager.Load(extendArea[Application.loadedLevelName + tmp].AtlasName,typeof(GameObject),true) as GameObject;

				UIAtlas atlas = resourceMaster.GetComponent<UIAtlas>();
				sprite.atlas = atlas.GetComponent<UIAtlas>();
			}
			sprite.spriteName = extendArea [Application.loadedLevelName + tmp].SpriteName;
			sprite.transform.localScale = Vector3.one;
			sprite.MakePixelPerfect();

			float posX = float.Parse(extendArea[Application.loadedLevelName + tmp].X);
			float posY = float.Parse(extendArea[Application.loadedLevelName + tmp].Y);

			leftExtendAreaMark.transform.localPosition = new Vector3(posX,posY,0);
			leftExtendAreaMark.GetComponent<ExtendAreaController>().setPosition(tmp);
		}

		// Set only after all tiles and marks are placed, so an exception above leaves it false.
		isCreated = true;
	}
	#endregion

	#region ExtendArea拡張

	// エリアを拡張する処理
	public void OpenArea(string areaName){


		// エリア開放SE
		if(Application.loadedLevelName == "AreaRemains")
		{
			SoundManager.Instance.PlaySe(SoundManager.SeName.RemainsDisappear, 1f, 1f);
		}else{
			SoundManager.Instance.PlaySe(SoundManager.SeName.ExpandArea,1f,1f); // SE
		}

		// The first character of the area code picks the side; anything other than "L" is treated
		// as right.
		string dir = areaName.Substring(0, 1);

		Transform tran = null;
		if (dir == "L") {
			tran = this.transform.FindChild ("CloseLeft/Close" + areaName);
		} else {
			tran = this.transform.FindChild ("CloseRight/Close" + areaName);
		}



		// If no closed tile with that name exists, no animation runs, but the open counts are
		// still refreshed and the broadcast is still sent.
		if(tran != null){
			StartCoroutine(playAnimeExpantion(tran.gameObject,areaName));
		}

		// Rereads the open counts from stageData, so the limits reflect the open areas it holds at
		// this point.
		UpdateGroundOpenNumber();
		// Every object under the scene root with a CloudReception method is notified; no receiver
		// is required.
		BackGround.BroadcastMessage("CloudReception",SendMessageOptions.DontRequireReceiver);
	}

	//エリア開放演出
	IEnumerator playAnimeExpantion(GameObject go,string areaName){

		float extendMarkPosY = float.Parse(MasterDataCenter.getMasterArea[Application.loadedLevelName].ExtendMarkPosY);
		if(Application.loadedLevelName == "AreaHome"){
		}else if (Application.loadedLevelName == "AreaMine"){
			extendMarkPosY -= 150f;
		}

		string direction = areaName.Substring(0,1);
		// Characters 1 and 2 are the area number; for example, "R05" gives 5 and a next area of
		// "R07".
		int areaNo = int.Parse(areaName.Substring(1,2));

		string nextAreaName = direction + string.Format("{0:d2}",(areaNo + 2));
		Transform nextTran = null;

		if (direction == "L") {
			nextTran = this.transform.FindChild ("CloseLeft/Close" + nextAreaName);
		} else {
			nextTran = this.transform.FindChild ("CloseRight/Close" + nextAreaName);
		}
		
		// Short pause before the highlight effect is attached to the opening tile.
		yield return new WaitForSeconds(0.3f);

		GameObject resource = ResourceManager.Load("Prefabs/Effect/EffectAreaOpen") as GameObject;
		GameObject highlight = GameObject.Instantiate(resource) as GameObject;
		highlight.transform.SetParent(go.transform);
		highlight.transform.localScale = new Vector3(100f,100f,100f);
		highlight.transform.localPosition = Vector3.zero;


		Animation anime = go.GetComponent<Animation>();
		// Waits one frame before hiding the mark and starting the tile animation.
		yield return null;

		if(direction == "R"){
			// The side's current mark is hidden while the tile opens, and below it is either
			// reused for the next area or destroyed.
			rightExtendAreaMark.SetActive(false);
		}else{
			leftExtendAreaMark.SetActive(false);
		}
				
		if(anime != null){
			anime.Play();
		}

		Dictionary<string,MasterExtendArea> extendArea = MasterDataCenter.getMasterExtendArea;
		
		//右側の時
		if(direction == "R"){
			
			// When the next area has extend data, the same mark object is retargeted to that area
			// and faded in.
			if(MasterDataCenter.getMasterExtendArea.ContainsKey(Application.loadedLevelName + nextAreaName)){
				UISprite sprite = rightExtendAreaMark.GetComponent<UISprite>();

				if(!extendArea[Application.loadedLevelName + nextAreaName].AtlasName.Contains("Common"))
				{
					var resourceMaster = ResourceManager.Load(extendArea[Application.loadedLevelName + nextAreaName].AtlasName,typeof(GameObject),true) as GameObject;
					UIAtlas atlas = resourceMaster.GetComponent<UIAtlas>();
					sprite.atlas = atlas.GetComponent<UIAtlas>();
					sprite.spriteName = extendArea[Application.loadedLevelName + nextAreaName].SpriteName;
					sprite.keepAspectRatio = UIWidget.AspectRatioSource.Free;
					sprite.MakePixelPerfect();

					if(!sprite.spriteName.Contains("syogai_tpl_"))
					{
						sprite.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
						sprite.height *= 2;
					}

				}else{
					
					sprite.spriteName = extendArea[Application.loadedLevelName + nextAreaName].SpriteName;
					sprite.MakePixelPerfect();
				}				
				
				float posX = float.Parse (extendArea [Application.loadedLevelName + nextAreaName].X);
				float posY = float.Parse (extendArea [Application.loadedLevelName + nextAreaName].Y);
				rightExtendAreaMark.transform.localPosition = new Vector3 (posX, posY, 0);
				rightExtendAreaMark.SetActive (true);
				rightExtendAreaMark.GetComponent<ExtendAreaController> ().setPosition (nextAreaName);
				rightExtendAreaMark.transform.localScale = Vector3.one;

				// Alpha starts at 0 so the fade below can raise it.
				sprite.color = new Color(1,1,1,0);
				sprite.ResizeCollider();

				//洞窟のみサイズ変更を加える
				if(Application.loadedLevelName == "AreaRemains" && sprite.spriteName.Contains("syogai_tpl_"))
				{
					sprite.MakePixelPerfect();
					sprite.height *= 2;
					sprite.flip = UIBasicSprite.Flip.Horizontally;
					BoxCollider2D col = sprite.GetComponent<BoxCollider2D>();
					col.size = new Vector2((float)sprite.width,(float)sprite.height);
					col.offset = new Vector2(0,col.size.y / 2f);
				}

				// Alpha rises by 0.02 each frame until it passes 1, which takes about 50 frames.
				float num = 0f;
				while(num <= 1f)
				{
					num += 0.02f;
					sprite.color = new Color(1f,1f,1f,num);
					yield return null;
				}
				
			}else{
				// With no further area on this side, the mark is destroyed and its field cleared.
				// The same number of frames is then waited, so the effect lasts as long as in the
				// fading case.
				Object.Destroy (rightExtendAreaMark);
				rightExtendAreaMark = null;
				
				float num = 0f;
				while(num <= 1f)
				{
					num += 0.02f;
					yield return null;
				}
			}
		}else{
			//左側の時
			if(MasterDataCenter.getMasterExtendArea.ContainsKey(Application.loadedLevelName + nextAreaName)){
				// The left mark gets a new sprite and position but no height or collider change.
				UISprite sprite = leftExtendAreaMark.GetComponent<UISprite>();
				
				if(!extendArea[Application.loadedLevelName + nextAreaName].AtlasName.Contains("Common"))
				{
					var resourceMaster = ResourceManager.Load(extendArea[Application.loadedLevelName + nextAreaName].AtlasName,typeof(GameObject),true) as GameObject;
					UIAtlas atlas = resourceMaster.GetComponent<UIAtlas>();
					sprite.atlas = atlas.GetComponent<UIAtlas>();
				}
				sprite.spriteName = extendArea[Application.loadedLevelName + nextAreaName].SpriteName;
				sprite.MakePixelPerfect();
				
				float posX = float.Parse(extendArea[Application.loadedLevelName + nextAreaName].X);
				float posY = float.Parse(extendArea[Application.loadedLevelName + nextAreaName].Y);
				leftExtendAreaMark.transform.localPosition = new Vector3(posX,posY,0);
				leftExtendAreaMark.SetActive(true);
				leftExtendAreaMark.GetComponent<ExtendAreaController>().setPosition(nextAreaName);

				UISprite sp = leftExtendAreaMark.GetComponent<UISprite>();
				sp.color = new Color(1,1,1,0);

				float num = 0f;
				while(num <= 1f)
				{
					num += 0.02f;
					sp.color = new Color(1f,1f,1f,num);
					yield return null;
				}
				
			}else{
				Object.Destroy (leftExtendAreaMark);
				leftExtendAreaMark = null;
				
				float num = 0f;
				while(num <= 1f)
				{
					num += 0.02f;
					yield return null;
				}
			}
		}

		// Ends the tutorial when this particular tutorial step is the active one.
		if (CommonFunc.TutorialNo == "3015100150") {
			//まる画面はここで終了
			CommonFunc.EndTutorial();
		}

		// The highlight and the closed tile are removed only after the fade; the highlight is a
		// child of the tile.
		Object.Destroy(highlight);
		Object.Destroy(go);

		if (Application.loadedLevelName == "AreaMine") {
			// In AreaMine, objects under this manager that handle LanternIgnition receive the
			// opened area code.
			base.BroadcastMessage("LanternIgnition",areaName,SendMessageOptions.DontRequireReceiver);
		}
	}

	#endregion

	#region Field拡張

	/// <summary>
	/// 地面１つを生成する
	/// </summary>
	/// <param name="ground">畑の情報</param>
	public void CreateFieldRidge(Ground ground) {
		GameObject resource = ResourceManager.Load("Prefabs/Crop/hatake") as GameObject;
		GameObject obj = UnityEngine.GameObject.Instantiate(resource) as GameObject;
		// The name is FieldRidge followed by the area and partition numbers, and the position
		// comes from CommonFunc for that same pair.
		obj.name = "FieldRidge" + ground.AreaNo + ground.PartitionNo;
		obj.transform.parent = this.groundObjTran;
		Vector3 pos = CommonFunc.GetGroundObjectPosition(ground.AreaNo, ground.PartitionNo);
		obj.transform.localPosition = pos;
		obj.transform.SetLocalPositionY(obj.transform.localPosition.y);
		obj.transform.localScale = Vector3.one;
		obj.GetComponent<FieldRidgeManager>().SetPosition(ground.AreaNo, ground.PartitionNo);
		int growStartTime = ground.GrowStartTime;
		// Only grounds with a crop get SetCrop, which receives the saved grow start time; a ridge
		// without a crop is still created.
		if(ground.CropId != null) {
			obj.GetComponent<FieldRidgeManager>().SetCrop(ground.CropId,growStartTime);
		}
	}

	/// <summary>
	/// StageDataの畑・建物・木・装飾品とMasterAreaObjectのポイントをエリアに置く（CreateGroundの後）
	/// </summary>
	public void CreateStageObjects()
	{
		// Relies on CreateGround having set stageData and groundObjTran.
		Transform root = CommonFunc.GetSceneRootTran();
		foreach (AreaData area in stageData.GetAreaDataList().Values) {
			// Each area has three grounds, and only FIELD grounds get a ridge object.
			for (int i = 0; i < 3; i++) {
				if (area.GetGround(i).GroundType == CommonConst.GroundType.FIELD) {
					CreateFieldRidge(area.GetGround(i));
				}
			}
			if (area.IsBuilding && area.BuildingLeftStartFlg) {
				// Trees are looked up in MasterTree and start in the GROW status with the saved
				// grow start and harvest count; every other building is looked up in
				// MasterBuilding.
				if (area.BuildType == CommonConst.BuildType.TREE) {
					MasterTree tree = MasterDataCenter.getMasterTree[area.BuildingId];
					TreeManager treeManager = CreateObject("Prefabs/Crop/", tree.PrefabName, root.FindChild("Building"), CommonFunc.GetBuildingPosition(area.AreaNo, int.Parse(tree.Size))).GetComponent<TreeManager>();
					treeManager.ItemId = area.BuildingId;
					treeManager.CropGrowStatus = CommonConst.CropGrowStatus.GROW;
					treeManager.SetPosition(area.AreaNo, area.GrowStartTime, area.HarvestCount);
				} else {
					MasterBuilding building = MasterDataCenter.getMasterBuilding[area.BuildingId];
					GameObject obj = CreateObject("Prefabs/Building/", building.PrefabName, root.FindChild("Building"), CommonFunc.GetBuildingPosition(area.AreaNo, int.Parse(building.Size)));
					// A building prefab may carry WorkShopBase, BuildingBase, both or neither, and
					// each component that is present gets its data.
					if (obj.GetComponent<WorkShopBase>() != null) {
						obj.GetComponent<WorkShopBase>().WorkShopId = area.BuildingId;
					}
					if (obj.GetComponent<BuildingBase>() != null) {
						obj.GetComponent<BuildingBase>().setData(area.AreaNo, int.Parse(building.Size), area.BuildingId);
						obj.GetComponent<BuildingBase>().SetAreaData(area);
					}
				}
			}
			// Two decoration slots per area, created under the Decoration root.
			for (int i = 0; i < 2; i++) {
				if (area.IsDecoration(i) && area.GetDecorationLeftStartFlg(i)) {
					MasterDecoration decoration = MasterDataCenter.getMasterDecoration[area.GetDecorationId(i)];
					GameObject obj = CreateObject("Prefabs/Decoration/", decoration.PrefabName, root.FindChild("Decoration"), CommonFunc.GetDecrationPosition(area.AreaNo, i, int.Parse(decoration.Size)));
					if (obj.GetComponent<DecorationBase>() != null) {
						obj.GetComponent<DecorationBase>().setData(area.AreaNo, i, int.Parse(decoration.Size));
					}
				}
			}
		}
		// 採集・採掘・釣り・伐採のポイント（開いている区画のものが動く）
		List<MasterAreaObject> points;
		// Action points for this scene come from master data, and each starts active only if its
		// area is open in the stage data.
		if (MasterDataCenter.getMasterAreaObject.TryGetValue(Application.loadedLevelName, out points)) {
			foreach (MasterAreaObject point in points) {
				GameObject obj = CreateObject("Prefabs/GroundObject/", point.PrefabName, groundObjTran, new Vector3(float.Parse(point.X), float.Parse(point.Y), 0f));
				obj.GetComponent<GroundActionBase>().SetData(stageData.GetAreaData(point.Area).IsOpen, point);
			}
		}
	}

	GameObject CreateObject(string folder, string prefabName, Transform parent, Vector3 position)
	{
		GameObject obj = Instantiate(ResourceManager.Load(folder + prefabName)) as GameObject;
		obj.name = prefabName;
		// The parent is set before localPosition, so the position is relative to the parent.
		obj.transform.parent = parent;
		obj.transform.localScale = Vector3.one;
		obj.transform.localPosition = position;
		return obj;
	}

	/// <summary>
	/// 地面の全体の大きさを取得する.
	/// </summary>
	/// <returns>地面の全体の大きさ.</returns>
	private CommonClass.Size GetFieldGroundWholeSize()
	{
		// The width is the number of open tiles on both sides times one tile width; for example, 5
		// open on each side gives ten widths.
		CommonClass.Size size = new CommonClass.Size((this.groundOpenNumberLeft+this.groundOpenNumberRight) * CommonConst.FIELD_GROUND_OBJECT_SIZE.width, CommonConst.FIELD_GROUND_OBJECT_SIZE.height);
		return size;
	}

	/// <summary>
	/// 指定の方向の地面の展開の限界となるX座標を取得.
	/// </summary>
	/// <returns>The field ground limit position x.</returns>
	/// <param name="direction">Direction.左: 負の値, 右:それ以外.</param>
	public int GetFieldGroundLimitPositionX(int direction)
	{
		// Each open tile on a side adds half a tile width to the limit. A zero or positive
		// direction means right; for example, 3 open on the right gives 3 half-widths, and the
		// left side gives the same kind of value as a negative number.
		if (direction >= 0) {
			return (this.groundOpenNumberRight * (CommonConst.FIELD_GROUND_OBJECT_SIZE.width/2));
		}

		return (-1 * this.groundOpenNumberLeft * (CommonConst.FIELD_GROUND_OBJECT_SIZE.width/2));
	}

	#endregion


	// アイテム解放時の拡張演出制御
	public void eventExtenShow(bool isShow){

		// Nothing happens unless the scene is AreaRemains and isShow is true.
		if (Application.loadedLevelName != "AreaRemains") {
			return;
		}

		if (!isShow) {
			return;
		}

		Dictionary<string,MasterExtendArea> extendArea = MasterDataCenter.getMasterExtendArea; 

		Transform fieldGround = groundObjTran.FindChild("Extend");

		// Every extend entry whose key contains Remains gets its own new mark. These marks are not
		// stored in the mark fields and get no setPosition call.
		foreach (KeyValuePair<string, MasterExtendArea> pair in extendArea) {
			string key = pair.Key;
			MasterExtendArea nextArea = pair.Value;
			if(key.Contains("Remains")){
				GameObject resource = ResourceManager.Load("Prefabs/Common/ExtendArea") as GameObject;
				GameObject obj = GameObject.Instantiate(resource) as GameObject;
				obj.name = "R_ExtendAera";
				obj.transform.parent = fieldGround;
				UISprite sprite = obj.GetComponent<UISprite>();
				
				//島で違うアトラスを使用する場合はアトラスを読み込む
				if(!nextArea.AtlasName.Contains("Common"))
				{
					var resourceMaster =  ResourceManager.Load(nextArea.AtlasName,typeof(GameObject),true) as GameObject;
					UIAtlas atlas = resourceMaster.GetComponent<UIAtlas>();
					sprite.atlas = atlas.GetComponent<UIAtlas>();
					sprite.spriteName = nextArea.SpriteName;
					sprite.MakePixelPerfect();
					sprite.transform.localScale = Vector3.one;
					
					//伐採マークのみサイズを小さくする
					if(!sprite.spriteName.Contains("syogai_tpl_"))
					{
						sprite.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
						sprite.height *= 2;
					}
				}else{
					sprite.spriteName = nextArea.SpriteName;
					sprite.MakePixelPerfect();
					sprite.transform.localScale = Vector3.one;
				}
				
				sprite.ResizeCollider();
				
				
				//洞窟のオブジェクトのみサイズを大きくする
				if(Application.loadedLevelName == "AreaRemains" && sprite.spriteName.Contains("syogai_tpl_"))
				{
					sprite.height *= 2;
					sprite.flip = UIBasicSprite.Flip.Horizontally;
					BoxCollider2D col = sprite.GetComponent<BoxCollider2D>();
					col.size = new Vector2((float)sprite.width,(float)sprite.height);
					col.offset = new Vector2(0,col.size.y / 2f);
				}
				
				float posX = float.Parse(nextArea.X);
				float posY = float.Parse(nextArea.Y);
				
				// Placed at the master X and Y under the Extend transform.
				obj.transform.localPosition = new Vector3(posX,posY,0);
			}
		}
	}
}
