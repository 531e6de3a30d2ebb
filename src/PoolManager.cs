using UnityEngine;

public class PoolManager : MonoBehaviour
{
	/// <summary>
	/// Takes an object out of play without destroying it, so that it can be used again.
	/// </summary>
	public static void Despawn(GameObject objectToDespawn)
	{
		objectToDespawn.SetActive(false);
	}
}
