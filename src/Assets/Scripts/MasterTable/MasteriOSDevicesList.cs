/*
 * Pairs a device name with a model name for one row, both read and written as strings.
 */
using UnityEngine;

public class MasteriOSDevicesList : MasterData
{

	public string DeviceName
	{
		set { data["device_name"] = value; }
		get { return data["device_name"]; }
	}
	public string ModelName
	{
		set { data["model_name"] = value; }
		get { return data["model_name"]; }
	}

}
