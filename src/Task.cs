/*
 * Registers each task object's profile in a static table at wake-up, with an id taken from its
 * sibling position.
 */
using UnityEngine;
using System.Collections.Generic;

public class Task : MonoBehaviour
{
	public TaskProfile profile;

	public static Dictionary<int, TaskProfile> all = new Dictionary<int, TaskProfile>();
	
	void Awake()
	{
		// The first child gets id 1. Duplicate ids keep the profile registered first.
		this.profile.id = this.transform.GetSiblingIndex() + 1;
		if (!all.ContainsKey(this.profile.id))
		{
			all.Add(this.profile.id, this.profile);
		}
		
		// Outside the editor the object is destroyed, and the table keeps its profile.
		if (!Application.isEditor)
		{
			Object.Destroy(this.gameObject);
		}
	}
}
