using UnityEngine;

public class SaveMesh : MonoBehaviour {

	void Start () {
		SaveAsset ();
	}

public void SaveAsset(){
	}
}
