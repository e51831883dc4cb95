/*
 * Base for the row classes here: setData copies parallel key and value arrays into a fresh
 * dictionary, which subclass properties read and write by column name.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class MasterData {

	protected Dictionary<string,string> data;
	public MasterData(){
	}
	
	/// <summary>
	/// Replaces any earlier row. A repeated key keeps its last value, and a values array shorter
	/// than keys throws IndexOutOfRangeException.
	/// </summary>
	public virtual void setData(string[] keys, string[] values){
		data = new Dictionary<string, string>();
		int length = keys.Length;
		for (int i=0; i<length; ++i){
			string key = keys[i];
			string value = values[i];
			data[key] = value;
		}
	}
	
	public virtual string getData(string key){
		return data[key];
	}
}
