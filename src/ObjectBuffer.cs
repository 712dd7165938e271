using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pools copies of the prefabs by buffer id: an inactive copy is reused before a new one is made.
/// </summary>
public class ObjectBuffer : MonoBehaviour
{
	public GameObject[] prefabs;

	private static ObjectBuffer instance;

	private Dictionary<int, List<GameObject>> pools = new Dictionary<int, List<GameObject>>();

	private void Awake()
	{
		ObjectBuffer.instance = this;
	}

	public static GameObject InstantiateObject(int id, Vector3 position, Quaternion rotation)
	{
		if (!ObjectBuffer.instance.pools.ContainsKey(id))
		{
			ObjectBuffer.instance.pools[id] = new List<GameObject>();
		}
		List<GameObject> pool = ObjectBuffer.instance.pools[id];
		GameObject obj = pool.Find((GameObject copy) => !copy.active);
		if (obj == null)
		{
			obj = (GameObject)Object.Instantiate(ObjectBuffer.instance.prefabs[id]);
			pool.Add(obj);
		}
		obj.transform.position = position;
		obj.transform.rotation = rotation;
		obj.SetActive(true);
		return obj;
	}
}
