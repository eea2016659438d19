/*
 * Runs once, also in edit mode: turns the block a random quarter-turn, removes colliders away from
 * z 0, then removes itself.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Block : MonoBehaviour
{
	void Start()
	{
		transform.Rotate(new Vector3(0f, Random.Range(0, 4)*90, 0f));
		if (transform.position.z != 0)
		{
			if (GetComponent<BoxCollider>() != null)
			{
				DestroyImmediate(GetComponent<BoxCollider>());
			}
		}
		
		DestroyImmediate(this);
	}
}
