/*
 * Shows a planted crop moving through its growth models. SetPosition reads the crop id from the
 * player's or a friend's stage data, depending on the island. It splits the master grow time into
 * thresholds at 0, half and full. Update swaps the visible step model as the elapsed time passes
 * each threshold, marks the crop COMPLETE at the last step and loops the ripening animation. While
 * complete and selected, the finished model pulses. SickleHover plays the harvest clip, Update
 * fades the harvest model near the clip's end, and the object is destroyed after the clip length.
 */
using System;
using UnityEngine;

public class CropManager : MonoBehaviour
{
	public GameObject[] cropGrowObjList;

	/// <summary>
	/// Elapsed-time thresholds measured from plantTime; entry i is the point at which step model i
	/// becomes visible.
	/// </summary>
	private int[] cropGrowTime;

	public GameObject cropObj;

	public GameObject completeObj;

	private int growTime;

	private int nowGrowTime;

	private int plantTime;

	private int nowGrowStep;

	private CommonConst.CropGrowStatus cropGrowStatus;

	public GameObject vegitable;

	private string cropId;

	private Vector3 CROP_OFFSET = new Vector3(2f, -66f, -10f);

	private string HARVEST_ANIMATION_NAME = "syuukaku";

	private string MINORI_ANIMATION_NAME = "minori";

	/// <summary>
	/// Fraction of the harvest clip after which the alpha fade starts; the last sixth of the clip
	/// fades alpha from 1 to 0.
	/// </summary>
	private float _fadeOutTimeNormalized = 0.8333333f;

	private Animation _animation;

	/// <summary>
	/// Renderers under cropObj, the harvest model; their _Alpha is faded in the DESTROY state.
	/// </summary>
	private MeshRenderer[] _step4Materials;

	/// <summary>
	/// Renderers under completeObj; their _MultiColor pulses while the crop is selected, and
	/// UnSelected resets it to 1.
	/// </summary>
	private MeshRenderer[] _step3Materials;

	private bool _selected;

	public string CropId
	{
		get { return this.cropId; }
	}

	public CommonConst.CropGrowStatus CropGrowStatus
	{
		get { return this.cropGrowStatus; }
	}

	public int NowGrowTime
	{
		get { return this.nowGrowTime; }
	}

	public int GrowTime
	{
		get { return this.growTime; }
	}

	public int PlantTime
	{
		get { return this.plantTime; }
	}

	public void Selected()
	{
		this._selected = true;
	}

	/// <summary>
	/// Resets the pulse multiplier to 1 on every finished-model renderer, so a deselected crop does
	/// not stay brightened.
	/// </summary>
	public void UnSelected()
	{
		foreach (MeshRenderer meshRenderer in this._step3Materials)
		{
			meshRenderer.material.SetFloat("_MultiColor", 1f);
		}
		this._selected = false;
	}

	/// <summary>
	/// Shifts the vegetable model by CROP_OFFSET once and caches the renderer arrays that Update
	/// drives.
	/// </summary>
	private void Awake()
	{
		if (this.vegitable != null)
		{
			this.vegitable.transform.localPosition += this.CROP_OFFSET;
		}
		this._animation = this.vegitable.GetComponent<Animation>();
		if (this._animation == null)
		{
			Debug.LogError("dont assigned animation:" + this.vegitable);
		}
		System.Collections.Generic.List<MeshRenderer> list = new System.Collections.Generic.List<MeshRenderer>();
		foreach (MeshRenderer meshRenderer in this.completeObj.transform.GetComponentsInChildren<MeshRenderer>())
		{
			list.Add(meshRenderer);
		}
		this._step3Materials = list.ToArray();
		list.Clear();
		foreach (MeshRenderer meshRenderer2 in this.cropObj.transform.GetComponentsInChildren<MeshRenderer>())
		{
			list.Add(meshRenderer2);
		}
		this._step4Materials = list.ToArray();
		this._selected = false;
	}

	/// <summary>
	/// Hides every growth model and the harvest model, then shows step 0. cropGrowObjList needs at
	/// least one entry.
	/// </summary>
	private void Start()
	{
		for (int i = 0; i < this.cropGrowObjList.Length; i++)
		{
			this.cropGrowObjList[i].gameObject.SetActive(false);
		}
		this.cropObj.gameObject.SetActive(false);
		this.cropGrowObjList[0].gameObject.SetActive(true);
	}

	/// <summary>
	/// Update's GROW branch indexes cropGrowTime, which is created here. For a master Time of 600,
	/// the thresholds are 0, 300 and 600. Step 1 appears once elapsed time exceeds 300, and step 2,
	/// the last one, which makes the crop COMPLETE, appears once it exceeds 600.
	/// </summary>
	public void SetPosition(string groundNo, int partitionNo, int startTime)
	{
		this.plantTime = startTime;
		if (CommonFunc.islandKind == CommonConst.IslandKind.LEGINA_ISLAND)
		{
			this.cropId = PlayerDataCenter.StageData(Application.loadedLevelName).GetAreaData(groundNo).GetGround(partitionNo).CropId;
		}
		else
		{
			this.cropId = FriendDataCenter.getStageData(Application.loadedLevelName).GetAreaData(groundNo).GetGround(partitionNo).CropId;
		}
		this.growTime = int.Parse(MasterDataCenter.getMasterItem[this.cropId].Time);
		this.cropGrowTime = new int[3];
		this.cropGrowTime[0] = 0;
		this.cropGrowTime[1] = this.growTime / 2;
		this.cropGrowTime[2] = this.growTime;
	}

	private void PlayMinoriAnimation()
	{
		if (this._animation.GetClip(this.MINORI_ANIMATION_NAME) != null)
		{
			this._animation[this.MINORI_ANIMATION_NAME].wrapMode = WrapMode.Loop;
			this._animation.Play(this.MINORI_ANIMATION_NAME);
		}
	}

	private void Update()
	{
		switch (this.cropGrowStatus)
		{
		case CommonConst.CropGrowStatus.GROW:
			this.nowGrowTime = CommonFunc.GetNowTime() - this.plantTime;
			// Advances at most one step per frame. A crop already past both thresholds when first
			// checked reaches COMPLETE on the second frame.
			if (this.nowGrowStep + 1 < this.cropGrowTime.Length && this.nowGrowTime > this.cropGrowTime[this.nowGrowStep + 1])
			{
				this.cropGrowObjList[this.nowGrowStep].gameObject.SetActive(false);
				this.nowGrowStep++;
				this.cropGrowObjList[this.nowGrowStep].gameObject.SetActive(true);
				if (this.nowGrowStep == this.cropGrowTime.Length - 1)
				{
					this.cropGrowStatus = CommonConst.CropGrowStatus.COMPLETE;
					this.PlayMinoriAnimation();
				}
			}
			break;
		case CommonConst.CropGrowStatus.COMPLETE:
			if (this._selected)
			{
				// The pulse period is 70 frames. The sine of the phase, s, runs from -1 to 1, so
				// the multiplier 1 + 0.5*(s+1)*0.5 runs from 1 to 1.5. Phase 0 gives 1.25, a
				// quarter period gives 1.5 and three quarters gives 1.0.
				int num = 70;
				int num2 = Time.frameCount % num;
				float num3 = Mathf.Sin((float)num2 / (float)num * 2f * 3.14159274f);
				foreach (MeshRenderer meshRenderer in this._step3Materials)
				{
					meshRenderer.material.SetFloat("_MultiColor", 1f + 0.5f * (num3 + 1f) * 0.5f);
				}
			}
			break;
		case CommonConst.CropGrowStatus.DESTROY:
			if (this._animation[this.HARVEST_ANIMATION_NAME].normalizedTime > this._fadeOutTimeNormalized)
			{
				// Maps normalized time 0.8333 to 1 onto 0 to 1, so alpha goes from 1 to 0. At
				// 0.9167, alpha is about 0.5.
				float num4 = (this._animation[this.HARVEST_ANIMATION_NAME].normalizedTime - this._fadeOutTimeNormalized) / (1f - this._fadeOutTimeNormalized);
				foreach (MeshRenderer meshRenderer2 in this._step4Materials)
				{
					meshRenderer2.material.SetFloat("_Alpha", 1f - num4);
				}
			}
			break;
		}
	}

	/// <summary>
	/// Starts the harvest. It hides the current step, shows the harvest model and plays the harvest
	/// clip once. It schedules destruction after the length of the Animation's default clip, then
	/// switches Update to the fade branch. It always returns true.
	/// </summary>
	public bool SickleHover()
	{
		this.cropGrowObjList[this.nowGrowStep].gameObject.SetActive(false);
		this.cropObj.SetActive(true);
		this._animation[this.HARVEST_ANIMATION_NAME].wrapMode = WrapMode.Once;
		this._animation.Play(this.HARVEST_ANIMATION_NAME);
		UnityEngine.Object.Destroy(base.gameObject, this._animation.clip.length);
		this.cropGrowStatus = CommonConst.CropGrowStatus.DESTROY;
		return true;
	}

	public void DebugPlaySyuukaku()
	{
		this._animation[this.HARVEST_ANIMATION_NAME].wrapMode = WrapMode.Loop;
		this._animation.Play(this.HARVEST_ANIMATION_NAME);
	}

	/// <summary>
	/// Shows only the given step model; an out-of-range step leaves every model as it is. It does
	/// not change nowGrowStep, so Update's next advance still starts from the stored step.
	/// </summary>
	public void SetStepActive(int step)
	{
		if (step < 0 || step >= this.cropGrowObjList.Length)
		{
			return;
		}
		for (int i = 0; i < this.cropGrowObjList.Length; i++)
		{
			this.cropGrowObjList[i].gameObject.SetActive(step == i);
		}
	}
}
