/*
 * Merges every child mesh, its own included, into one new mesh on this object at Start, baking in
 * each part's world transform and switching the source objects off.
 */
using UnityEngine;

[RequireComponent(typeof(MeshRenderer), typeof(MeshFilter))]
public class MeshCombiner: MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		Debug.LogError (this.name + " : Starting optimization...");
		MeshFilter[] meshFilters = GetComponentsInChildren<MeshFilter> ();

		var combine = new CombineInstance[meshFilters.Length];
		int i = 0;
		Debug.Log (this.name + " : Combining " + meshFilters.Length + " meshes...");

		while (i < meshFilters.Length) {

			combine [i].mesh = meshFilters [i].sharedMesh;
			combine [i].transform = meshFilters [i].transform.localToWorldMatrix;
			meshFilters [i].gameObject.SetActive (false);
			i++;
		}
		transform.GetComponent<MeshFilter> ().mesh = new Mesh ();
		transform.GetComponent<MeshFilter> ().mesh.CombineMeshes (combine);
		// Its own filter was in the list, so the loop switched this object off too.
		transform.gameObject.SetActive (true);
		Debug.Log (this.name + " : ...Optimization Done!");
	}
}
