/*
 * Saves this object's mesh as a project asset named after the object on Start.
 */
using UnityEngine;
using UnityEditor;

public class SaveMesh : MonoBehaviour {

	void Start () {
		SaveAsset ();
	}

public void SaveAsset(){
		AssetDatabase.CreateAsset (GetComponent<MeshFilter> ().mesh, "Assets/" + gameObject.name + ".asset");
	}
}
