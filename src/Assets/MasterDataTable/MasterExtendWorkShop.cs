/*
 * Holds one workshop row: its id and the rack_orb3 to rack_orb9 columns, each as a raw string.
 * Property numbers match the column suffixes one-to-one, so RackOrb5 reads rack_orb5, and the
 * accessors cover only 3 through 9.
 */
using UnityEngine;

public class MasterExtendWorkShop : MasterData {
	
	public MasterExtendWorkShop():base(){}
	
	public string WorkShopId{
		get {return data["work_shop_id"];}
		set {data["work_shop_id"] =value;}
	}
	
	public string RackOrb3{
		get {return data["rack_orb3"];}
		set {data["rack_orb3"] =value;}
	}
	
	public string RackOrb4{
		get {return data["rack_orb4"];}
		set {data["rack_orb4"] =value;}
	}
	
	public string RackOrb5{
		get {return data["rack_orb5"];}
		set {data["rack_orb5"] =value;}
	}
	
	public string RackOrb6{
		get {return data["rack_orb6"];}
		set {data["rack_orb6"] =value;}
	}
	
	public string RackOrb7{
		get {return data["rack_orb7"];}
		set {data["rack_orb7"] =value;}
	}
	
	public string RackOrb8{
		get {return data["rack_orb8"];}
		set {data["rack_orb8"] =value;}
	}
	
	public string RackOrb9{
		get {return data["rack_orb9"];}
		set {data["rack_orb9"] =value;}
	}

}
