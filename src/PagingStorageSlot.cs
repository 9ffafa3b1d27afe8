/*
 * Abstract base for slot components that hold a gid and can reset their item.
 */
using UnityEngine;

public abstract class PagingStorageSlot : MonoBehaviour
{
	public abstract int gid { get; set; }
	public abstract void ResetItem();
}
