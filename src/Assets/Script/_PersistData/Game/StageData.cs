/*
 * Holds the open state of a stage's areas, keyed by names such as "L01" or "R03" for the left and
 * right sides. The two-argument constructor builds one AreaData per name, from 1 up to each side's
 * maximum. The open-area setters and methods mark areas open through GetAreaData. Initialize must
 * run before any area is added, since it creates the dictionary.
 */
using System.Collections.Generic;
using UnityEngine;
using Pathfinding.Serialization.JsonFx;

[JsonOptIn]
public class StageData
{
	#region フィールド

	[JsonMember] private string leftOpenArea;
	[JsonMember] private string rightOpenArea;

	[JsonMember] private string maxLeftOpenArea;
	[JsonMember] private string maxRightOpenArea;
	[JsonMember] private Dictionary<string, AreaData> areaData;
	[JsonMember] private bool isVisited;

	#endregion

	public StageData() // コンストラクタ
	{
		Initialize ();
	}

	public StageData(string maxLeftOpenArea, string maxRightOpenArea)// コンストラクタ
	{
		Initialize ();

		this.maxLeftOpenArea = maxLeftOpenArea;
		this.maxRightOpenArea = maxRightOpenArea;

		// The prefix is stripped, the rest is parsed, and each index is zero-padded to two digits:
		// "L05" yields keys L01 to L05.
		int maxNum = int.Parse(maxLeftOpenArea.Replace("L",string.Empty));
		for(int i=1; i<=maxNum; i++){
			string tempKey = "L" + string.Format("{0:d2}",i);
			
			AreaData tempData = new AreaData(tempKey);
			areaData.Add(tempKey,tempData);
		}

		maxNum = int.Parse(maxRightOpenArea.Replace("R",string.Empty));
		for(int i=1; i<=maxNum; i++){
			string tempKey = "R" + string.Format("{0:d2}",i);
			
			AreaData tempData = new AreaData(tempKey);
			areaData.Add(tempKey,tempData);
		}
	}

	private void Initialize()
	{
		isVisited = false;
		noEditAreaList = new List<string>();
		areaData = new Dictionary<string, AreaData>();
	}

	public string MaxLeftOpenArea
	{
		get {
			return maxLeftOpenArea;
		}
	}

	public string MaxRightOpenArea
	{
		get {
			return maxRightOpenArea;
		}
	}

	public bool IsVisited
	{
		get {
			return isVisited;
		}
		set {
			isVisited = value;
		}
	}

	/// <summary>
	/// Advances the left open area twice through CommonFunc.GetLeftAreaName and marks each result
	/// open. Both names must be keys in areaData, because GetAreaData returns null for any other
	/// name and IsOpen is set on the result.
	/// </summary>
	public void LeftAreaOpen()
	{
		leftOpenArea = CommonFunc.GetLeftAreaName(leftOpenArea);
		AreaData tempData = GetAreaData(leftOpenArea);
		tempData.IsOpen = true;

		leftOpenArea = CommonFunc.GetLeftAreaName(leftOpenArea);
		tempData = GetAreaData(leftOpenArea);
		tempData.IsOpen = true;
	}

	public void RightAreaOpen()
	{
		rightOpenArea = CommonFunc.GetRightAreaName(rightOpenArea);
		AreaData tempData = GetAreaData(rightOpenArea);
		tempData.IsOpen = true;

		rightOpenArea = CommonFunc.GetRightAreaName(rightOpenArea);
		tempData = GetAreaData(rightOpenArea);
		tempData.IsOpen = true;
	}

	public string LeftOpenArea
	{
		get {
			return leftOpenArea;
		}
		set {
			// Marks every left area from L01 up to the given one open. Areas beyond it keep their
			// current flags, so this never closes anything.
			leftOpenArea = value;
			AreaData tempData;

			string keyAreaName;

			int maxNum = int.Parse(leftOpenArea.Replace("L",string.Empty));
			for(int i=1; i<=maxNum; i++){
				keyAreaName = "L" + string.Format("{0:d2}",i);
				tempData = GetAreaData(keyAreaName);
				tempData.IsOpen = true;
			}
		}
	}

	public string RightOpenArea
	{
		get {
			return rightOpenArea;
		}
		set {
			rightOpenArea = value;
			AreaData tempData;

			string keyAreaName;

			int maxNum = int.Parse(rightOpenArea.Replace("R",string.Empty));

			for(int i=1; i<=maxNum; i++){
				keyAreaName = "R" + string.Format("{0:d2}",i);
				tempData = GetAreaData(keyAreaName);
				tempData.IsOpen = true;
			}
		}
	}

	public AreaData GetAreaData(string areaNo)
	{
		if (areaData.ContainsKey(areaNo)) {
			return areaData[areaNo];
		}else{
			Debug.LogError(areaNo + " is Null");
			return null;
		}
	}

	/// <summary>
	/// Not marked JsonMember, so under JsonOptIn it is left out of the saved data; Initialize
	/// creates it empty.
	/// </summary>
	public List<string> noEditAreaList;
	public Dictionary<string, AreaData> GetAreaDataList()
	{
		return areaData;
	}
}
