using UnityEngine;

public class Cable : MonoBehaviour {

	public GameObject originSlot;
	public string originSlotName;
	public bool canBeInstalled;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The cable can be installed only while its origin slot holds a part. Until that slot
		// exists, it is searched by name every frame.
		if(originSlot != null){
			if(originSlot.transform.childCount>0){
				canBeInstalled = true;
			}else{
				canBeInstalled = false;
			}
		}else{
			originSlot = GameObject.Find(originSlotName);
		}
	}
}
